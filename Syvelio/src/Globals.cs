/*
 * Holds process-wide static settings for the client: build and platform selectors, storage paths
 * from Unity's Application class, server-list and download endpoints, and third-party SDK
 * identifiers. The static readonly values are computed once, when the type is first initialized,
 * so the selected server entry, download URL and platform cannot change at run time. isLogin is
 * the one mutable flag the gateway login flow shares. That flow clears it when a login starts and
 * sets it after the server confirms success.
 */
using UnityEngine;

public class Globals
{
    public struct RuntimeBuildConfigDefine
    {
        public const string LocalNetDev = "localnetdev";
        public const string LocalNetDis = "localnetdis";
        public const string InternetDev = "internetdev";
        public const string InternetDis = "internetdis";
    }

    /// <summary>
    /// Scales per-frame values to a 0.02 s reference step, read fresh from Time.deltaTime on each
    /// access. A 0.04 s frame gives 2 and a 0.01 s frame gives 0.5.
    /// </summary>
    public static float TimeRatio 
    {
        get { return UnityEngine.Time.deltaTime / BaseTimeSpan; }
    }

    /// <summary>
    /// Divisor for TimeRatio in seconds. It is mutable, so changing it rescales every later
    /// TimeRatio read, and a zero value would make the ratio infinite or NaN.
    /// </summary>
    public static float BaseTimeSpan = 0.02f;

	/// <summary>
	/// Cleared by GatewayManager.LoginToGateway and set true only on a login success reply, so it
	/// stays false while a login is pending or after one failed.
	/// </summary>
	public static bool isLogin = false;

    public static readonly int FramesPerGC = 18000;

    public const string BuglyAppIDForiOS = "YOUR_BUGLY_APP_ID_IOS";
    public const string BuglyAppIDForAndroid = "YOUR_BUGLY_APP_ID_ANDROID";

    public static readonly string iOSPlatform = "ios";

    public static readonly string AndroidPlatform = "android";

    /// <summary>
    /// Fixed to the Android string here rather than detected from the running device.
    /// </summary>
    public static readonly string RuntimePlatform = AndroidPlatform;

    public static readonly string RuntimeBuildConfig = RuntimeBuildConfigDefine.InternetDis;
  
    public static string appName = "HM";

    public static readonly string AppStreamingAssets = Application.streamingAssetsPath;

    public static readonly string SandboxRoot = Application.persistentDataPath;

    /// <summary>
    /// Both sandbox folders resolve to the same persistent data path, so files written under either
    /// share one directory.
    /// </summary>
    public static readonly string SandboxStreamingAssets = SandboxRoot;

    public static readonly string SandboxLocalData = SandboxRoot;

    public static readonly string SandboxRootWWW = "file:///" + SandboxRoot;

    public static readonly string AppStreamingAssetsWWW = AppStreamingAssets;

	public static readonly string LocalnetServerEntryUrl = "http://192.168.173.103:5500/get_server_list";

	////Dev - 外网研发手机测试
	public static readonly string InternetDevServerEntryUrl = "http://203.0.113.10:5000/get_server_list";

	////Dis - 外网发行手机测试
	public static readonly string InternetDisServerEntryUrl = "http://serverlist.example/get_server_list"; 

    public static readonly int LocalnetServerEntryID = 0;

    public static readonly int InternetDevServerEntryID = 1;

    public static readonly int InternetDisServerEntryID = 1;

    /// <summary>
    /// In this class the active server entry URL and ID are bound directly to the InternetDis pair
    /// rather than derived from RuntimeBuildConfig, so both must be edited together with it.
    /// </summary>
    public static readonly string ServerEntryUrl = InternetDisServerEntryUrl;

    public static readonly int ServerEntryID = InternetDisServerEntryID;

    /// <summary>
    /// 游戏安装包下载 - 外网
    /// </summary>
    public static readonly string InternetAppDownloadUrl = "http://download.example/";

    /// <summary>
    /// 游戏安装包下载 - 内网
    /// </summary>
    public static readonly string LocalnetAppDownloadUrl = "http://192.168.173.10/";

    public static readonly string AppDownloadUrl = InternetAppDownloadUrl;

    public static readonly string TalkingDataAdTrackingAppIDForiOS = "YOUR_TALKINGDATA_APP_ID_IOS";

    public static readonly string TalkingDataAdTrackingAppIDForAndroid = "YOUR_TALKINGDATA_APP_ID_ANDROID";

    public static readonly string TalkingDataAdTrackingChannelIDForiOS = "AppStore";

    public static readonly string TalkingDataAdTrackingChannelIDForAndroid = "iCodeTen";

    /// <summary>
    /// Read once from the SYVELIO_PLATFORM_GAME_ID environment variable when the type initializes.
    /// The ?? fallback applies when the variable is not set.
    /// </summary>
    public static readonly string GiantPlatformGameID = System.Environment.GetEnvironmentVariable("SYVELIO_PLATFORM_GAME_ID") ?? "YOUR_PLATFORM_GAME_ID";

    public static readonly string GiantPlatformGameName = "航母争霸";

    public static readonly string GetuiPlatformAPPID = "YOUR_GETUI_APP_ID";

    public static readonly string GetuiPlatformAPPKey = "YOUR_GETUI_APP_KEY";

    public static readonly string GetuiPlatformAPPSecret = "YOUR_GETUI_APP_SECRET";
}
