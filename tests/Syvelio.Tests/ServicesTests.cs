/*
 * Tests each service the game hosts by asking ServiceFactory.Instance.Run for it by id and
 * checking what it leaves behind in engine objects, SDK classes, the game's singletons or Lua
 * globals. Run hands the service to a callback once it is ready, so each test sets a flag or field
 * in that callback and pumps frames with EngineHost.RunUntil until it appears. The constructor
 * clears the factory and the two game singletons first, so services and login data from one test
 * do not leak into the next. The reflection helpers at the end read and call PlatformManager and
 * LoginModel by name.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using CALMENO.TalkingData.AdTracking;
using GG.ServiceFramework;
using Syvelio.Common;
using Syvelio.GameState;
using TORVITRO.Service;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using LoginCallback = System.Action<bool>;
using ResultListener = System.Action<TORVITRO.Service.GiantResult>;

namespace Syvelio.Tests
{
    /// <summary>
    /// The services Root hosts (Root.InitGameService: ServiceCenter with GameServiceLoader), reached through
    /// ServiceFactory as the game reaches them; the frame loop drives them.
    /// </summary>
    [Collection("Engine")]
    public class ServicesTests
    {
        /// <summary>
        /// Shared by the id list and InitPlatform, so the cache check and the platform tests use
        /// the same service.
        /// </summary>
        const string GiantPlatformId = "com.norravel.ggservice.giantplatform";

        public ServicesTests()
        {
            GameHost.Start();
            // Nulls the factory's private static instance field, so that ServiceFactory.Instance
            // does not hand back services cached by an earlier test.
            typeof(ServiceFactory).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // Resetting these singletons means IsGASDKInitComplete and the login fields start
            // empty for every test.
            ResetSingleton("Syvelio.Game.PlatformManager");
            ResetSingleton("Syvelio.Game.LoginModel");
            // Root builds the GameService object; its boot state machine is not started here.
            Root.Instance.enabled = false;
        }

        [Fact]
        public void ServiceFactoryRunReachesEachServiceByIdAndCachesIt()
        {
            var ids = new[] { "GEOQUERY", "com.norravel.ggservice.infocollection", GiantPlatformId, TalkingDataAdTracking.ServiceID,
                "com.norravel.ggservice.clipboard", "com.norravel.ggservice.assetmanager", "com.norravel.ggservice.console" };
            var found = new Dictionary<string, IService>();
            // Since C# 5, each foreach iteration captures its own id, so each callback writes its
            // own key; returning null means no follow-up task.
            foreach (var id in ids)
                ServiceFactory.Instance.Run(id, s => { found[id] = s; return null; });

            // The callbacks fire on later frames, so found fills only while frames are pumped,
            // reaching seven entries.
            Assert.True(EngineHost.RunUntil(() => found.Count == ids.Length));
            foreach (var id in ids)
            {
                Assert.Equal(id, found[id].Id);
                // The instance passed to the callback must be the one the factory keeps under that
                // id.
                Assert.Same(found[id], ServiceFactory.Instance.TryGetService(id));
            }
            IService again = null;
            // No frames are pumped before the next assertion, so a cached service must reach the
            // callback at once.
            ServiceFactory.Instance.Run(ids[0], s => { again = s; return null; });
            Assert.Same(found[ids[0]], again);
        }

        [Fact]
        public void PlatformInitCompletesThePlatformManager()
        {
            // With a null listener, PlatformManager's own OnGiantSDKCallBack receives the SDK
            // results.
            object platform = InitPlatform(null);

            Assert.True(EngineHost.RunUntil(() => (bool)Get(platform, "IsGASDKInitComplete")));
        }

        [Fact]
        public void PlatformLoginFillsTheLoginModel()
        {
            object platform = InitPlatform(null);
            bool? loggedIn = null;
            // The cast gives the lambda a delegate type, which reflection Invoke needs to pass it
            // as an object argument.
            Call(platform, "LoginToPlatform", (LoginCallback)(ok => loggedIn = ok));

            Assert.True(EngineHost.RunUntil(() => loggedIn.HasValue));
            Assert.True(loggedIn.Value);
            object login = Singleton("Syvelio.Game.LoginModel");
            Assert.Equal(AndroidNativeGiantPlatform.OpenID, Get(login, "OpenID"));
            Assert.Equal(AndroidNativeGiantPlatform.Token, Get(login, "Token"));
            Assert.Equal(AndroidNativeGiantPlatform.Account, Get(login, "Account"));
            // Logging in also reports a registration event, carrying the OpenID, to
            // TalkingDataAppCpa.
            Assert.Contains("onRegister:" + AndroidNativeGiantPlatform.OpenID, TalkingDataAppCpa.Events);
        }

        [Fact]
        public void PayFromLuaAnswersUnpaidToLua()
        {
            InitPlatform(null);
            // The OnRetPay handler is set before ReqPay, so the pay answer lands in the global
            // payErr.
            GameHost.Lua(@"AccountManager.OnRetPay = function(errCode, orderID) payErr = errCode end
                Syvelio.Common.CSharpInterface.ReqPay('gem_60', '60 gems', 6, 'CNY', 'order-extra')");

            Assert.True(EngineHost.RunUntil(() => GameHost.Lua("return payErr")[0] != null));
            // Any error code other than the string "0" passes.
            Assert.NotEqual("0", GameHost.Lua("return payErr")[0]);
        }

        [Fact]
        public void TalkingDataInitReachesTheSdkWithTheAppContext()
        {
            bool done = false;
            ServiceFactory.Instance.Run(TalkingDataAdTracking.ServiceID, s =>
            {
                var tracking = (ITalkingDataAdTracking)s;
                // DisableLog follows Init; the asserts check that both calls reached
                // TalkingDataAppCpa.
                tracking.Init(Globals.TalkingDataAdTrackingAppIDForAndroid, Globals.TalkingDataAdTrackingChannelIDForAndroid);
                tracking.DisableLog();
                done = true;
                return null;
            });

            Assert.True(EngineHost.RunUntil(() => done));
            Assert.Equal(Globals.TalkingDataAdTrackingAppIDForAndroid, TalkingDataAppCpa.AppID);
            Assert.NotNull(TalkingDataAppCpa.Context);
            Assert.True(TalkingDataAppCpa.VerboseLogDisabled);
        }

        [Fact]
        public void ClientCollectorCollectFillsAClientInfoPack()
        {
            // As GatewayManager asks: the task from Run completes with the Result of the task Collect returns.
            ClientInfoPack pack = null;
            ServiceFactory.Instance.Run("com.norravel.ggservice.infocollection", s => ((IClientCollector)s).Collect())
                .Continue(t => { pack = t.Result as ClientInfoPack; return null; });

            Assert.True(EngineHost.RunUntil(() => pack != null));
            // The pack's DeviceMode field holds SystemInfo.deviceModel.
            Assert.Equal(SystemInfo.deviceUniqueIdentifier, pack.DeviceIdentifier);
            Assert.Equal(SystemInfo.deviceModel, pack.DeviceMode);
            Assert.Equal(SystemInfo.operatingSystem, pack.OperatingSystem);
            Assert.Equal(Application.internetReachability.ToString(), pack.NetworkReachability);
        }

        [Fact]
        public void GeoQueryIsReachedFromLuaThroughTheServiceTasksArray()
        {
            // ServiceTask.New takes a table of ids and yields an array of services; with one id,
            // Length - 1 is 0, the GEOQUERY service.
            GameHost.Lua(@"GG.ServiceFramework.ServiceTask.New({ 'GEOQUERY' }):Continue(function(task)
                return task.Result[task.Result.Length - 1]:SimpleQuery('Where is the device?'):Continue(function(q) geoAnswer = q.Result end)
            end)");

            Assert.True(EngineHost.RunUntil(() => GameHost.Lua("return geoAnswer")[0] != null));
            // The query answer is the current region's two-letter ISO code.
            Assert.Equal(RegionInfo.CurrentRegion.TwoLetterISORegionName, GameHost.Lua("return geoAnswer")[0]);
        }

        [Fact]
        public void AssetManagerLoadsAListedAssetAndReportsAnUnknownId()
        {
            var errors = new List<string>();
            // Captures error logs, where the asset manager reports an id it does not list.
            Application.logMessageReceived += (text, stack, type) => { if (type == LogType.Error) errors.Add(text); };
            object window = null;
            // Starts non-null, so the wait below can tell a null result from no result yet.
            object unknown = "pending";
            ServiceFactory.Instance.Run("com.norravel.ggservice.assetmanager", s =>
            {
                var assets = (IAssetManager)s;
                assets.Load("no/such/asset").Continue(t => { unknown = t.Result; return null; });
                // Returning this task makes the outer Continue receive the loaded prefab instance.
                return assets.Load("Assets/Resources/ConsoleWindow.prefab");
            }).Continue(t => { window = t.Result; return null; });

            // Both loads must finish: the listed one with an object, the unknown one with null.
            Assert.True(EngineHost.RunUntil(() => window != null && unknown == null));
            Assert.Equal("ConsoleWindow", ((GameObject)window).name);
            Assert.Contains("Asset manager does not have asset: no/such/asset", errors);
        }

        [Fact]
        public void ConsoleKeepsLoggedLines()
        {
            bool ready = false;
            ServiceFactory.Instance.Run("com.norravel.ggservice.console", s => { ready = true; return null; });
            Assert.True(EngineHost.RunUntil(() => ready));
            // The console window GameObject is named with the service id.
            var window = GameObject.Find("com.norravel.ggservice.console").transform;
            // Clearing first makes the next two lines rows 0 and 1, whatever was logged before.
            window.Find("OutputPanel/ClearButton").GetComponent<Button>().onClick.Invoke();
            Debug.Log("fleet 7 arrived");
            Debug.LogWarning("fleet 8 delayed");

            var content = window.Find("OutputPanel/Scroll View/Viewport/Content");
            // The console adds rows as each line is logged, so no frames are pumped; rows are
            // numbered from 0, with " > ".
            Assert.Equal("0 > fleet 7 arrived", content.GetChild(0).GetComponent<Text>().text);
            Assert.Equal("1 > fleet 8 delayed", content.GetChild(1).GetComponent<Text>().text);
            // Warnings are shown in yellow.
            Assert.Equal(Color.yellow, content.GetChild(1).GetComponent<Text>().color);
        }

        [Fact]
        public void ConsoleShowsOnlyWhatTheLogFilterLetsThrough()
        {
            bool ready = false;
            ServiceFactory.Instance.Run("com.norravel.ggservice.console", s => { ready = true; return null; });
            Assert.True(EngineHost.RunUntil(() => ready));
            var window = GameObject.Find("com.norravel.ggservice.console").transform;
            window.Find("OutputPanel/ClearButton").GetComponent<Button>().onClick.Invoke();
            // As Root.Start sets it.
            Debug.logger.filterLogType = LogType.Error;
            // Log is below the Error filter, so this line never reaches the console.
            Debug.Log("fleet 7 arrived");
            Debug.LogError("fleet 8 lost");

            var content = window.Find("OutputPanel/Scroll View/Viewport/Content");
            Assert.Equal("0 > fleet 8 lost", content.GetChild(0).GetComponent<Text>().text);
            // The dropped line leaves the second row without text.
            Assert.Equal("", content.GetChild(1).GetComponent<Text>().text);
        }

        // As PluginInitState does: the platform service reports to PlatformManager (or to the given listener).
        static object InitPlatform(ResultListener listener)
        {
            // Returned to callers, who read its state after the init finishes on later frames.
            object platform = Singleton("Syvelio.Game.PlatformManager");
            if (listener == null)
                listener = (ResultListener)platform.GetType().GetMethod("OnGiantSDKCallBack", BindingFlags.Instance | BindingFlags.NonPublic)
                    .CreateDelegate(typeof(ResultListener), platform);
            ServiceFactory.Instance.Run(GiantPlatformId, s =>
            {
                var giant = (IGiantPlatform)s;
                // The listener is set before InitGame, so the init result has somewhere to go.
                giant.SetActionListener(listener);
                giant.InitGame(Globals.GiantPlatformGameID, Globals.GiantPlatformGameName, false);
                return null;
            });
            return platform;
        }

        // PlatformManager and LoginModel are internal to the game assembly.
        static System.Type GameType(string name)
        {
            // With throwOnError true, a wrong type name throws instead of returning null.
            return typeof(ServiceFactory).Assembly.GetType(name, true);
        }

        static object Singleton(string name)
        {
            // Closes TSingleton<> over the game type and reads its static Instance.
            return typeof(TSingleton<>).MakeGenericType(GameType(name)).GetProperty("Instance").GetValue(null);
        }

        static void ResetSingleton(string name)
        {
            typeof(TSingleton<>).MakeGenericType(GameType(name)).GetMethod("TryResetInstance").Invoke(null, null);
        }

        static object Get(object target, string property)
        {
            // GetProperty with a name alone finds public properties only.
            return target.GetType().GetProperty(property).GetValue(target);
        }

        static void Call(object target, string method, params object[] args)
        {
            // Also public only; args are passed to the method in order.
            target.GetType().GetMethod(method).Invoke(target, args);
        }
    }
}
