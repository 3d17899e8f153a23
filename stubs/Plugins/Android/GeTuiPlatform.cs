// Stand-in for the push SDK's Java side behind GeTui.AndroidGeTui (com.norravel.hm.GeTuiPlatform): connect keeps
// the GameObject and method to answer; startGeTuiSDK registers with the push service and answers, as the native
// side does, by UnitySendMessage with "event|p1|p2|p3": "0|<client id>||" (GeTuiEvent.RecvClientID). The client
// id is a setting: SYVELIO_GETUI_CLIENT_ID, else one made from the device id.
using System;
using UnityEngine;

[JavaClass("com.norravel.hm.GeTuiPlatform")]
public static class GeTuiPlatform
{
    static string s_gameObjectName;
    static string s_methodName;

    public static string ClientID
    {
        get
        {
            string id = Environment.GetEnvironmentVariable("SYVELIO_GETUI_CLIENT_ID");
            if (!string.IsNullOrEmpty(id))
                return id;
            return "getui" + SystemInfo.deviceUniqueIdentifier.Replace("-", "");
        }
    }

    public static void connect(string gameObjectName, string methodName)
    {
        s_gameObjectName = gameObjectName;
        s_methodName = methodName;
    }

    public static void startGeTuiSDK()
    {
        if (s_gameObjectName == null)
            return;
        AndroidJavaStandIn.UnitySendMessage(s_gameObjectName, s_methodName,
            "0|" + ClientID + "||");
    }
}
