/*
 * Runs the client's start-up network and resource code against a local HTTP server. The server
 * serves the server list, version files and patch files from a resource folder in the repository.
 * Every test gets an emptied sandbox as persistentDataPath, reset config and server singletons,
 * and a Root that the boot loader created but that is disabled, so the tests drive the coroutines
 * themselves. The InitServer and CheckUpdate helpers start a job on Root, run frames until its
 * callback fires or a limit passes, and return a nullable result, so null means no answer came.
 * The later tests cover asset and scene loading, pools, board notices, the login screen and the
 * warning box.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using GameServer;
using Syvelio;
using Syvelio.Common;
using Syvelio.Game;
using Syvelio.GameState;
using Syvelio.Res;
using Syvelio.Resource.Config;
using Syvelio.UI.UIMainGameLoad;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Status = ResourceManager.CheckServerVersionStatus;

namespace Syvelio.Tests
{
    /// <summary>Server list, version check and hot patch, assets, scenes, pools, warning box.</summary>
    [Collection("Engine")]
    public class ServerListTests : IDisposable
    {
        // The game asks for http://serverlist.example/...: the stand-in server on this loopback port is the
        // HTTP proxy for the whole process (as http_proxy would make it for the Player).
        static readonly int s_Port = GameHost.HttpPort;
        /// <summary>
        /// These are the files the server serves, and tests also read them directly to build local
        /// files.
        /// </summary>
        static readonly string s_ResRoot = Path.Combine(GameHost.Repo, "stubs", "GameServer", "res");

        readonly HttpServer m_Server;
        readonly string m_Sandbox;

        public ServerListTests()
        {
            GameHost.Start();
            // Globals and ResourceManager keep the first persistentDataPath they see: use that one, emptied.
            m_Sandbox = Globals.SandboxRoot;
            // The recursive delete removes files left by earlier tests, and Configure then points
            // the engine at the assets and this path.
            if (Directory.Exists(m_Sandbox)) Directory.Delete(m_Sandbox, true);
            EngineHost.Configure(GameHost.Assets, m_Sandbox);
            TSingleton<GameParam>.TryResetInstance();
            TSingleton<ServerEntryManager>.TryResetInstance();
            TSingleton<VersionManager>.TryResetInstance();
            TSingleton<StaticConfig>.TryResetInstance();
            AssetBundleManager.DeleteInstance();
            // The boot scene's loader; it creates Root, which is kept from starting the whole boot here.
            new GameObject("AssetBundleLoader").AddComponent<AssetBundleLoader>();
            Root.Instance.enabled = false;
            // The server is built here but not started. A test that needs an unreachable server
            // leaves it stopped, and the others call Start. It reports 9001 as the gate's port and
            // 9000 as the FL server's port, as the first test checks.
            m_Server = new HttpServer(s_Port, s_ResRoot, 9001, 9000);
        }

        public void Dispose()
        {
            m_Server.Dispose();
        }

        static InitServerResult? InitServer()
        {
            // The result is nullable, so a timeout leaves null, and null fails any Assert.Equal
            // against a real result.
            InitServerResult? result = null;
            Root.Instance.StartCoroutineJob(ServerEntryManager.Instance.InitServer(r => result = r));
            EngineHost.RunUntil(() => result != null, 300, 0.02f);
            return result;
        }

        static Status? CheckUpdate()
        {
            // The check needs the server list first, because UpdateResUrl relies on the res server
            // that InitServer selected.
            Assert.Equal(InitServerResult.Ok, InitServer());
            ResourceManager.Instance.UpdateResUrl();
            Status? status = null;
            ResourceManager.Instance.CheckUpdate(s => status = s);
            EngineHost.RunUntil(() => status != null, 300, 0.02f);
            return status;
        }

        // The check-update screen, built as the mainGameLoad scene holds it (scene objects wake when active).
        static UIMainGameLoad LoadScreen()
        {
            var go = new GameObject("UIMainGameLoad");
            // The object stays inactive while its fields are filled, so the screen's wake-up code
            // finds them set when SetActive(true) runs.
            go.SetActive(false);
            var screen = go.AddComponent<UIMainGameLoad>();
            screen.descriptionText = new GameObject("Description").AddComponent<Text>();
            screen.versionText = new GameObject("Version").AddComponent<Text>();
            screen.progressSlider = new GameObject("Progress").AddComponent<Slider>();
            screen.urlBtn = new GameObject("Download").AddComponent<Button>();
            foreach (var part in new Component[] { screen.descriptionText, screen.versionText, screen.progressSlider, screen.urlBtn })
                part.transform.SetParent(go.transform, false);
            go.SetActive(true);
            return screen;
        }

        [Fact]
        public void InitServer_FillsGateAndResListsAndChoosesAGate()
        {
            m_Server.Start();
            // PluginInit has the native side answer the device id first.
            string uuid = null;
            // The device id is fetched first so the deviceid in the list request can be compared
            // with it.
            Syvelio.Native.NativeExt.Instance.NativeInstance.GetDeviceUUIDAsync(u => uuid = u);
            Assert.True(EngineHost.RunUntil(() => uuid != null, 10));

            Assert.Equal(InitServerResult.Ok, InitServer());

            var entry = ServerEntryManager.Instance;
            // Single throws unless exactly one gate is listed, and that gate carries the 9001
            // given to the server.
            Assert.Equal(9001, entry.AvailableGameServerList.Single().port);
            Assert.Equal(m_Server.BaseUrl + "/res", entry.SelectedResServer.rootUrl);
            Assert.Equal(9000, GameParam.Instance.FLServer.port);
            Assert.Equal(1, GameParam.Instance.ServerStatus);
            // The first recorded request is the list query with reqtype=1 and this device's id,
            // followed by more parameters.
            Assert.StartsWith("/get_server_list?reqtype=1&deviceid=" + uuid + "&", m_Server.Requests[0]);
            LoginModule.Instance.UpdateServerEntryList();
            // Selecting with the open id "ab" picks the gate whose address and port the login
            // module then reports.
            entry.SelectGameServer("ab");
            Assert.Equal("S1", LoginModule.Instance.serverEntryList.Single().name);
            Assert.Equal("127.0.0.1", LoginModule.Instance.GetServerAddress());
            Assert.Equal(9001, LoginModule.Instance.GetServerPort());
        }

        [Fact]
        public void InitServer_ReportsErrmsgAndUnreachableServer()
        {
            // Before Start nothing listens, so the request fails with Error_Get_Server_Entry.
            // After Start, an errmsg in the answer gives Error and leaves no res server selected.
            Assert.Equal(InitServerResult.Error_Get_Server_Entry, InitServer());

            m_Server.ErrorMessage = "maintenance";
            m_Server.Start();
            Assert.Equal(InitServerResult.Error, InitServer());
            Assert.Null(ServerEntryManager.Instance.SelectedResServer);
        }

        [Fact]
        public void CheckUpdate_FirstInstallCopiesStreamPathFilesAndReportsHotpatch()
        {
            m_Server.Start();

            // With no version.txt in the sandbox the run counts as a first install. The app's
            // stream-path files are copied in, and the result is still Update_Hotpatch.
            Assert.Equal(Status.Update_Hotpatch, CheckUpdate());

            Assert.Equal("1.0.0", File.ReadAllText(Path.Combine(m_Sandbox, "version.txt")).Trim());
            // The absence of any /res/ request shows that the copied files were not downloaded.
            Assert.DoesNotContain(m_Server.Requests, r => r.StartsWith("/res/"));
        }

        [Fact]
        public void CheckUpdate_HigherMiniVersionFetchesOnlyChangedFilesAndTheLoadScreenShowsIt()
        {
            File.WriteAllText(Path.Combine(m_Sandbox, "version.txt"), "1.0.0");
            // Only the second line of the server's files.txt (index 1) is kept, so that file
            // counts as current and the others count as changed.
            File.WriteAllText(Path.Combine(m_Sandbox, "files.txt"), File.ReadAllLines(Path.Combine(s_ResRoot, "10001/Android/files.txt"))[1] + "\n");
            m_Server.Version = "1.0.1";
            m_Server.Start();
            var screen = LoadScreen();

            Assert.Equal(Status.Update_Hotpatch, CheckUpdate());

            Assert.Equal("1.0.1", screen.versionText.text);
            Assert.Equal("更新文件中", screen.descriptionText.text);
            Assert.Equal(3f / 4, screen.progressSlider.value);
            Assert.False(screen.urlBtn.gameObject.activeSelf);

            // Split('?')[0] drops the query strings so that only paths are compared. The order is
            // the version file, the file list, each changed file, and then the file list once
            // more.
            var fetched = m_Server.Requests.Where(r => r.StartsWith("/res/")).Select(r => r.Split('?')[0]).ToArray();
            Assert.Equal(new[] { "/res/10001/Android/version.txt", "/res/10001/Android/files.txt", "/res/10001/Android/staticconfig.json",
                "/res/10001/Android/Lua/home/cfg_BtnInnerFunction.lua", "/res/10001/Android/files.txt" }, fetched);
            Assert.Equal("1.0.1", File.ReadAllText(Path.Combine(m_Sandbox, "version.txt")));
            TSingleton<StaticConfig>.Instance.LoadConfig();
            // Reloading StaticConfig reads the patched staticconfig.json from the sandbox.
            Assert.Equal(2, TSingleton<StaticConfig>.Instance.DataModel.channel);
            // The restarted game runs the patched Lua (one more home building slot), not the app's copy.
            Assert.Equal(4.0, GameHost.Lua("return #cfg_BtnInnerFunction")[0]);
        }

        [Fact]
        public void CheckUpdate_APatchFileThatCannotBeWrittenReportsAnErrorAndKeepsTheVersion()
        {
            File.WriteAllText(Path.Combine(m_Sandbox, "version.txt"), "1.0.0");
            // A folder stands where the patched file goes.
            Directory.CreateDirectory(Path.Combine(m_Sandbox, "staticconfig.json"));
            m_Server.Version = "1.0.1";
            m_Server.Start();

            // The failed write gives Error, and version.txt keeps 1.0.0 instead of moving to the
            // server's version.
            Assert.Equal(Status.Error, CheckUpdate());
            Assert.Equal("1.0.0", File.ReadAllText(Path.Combine(m_Sandbox, "version.txt")));
        }

        [Fact]
        public void CheckUpdate_HigherMainVersionReportsReInstallAndTheLoadScreenOffersTheDownload()
        {
            File.WriteAllText(Path.Combine(m_Sandbox, "version.txt"), "1.0.0");
            // A change in the first version number, from 1 to 2, asks for a reinstall instead of a
            // patch, and no files.txt is written to the sandbox.
            m_Server.Version = "2.0.0";
            m_Server.Start();
            var screen = LoadScreen();

            Assert.Equal(Status.Update_ReInstall, CheckUpdate());
            Assert.False(File.Exists(Path.Combine(m_Sandbox, "files.txt")));
            Assert.True(screen.urlBtn.gameObject.activeSelf);
            Assert.False(screen.progressSlider.gameObject.activeSelf);
        }

        [Fact]
        public void LoadGameObject_GivesThePrefabsChildrenAndComponents()
        {
            // The path comes back as the object's name, and the prefab's children and wired fields
            // must be intact.
            var root = (GameObject)GameHost.Lua("return Syvelio.Common.CSharpInterface.loadGameObject('UIPrefab/UIRoot/UGUI_MainRoot')")[0];

            Assert.Equal("UIPrefab/UIRoot/UGUI_MainRoot", root.name);
            Assert.NotNull(root.transform.Find("UICamera").GetComponent<Camera>());
            Assert.NotNull(root.transform.Find("MainUIRoot/TopLayer"));
            var loading = root.transform.Find("Loading").GetComponent<UILoadingManager>();
            Assert.Same(root.transform.Find("Loading/root").gameObject, loading.root);
        }

        [Fact]
        public void ReadLuaBufferFile_GivesLuaTheSandboxFilesBytes()
        {
            // persistentDataPath is the sandbox set up in the constructor.
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "proto.pb"), new byte[] { 1, 0, 255 });

            // The bytes reach Lua as a string. # gives 3 and b:byte(3) gives 255, both as doubles.
            object[] r = GameHost.Lua("local b = Syvelio.Common.CSharpInterface.ReadLuaBufferFile('proto.pb'); return #b, b:byte(3)");

            Assert.Equal(new object[] { 3.0, 255.0 }, r);
        }

        [Fact]
        public void LoadGameObject_UnknownPathGivesNullAndAnError()
        {
            var errors = new List<string>();
            // Only Error entries are collected, so the count below is the number of failed loads.
            Application.logMessageReceived += (text, stack, type) => { if (type == LogType.Error) errors.Add(text); };

            Assert.Null(ResourceManager.Instance.loadGameObject("Prefabs/Nothing/Here"));
            Assert.Null(ResourceManager.Instance.loadGameObject("Prefabs/Sound/Nothing"));
            // Each unknown path, under either folder, must log exactly one error.
            Assert.Equal(2, errors.Count);
        }

        [Fact]
        public void ManifestThenStarterScene_AsAssetBundleInitStateDoes()
        {
            var done = new List<string>();
            LoadScene.Instance.OnLoadSceneCompleted += name => done.Add(name);

            // The scene is loaded from the manifest's callback, so it starts only after the
            // manifest, which lists the scene bundle, has loaded.
            AssetBundleLoader.Instance.InitializeAssetBundleManifest(() => LoadScene.Instance.LoadSceneSync("mainGameLoad"));
            // Ten frames of 0.02 s let both loads finish, and the completed event must have fired
            // once.
            EngineHost.RunFrames(10, 0.02f);

            Assert.Contains("assets/assetbundleres/scene.ab", AssetBundleManager.AssetBundleManifestObject.GetAllAssetBundles());
            Assert.Equal(new[] { "mainGameLoad" }, done);
        }

        [Fact]
        public void WorldSceneLoad_RaisesCompletedOnceAndTheLoadingScreenShowsThenHidesAndCallsLua()
        {
            uGUI_Init.GetInstance().InitUGUI();
            LuaManager.Instance.InitLua();
            var lua = Path.Combine(m_Sandbox, "loading.lua");
            // The script registers a finish callback on the loading screen and adds a getter, so
            // C# can read the flag once the screen hides.
            File.WriteAllText(lua, "UILoadingManager.Instance:AddLoadFinishEvent(function() loadFinished = true end)\n" +
                "function LoadFinished() return loadFinished == true end\n");
            LuaManager.Instance.DoFile(lua);
            var loading = UILoadingManager.Instance;
            var done = new List<string>();
            LoadScene.Instance.OnLoadSceneCompleted += name => done.Add(name);

            // As GameWorldState loads the world scene.
            LoadScene.Instance.LoadSceneSync("worldTer");
            // After ten frames the scene is active and the loading screen still shows with
            // progress above 0. Sixty more frames let it hide and run the Lua callback.
            EngineHost.RunFrames(10, 0.02f);

            Assert.Equal(new[] { "worldTer" }, done);
            Assert.Equal("worldTer", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.True(loading.root.activeSelf);
            Assert.True(loading.loadingSlider.value > 0);
            EngineHost.RunFrames(60, 0.02f);
            Assert.False(loading.root.activeSelf);
            Assert.Equal(true, LuaManager.Instance.CallFunction("LoadFinished")[0]);
        }

        [Fact]
        public void CreatePoolEx_BuildsThePoolsFromLuaAndReportsProgress()
        {
            uGUI_Init.GetInstance().InitUGUI();
            LuaManager.Instance.InitLua();
            bool finished = false;

            // The pool build runs as a coroutine on Root, and its callback sets finished.
            Root.Instance.StartCoroutineJob(ResourcePoolManager.Instance.CreatePoolEx(() => finished = true));
            EngineHost.RunUntil(() => finished, 100, 0.02f);

            Assert.True(UILoadingManager.Instance.root.activeSelf);
            // The bar stops at the last progress (below 1), and the title stays.
            EngineHost.RunFrames(30, 0.02f);
            Assert.InRange(UILoadingManager.Instance.loadingSlider.value, 0.5f, 0.99f);
            Assert.Equal("正在加载资源", UILoadingManager.Instance.loadingText.text);
            // Two requests to the same pool give two distinct active objects.
            var missiles = new[] { ResourcePoolManager.Instance.GetObjectFromPool("FX/missile_1070"), ResourcePoolManager.Instance.GetObjectFromPool("FX/missile_1070") };
            Assert.True(missiles[0].activeSelf);
            ResourcePoolManager.Instance.ReturnObjectToPool(missiles[0]);
            Assert.False(missiles[0].activeSelf);
            // A returned object is handed out again by the next request.
            Assert.Same(missiles[0], ResourcePoolManager.Instance.GetObjectFromPool("FX/missile_1070"));
            Assert.NotNull(ResourcePoolManager.Instance.GetObjectFromPool("UIPrefab/CommonUI/UI_ObtainConsume").GetComponent<ObtainConsume>());

            ResourcePoolManager.Instance.ReturnObjectToPool(missiles[1]);
            // ClearPool destroys what sits in the pool. One frame later the returned missile
            // compares false as destroyed, while the one taken out again still exists, and the
            // pool gives null.
            ResourcePoolManager.Instance.ClearPool();
            EngineHost.RunFrames(1, 0.02f);
            Assert.False(missiles[1]);
            Assert.True(missiles[0]);
            Assert.Null(ResourcePoolManager.Instance.GetObjectFromPool("FX/missile_1070"));
        }

        [Fact]
        public void LoadGameObjectAsync_ACreateWindowAsyncFromLuaGetsTheWindowOnALaterFrame()
        {
            uGUI_Init.GetInstance().InitUGUI();
            LuaManager.Instance.InitLua();
            var lua = Path.Combine(m_Sandbox, "window.lua");
            // The window is created asynchronously. Its callback stores the window in a global
            // that C# reads through OpenedWindow.
            File.WriteAllText(lua, "function OpenWindowAsync(parent)\n" +
                "  uGUI_LuaManager.GetInstance():CreateWindowAsync(parent, \"UIPrefab/CommonUI/UI_ObtainConsume\", \"7\", function(go) openedWindow = go end)\n" +
                "end\n" +
                "function OpenedWindow() return openedWindow end\n");
            LuaManager.Instance.DoFile(lua);
            var parent = uGUI_Init.GetInstance().GetUINode(uGUI_Init.UINodeEnum.MainUIRoot);

            LuaManager.Instance.CallFunction("OpenWindowAsync", parent);
            // Straight after the call the window does not exist yet, because creation completes on
            // a later frame.
            Assert.Null(LuaManager.Instance.CallFunction("OpenedWindow")[0]);
            EngineHost.RunUntil(() => LuaManager.Instance.CallFunction("OpenedWindow")[0] != null, 10, 0.02f);

            var window = (GameObject)LuaManager.Instance.CallFunction("OpenedWindow")[0];
            // The window's name is the prefab's name and the "7" argument joined by an underscore.
            Assert.Equal("UI_ObtainConsume_7", window.name);
            Assert.Same(parent.transform, window.transform.parent);
            Assert.NotNull(window.GetComponent<ObtainConsume>());
        }

        [Fact]
        public void BoardNotice_IsShownOnceAVersionElseOnlyHandedToLua()
        {
            // The notice version the server reports decides whether the notice window opens.
            m_Server.NoticeVersion = "1.0.2";
            m_Server.Start();
            Assert.Equal(InitServerResult.Ok, InitServer());
            // Counts the notice windows Lua opens; each call asks for the notice from Lua.
            GameHost.Lua(@"local show = PlayerManager.ShowBroadNoticeWindow
                PlayerManager.ShowBroadNoticeWindow = function(...) noticeShown = (noticeShown or 0) + 1; show(...) end");
            Func<LuaInterface.LuaTable> notice = () => LuaManager.Instance.GetTable("PlayerManager.broadNotice");
            Func<object> shown = () => GameHost.Lua("return noticeShown")[0];
            // Clearing broadNotice before every request lets the wait detect the new answer.
            Action getNotice = () => GameHost.Lua("PlayerManager.broadNotice = nil; Syvelio.Common.CSharpInterface.GetBoardNotice()");

            getNotice();
            // On the first fetch the table is filled, the window opens once, and the version is
            // saved under BroadNoticeKey.
            EngineHost.RunUntil(() => notice() != null, 300, 0.02f);

            Assert.Equal(new object[] { "1.0.2", "Notice", "Welcome", "2026-12-14" },
                new[] { "version", "title", "content", "date" }.Select(key => notice()[key]).ToArray());
            Assert.Equal(1.0, shown());
            Assert.Equal("1.0.2", PlayerPrefs.GetString("BroadNoticeKey"));
            // Fetching the same version again fills the table, but the window count stays at 1.
            getNotice();
            Assert.True(EngineHost.RunUntil(() => notice() != null, 300, 0.02f));
            Assert.Equal(1.0, shown());
            // A new notice version opens the window a second time and updates the saved key.
            m_Server.NoticeVersion = "1.0.3";
            getNotice();
            // The count arrives as a boxed double, so it is compared through 2.0.Equals.
            Assert.True(EngineHost.RunUntil(() => 2.0.Equals(shown()), 300, 0.02f));
            Assert.Equal("1.0.3", PlayerPrefs.GetString("BroadNoticeKey"));
        }

        [Fact]
        public void ServerStatusNotNormal_ShowsTheLuaStatusTextInTheWarningBoxAndStays()
        {
            File.WriteAllText(Path.Combine(m_Sandbox, "version.txt"), "1.0.0");
            // The server reports state 2, and version.txt at 1.0.0 keeps the update check from
            // stopping the flow earlier.
            m_Server.State = 2;
            m_Server.Start();
            uGUI_Init.GetInstance().InitUGUI();
            LuaManager.Instance.InitLua();
            var states = Root.Instance.GameStateConroller;

            states.ChangeState<GameEntryInitState>();
            EngineHost.RunUntil(() => GameObject.Find("UI_WarningBox") != null, 300, 0.02f);
            // Ten more frames after the box appears check that the state does not move on.
            EngineHost.RunFrames(10, 0.02f);

            Assert.IsType<CheckServerStatusState>(states.CurrentState);
            var text = GameObject.Find("UI_WarningBox").transform.Find("MainFrame/Content").GetComponent<Text>().text;
            Assert.Equal("服务器维护中，请稍后再试", text);
        }

        [Fact]
        public void LoginScreen_FillsTheFormAndShowsTheVersionAndOneToggleAGateThenSavesTheChoiceOnLogin()
        {
            File.WriteAllText(Path.Combine(m_Sandbox, "version.txt"), "1.0.0");
            m_Server.Start();
            // Latest means the sandbox version matches the server's, so no patch runs before
            // login.
            Assert.Equal(Status.Latest, CheckUpdate());
            LoginModule.Instance.UpdateServerEntryList();
            LoginModel.Instance.OpenID = "ab";
            ServerEntryManager.Instance.SelectGameServer(LoginModel.Instance.OpenID);
            // The login scene's object, as the scene holds it.
            var go = new GameObject("Login");
            // The object stays inactive while its fields are wired, so the controller's wake-up
            // code sees all of them.
            go.SetActive(false);
            var login = go.AddComponent<LoginController>();
            Func<string, GameObject> part = name => { var p = new GameObject(name); p.transform.SetParent(go.transform, false); return p; };
            login.registerButton = part("Register").AddComponent<Button>();
            login.gatewayLoginButton = part("Login").AddComponent<Button>();
            login.accountTypeInput = part("AccountType").AddComponent<InputField>();
            login.accountInput = part("Account").AddComponent<InputField>();
            login.passwordInput = part("Password").AddComponent<InputField>();
            login.uidInput = part("Uid").AddComponent<InputField>();
            login.tokenInput = part("Token").AddComponent<InputField>();
            login.versioDisplay = part("Version").AddComponent<Text>();
            login.serverEntryListContainer = part("Servers").AddComponent<ToggleGroup>().transform;
            // The template holds a Toggle and a nameText child. A copy of it appears under the
            // container for each gate, while the template itself stays hidden.
            login.serverEntryTemplate = part("ServerTemplate");
            login.serverEntryTemplate.AddComponent<Toggle>();
            new GameObject("nameText").AddComponent<Text>().transform.SetParent(login.serverEntryTemplate.transform, false);
            login.serverEntryTemplate.SetActive(false);
            go.SetActive(true);

            // Two frames let the controller fill the form from the login model and build the gate
            // list.
            EngineHost.RunFrames(2, 0.02f);

            Assert.Equal("ab", login.uidInput.text);
            Assert.Equal("版本: 1.0.0", login.versioDisplay.text);
            var toggle = login.serverEntryListContainer.GetChild(0);
            Assert.Equal("S1", toggle.Find("nameText").GetComponent<Text>().text);
            Assert.True(toggle.GetComponent<Toggle>().isOn);
            // The only gate is switched on, and selectedServer holds its index, 0.
            Assert.Equal(0, LoginModule.Instance.selectedServer);
            login.accountInput.text = "captain";
            // gatewayLogin copies the account input into the model and saves the chosen gate,
            // whose id Lua then reads back as "1".
            login.gatewayLogin();
            Assert.Equal("captain", LoginModel.Instance.Account);
            Assert.Equal("1", GameHost.Lua("return Syvelio.Common.CSharpInterface.GetGameServerId()")[0]);
        }

        [Fact]
        public void WarningBox_ShowsItsTextAndCallsBackOnOk()
        {
            uGUI_Init.GetInstance().InitUGUI();
            bool called = false;

            NetworkWaiting.showWarningBox("Server busy", () => called = true);
            var box = GameObject.Find("UI_WarningBox");
            Assert.Equal("Server busy", box.transform.Find("MainFrame/Content").GetComponent<Text>().text);
            // The OK button's onClick is invoked directly. The box is destroyed one frame later,
            // so box then compares false.
            box.transform.Find("MainFrame/Btn_OK").GetComponent<Button>().onClick.Invoke();
            EngineHost.RunFrames(1, 0.02f);

            Assert.True(called);
            Assert.False(box);
        }
    }
}
