// Stand-in for the game's native extension on Android (com.norravel.hm.NativeExtPlatform), reached by
// Syvelio.Native.AndroidNativeExt: connect keeps the GameObject and method to answer; getDeviceUUID answers, as
// the native side does, by UnitySendMessage with the device id (the engine stand-in's SystemInfo);
// saveToPhotosAlbum keeps the paths it is given (there is no album).
using System.Collections.Generic;
using UnityEngine;

[JavaClass("com.norravel.hm.NativeExtPlatform")]
public static class NativeExtPlatform
{
    static string s_gameObjectName;
    static string s_methodName;

    public static readonly List<string> AlbumFiles = new List<string>();

    public static void connect(string gameObjectName, string methodName)
    {
        s_gameObjectName = gameObjectName;
        s_methodName = methodName;
    }

    public static void getDeviceUUID()
    {
        if (s_gameObjectName == null)
            return;
        AndroidJavaStandIn.UnitySendMessage(s_gameObjectName, s_methodName, SystemInfo.deviceUniqueIdentifier);
    }

    public static void saveToPhotosAlbum(string filePath)
    {
        AlbumFiles.Add(filePath);
    }
}
