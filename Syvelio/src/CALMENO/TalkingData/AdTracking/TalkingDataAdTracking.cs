/* PLUGIN:BEGIN
{
  name:TalkingDataAdTracking
  desc:Talking data 推广分析
  vendor:TalkingData
  msgdef:com.tendcloud.appcpa.TalkingDataAppCpa:com.tendcloud.appcpa.TalkingDataAppCpa
  dependence:gg::com.tendcloud.appcpa.TalkingData—>TalkingDataAppCpa.jar
}
PLUGIN:END */
using UnityEngine;
using GG.ServiceFramework;

namespace CALMENO.TalkingData.AdTracking
{

  /// <summary>
  /// Facade over the ad-tracking SDK. The constructor picks one platform implementation by
  /// Application.platform, and every public method forwards to it unchanged.
  /// </summary>
  public class TalkingDataAdTracking : ITalkingDataAdTracking
  {
    /// <summary>
    /// Static and not readonly, so assigning it changes Id for every instance, including ones
    /// already created.
    /// </summary>
    public static string ServiceID = "com.cybevan.dev.talkingdata.adtracking";
    public string Id { get { return ServiceID; } }

    /// <summary>
    /// Needs a ServiceCenter component in the loaded scene. If none is found, the exception is
    /// thrown before pRunner.Ready(), so the runner is never told this service is ready.
    /// </summary>
    public void Run(IServiceRunner pRunner)
    {
      ServiceCenter mZenithCenter = Object.FindObjectOfType<ServiceCenter>();
      if (null == mZenithCenter)
      {
        throw new MissingComponentException("ServiceCenter");
      }
      pRunner.Ready();
    }

    public void Terminate() { }
    public void Pulse(float pDelta) { }

    /// <summary>
    /// Runs at construction, so the platform choice is fixed for the object's lifetime. Platforms
    /// other than iPhone and Android fall back to the base class.
    /// </summary>
    public TalkingDataAdTracking()
    {
      switch (Application.platform)
      {
        case RuntimePlatform.IPhonePlayer:
          nativeInterface = new TalkingDataAdTrackingNativeiOS();
          break;
        case RuntimePlatform.Android:
          nativeInterface = new TalkingDataAdTrackingNativeAndroid();
          break;
        default:
          nativeInterface = new TalkingDataAdTrackingNative();
          break;
      }
    }

    /// <summary>
    /// Always assigned by the constructor's switch, so the forwarding methods below never see it
    /// null.
    /// </summary>
    TalkingDataAdTrackingNative nativeInterface = null;

    public void DisableLog()
    {
      nativeInterface.DisableLog();
    }

    public void Init(string appID, string channelID)
    {
      nativeInterface.Init(appID, channelID);
    }

    public void ReceiveDeepLink(string url)
    {
      nativeInterface.ReceiveDeepLink(url);
    }

    public void Register(string account)
    {
      nativeInterface.Register(account);
    }

    public void Login(string account)
    {
      nativeInterface.Login(account);
    }

    public void CreateRole(string roleName)
    {
      nativeInterface.CreateRole(roleName);
    }
  }

  /// <summary>
  /// Default implementation where every method does nothing, except that Init writes a log line.
  /// Subclasses override only what their platform supports.
  /// </summary>
  internal class TalkingDataAdTrackingNative
  {
    public virtual void DisableLog()
    {
    }
    public virtual void Init(string appID, string channelID)
    {
      Debug.Log("TalkingDataAdTrackingNative.Init");
    }

    public virtual void ReceiveDeepLink(string url)
    {
    }

    public virtual void Register(string account)
    {
    }

    public virtual void Login(string account)
    {
    }

    public virtual void CreateRole(string roleName)
    {
    }
  }

  /// <summary>
  /// Reaches the Java tracking class through Unity's JNI bridge by calling its static methods by
  /// name.
  /// </summary>
  internal class TalkingDataAdTrackingNativeAndroid : TalkingDataAdTrackingNative
  {
    /// <summary>
    /// These strings must match the Java class and static method names exactly. A mismatch is only
    /// found when the call is made.
    /// </summary>
    private struct Define
    {
      public const string ClassName = "com.tendcloud.appcpa.TalkingDataAppCpa";
      public const string GetInstance = "getInstance";
      public const string GetApplicationContext = "getApplicationContext";

      public const string Init = "init";

      public const string Register = "onRegister";
      public const string Login = "onLogin";
      public const string CreateRole = "onCreateRole";

      public const string DisableLog = "setVerboseLogDisable";

      public const string ReceiveDeepLink = "onReceiveDeepLink";
    }

    AndroidJavaClass javaClass = null;

    /// <summary>
    /// Creates the Java class handle on first use and caches it in javaClass, so later calls reuse
    /// one handle.
    /// </summary>
    AndroidJavaClass GetClassObj()
    {
      if (null == javaClass)
      {
        javaClass = new AndroidJavaClass(Define.ClassName);
      }
      return javaClass;
    }
    public override void Init(string appID, string channelID)
    {
      Debug.Log("TalkingDataAdTrackingNativeAndroid.Init");
      AndroidJavaClass jc = GetClassObj();
      // The SDK is given the application context, not the activity, reached through
      // UnityPlayer.currentActivity.
      var jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
      AndroidJavaObject currentActivity = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
      AndroidJavaObject appCtx = currentActivity.Call<AndroidJavaObject>(Define.GetApplicationContext);
      // The arguments are passed in the order context, appID, channelID, matching the Java init
      // signature.
      jc.CallStatic(Define.Init, appCtx, appID, channelID);
    }

    public override void CreateRole(string roleName)
    {
      AndroidJavaClass jc = GetClassObj();
      jc.CallStatic(Define.CreateRole, roleName);
    }

    public override void Register(string account)
    {
      AndroidJavaClass jc = GetClassObj();
      jc.CallStatic(Define.Register, account);
    }

    public override void Login(string account)
    {
      AndroidJavaClass jc = GetClassObj();
      jc.CallStatic(Define.Login, account);
    }

    public override void ReceiveDeepLink(string url)
    {
      AndroidJavaClass jc = GetClassObj();
      jc.CallStatic(Define.ReceiveDeepLink, url);
    }

    public override void DisableLog()
    {
      AndroidJavaClass jc = GetClassObj();
      // Takes no arguments.
      jc.CallStatic(Define.DisableLog);
    }
  }

  /// <summary>
  /// Overrides nothing, so on iPhone every call uses the base behavior.
  /// </summary>
  internal class TalkingDataAdTrackingNativeiOS : TalkingDataAdTrackingNative
  {
  }

  // 推广渠道统计 http://www.talkingdata.com/app/help/detail/index/14?appOs=2
  public interface ITalkingDataAdTracking : IService
  {
    /// <summary>
    /// Extends IService, so the service framework can run it through Run, Pulse and Terminate.
    /// </summary>
    void DisableLog();
    void Init(string appID, string channelID);
    void ReceiveDeepLink(string url);
    void Register(string account);
    void Login(string account);
    void CreateRole(string roleName);
  }
}
