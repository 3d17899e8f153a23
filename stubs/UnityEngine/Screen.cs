// Stand-in for Unity's Screen, SleepTimeout, SystemInfo and Handheld: a phone-sized screen whose size and dpi
// a host or a test may set; SetResolution records the size.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static float dpi { get; set; } = 320f;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        internal static void Reset()
        {
            width = 1280;
            height = 720;
            dpi = 320f;
            sleepTimeout = SleepTimeout.SystemSetting;
        }

        /// <summary>
        /// The fullscreen flag is ignored here, unlike Unity, which switches fullscreen mode; only
        /// the size is recorded.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen)
        {
            width = w;
            height = h;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        public static string graphicsDeviceName { get { return "Stand-in GPU"; } }
        public static string deviceUniqueIdentifier { get; set; } = "00000000-0000-0000-0000-000000000000";
        public static string deviceModel { get; set; } = "Stand-in Phone";
        public static string operatingSystem { get; set; } = "Android OS 9 / API-28";
        public static int systemMemorySize { get { return 4096; } }
    }

    public static class Handheld
    {
        public static int VibrateCount { get; private set; }
        /// <summary>
        /// Counts calls instead of vibrating the device.
        /// </summary>
        public static void Vibrate() { VibrateCount++; }
    }

    public static class Gizmos
    {
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public sealed class TouchScreenKeyboard
    {
        public static Rect area { get; set; }
    }
}
