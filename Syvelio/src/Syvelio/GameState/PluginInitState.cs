/*
 * First state entered from Root.Start. It starts the crash reporter, the ad-tracking, platform and
 * clipboard services, the push SDK and the native extension, once per instance. Update then polls
 * every frame and moves to AssetBundleInitState only after the device UUID callback has set done
 * and PlatformManager reports its SDK initialised.
 */
using UnityEngine;
using Syvelio.Native;
using TORVITRO.Service;
using Syvelio.Game;
using GG.ServiceFramework;
using CALMENO.TalkingData.AdTracking;
using Syvelio.Common;
using GeTui;
using Syvelio.Resource;

namespace Syvelio.GameState
{
    class PluginInitState : Syvelio.Common.StateMachine.State
    {
        /// <summary>
        /// init keeps a second entry from starting the plugins again; done becomes true only in the
        /// device UUID callback.
        /// </summary>
        bool init;
        bool done;
        public PluginInitState() : base() { }

        protected override void OnEnter()
        {
            // On a repeat entry, done keeps its earlier value, so Update can leave as soon as the
            // platform flag is also true.
            if (init)
                return;

            InitBugly();
            InitTalkingData();
            InitGiantPlatform();
            InitGetuiPlatform();
            InitClipboard();
            InitNativeExt();

            init = true;
        }
        void InitNativeExt()
        {
            // Reset before the async request, so Update waits for this call's callback.
            done = false;
            TSingletonMono<NativeExt>.Instance.CachedTransform.SetParent(
                TSingletonMono<Root>.Instance.CachedTransform, false);
            TSingletonMono<NativeExt>.Instance.NativeInstance.GetDeviceUUIDAsync((uuid) => {
                done = true;
            });
        }
        void InitBugly()
        {
            BuglyAgent.ConfigDebugMode(false);
            BuglyAgent.InitWithAppId("YOUR_BUGLY_APP_ID");
            BuglyAgent.EnableExceptionHandler();
        }

        void InitTalkingData()
        {
            ServiceFactory.Instance.Run(TalkingDataAdTracking.ServiceID, (talingDataService) =>
            {
                // The service is configured only when it implements ITalkingDataAdTracking; the
                // callback returns null either way.
                var svc = talingDataService as ITalkingDataAdTracking;
                if (svc != null)
                {
                    svc.Init(Globals.TalkingDataAdTrackingAppIDForAndroid, 
                        Globals.TalkingDataAdTrackingChannelIDForAndroid);
                    svc.DisableLog();
                }
                return null;
            });
        }

        void InitGiantPlatform()
        {
            ServiceFactory.Instance.Run("com.norravel.ggservice.giantplatform",
                (service) =>
                {
                    var giantService = service as IGiantPlatform;
                    if (giantService != null)
                    {
                        // The listener is attached before InitGame, so the platform's callbacks
                        // reach PlatformManager, whose IsGASDKInitComplete flag gates leaving this
                        // state.
                        giantService.SetActionListener(
                            TSingleton<PlatformManager>.Instance.OnGiantSDKCallBack);
                        giantService.InitGame(Globals.GiantPlatformGameID, 
                            Globals.GiantPlatformGameName, false);
                    }
                    return null;
                });
        }

        void InitGetuiPlatform()
        { 
            // Old notifications are cleared and the message handler is attached before the push
            // SDK is started.
            TSingletonMono<GeTuiManager>.Instance.ClearAllNotification();
            TSingletonMono<GeTuiManager>.Instance.OnRecvGeTuiMessage += 
                PushManager.OnRecvGeTuiMessage;
            TSingletonMono<GeTuiManager>.Instance.StartGeTuiSDK(Globals.GetuiPlatformAPPID,
                Globals.GetuiPlatformAPPKey, Globals.GetuiPlatformAPPSecret);
        }

        void InitClipboard()
        {
            ServiceFactory.Instance.Run("com.norravel.ggservice.clipboard",  (service) =>
            {
                var clipboardService = service as TORVITRO.Service.ClipBoard;
                if (clipboardService != null)
                {
                    Debug.Log("Clipborad Init Suc.");
                }
                return null;
            });
        }

        public override void Update(float delta)
        {
            // Checked every frame; both conditions must be true, whichever is reached first.
            if (done && TSingleton<PlatformManager>.Instance.IsGASDKInitComplete)
            {
                Controller.ChangeState<AssetBundleInitState>();
            }
        }
    }
}
