// Stand-in for Unity's Application: the player's paths (set by EngineHost.Configure or the SYVELIO_DATA_PATH and
// SYVELIO_PERSISTENT_PATH settings), the platform (an Android player, the game's build target), Quit, the log
// event and OpenURL (nothing is opened).
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        internal static string s_DataPath;
        internal static string s_PersistentDataPath;

        public static event LogCallback logMessageReceived;

        public static string dataPath
        {
            get
            {
                if (s_DataPath == null)
                    s_DataPath = Path.GetFullPath(Environment.GetEnvironmentVariable("SYVELIO_DATA_PATH") ?? "Syvelio/Assets").Replace('\\', '/');
                return s_DataPath;
            }
        }
        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
        public static string persistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null)
                {
                    var p = Environment.GetEnvironmentVariable("SYVELIO_PERSISTENT_PATH") ?? Path.Combine(Path.GetTempPath(), "syvelio-persistent");
                    s_PersistentDataPath = Path.GetFullPath(p).Replace('\\', '/');
                    Directory.CreateDirectory(s_PersistentDataPath);
                }
                return s_PersistentDataPath;
            }
        }

        /// <summary>
        /// Both are settable here, with fixed defaults of Android and reachable; in Unity they are
        /// read-only and report the real device.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void Quit() { EngineHost.Quit(); }
        public static void OpenURL(string url) { }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            var h = logMessageReceived;
            if (h != null) h(condition, stackTrace, type);
        }

        internal static void Reset()
        {
            logMessageReceived = null;
            platform = RuntimePlatform.Android;
        }
    }
}
