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
using Syvelio.GameState;
using Syvelio.Res;
using Syvelio.Resource.Config;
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
        static readonly string s_ResRoot = Path.Combine(GameHost.Repo, "stubs", "GameServer", "res");

        readonly HttpServer m_Server;
        readonly string m_Sandbox;

        public ServerListTests()
        {
            GameHost.Start();
            // Globals and ResourceManager keep the first persistentDataPath they see: use that one, emptied.
            m_Sandbox = Globals.SandboxRoot;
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
            m_Server = new HttpServer(s_Port, s_ResRoot, 9001, 9000);
        }

        public void Dispose()
        {
            m_Server.Dispose();
        }

        static InitServerResult? InitServer()
        {
            InitServerResult? result = null;
            Root.Instance.StartCoroutineJob(ServerEntryManager.Instance.InitServer(r => result = r));
            EngineHost.RunUntil(() => result != null, 300, 0.02f);
            return result;
        }

        static Status? CheckUpdate()
        {
            Assert.Equal(InitServerResult.Ok, InitServer());
            ResourceManager.Instance.UpdateResUrl();
            Status? status = null;
            ResourceManager.Instance.CheckUpdate(s => status = s);
            EngineHost.RunUntil(() => status != null, 300, 0.02f);
            return status;
        }

        [Fact]
        public void InitServer_FillsGateAndResListsAndChoosesAGate()
        {
            m_Server.Start();

            Assert.Equal(InitServerResult.Ok, InitServer());

            var entry = ServerEntryManager.Instance;
            Assert.Equal(9001, entry.AvailableGameServerList.Single().port);
            Assert.Equal(m_Server.BaseUrl + "/res", entry.SelectedResServer.rootUrl);
            Assert.Equal(9000, GameParam.Instance.FLServer.port);
            Assert.Equal(1, GameParam.Instance.ServerStatus);
            Assert.StartsWith("/get_server_list?reqtype=1&", m_Server.Requests[0]);
            LoginModule.Instance.UpdateServerEntryList();
            entry.SelectGameServer("ab");
            Assert.Equal("S1", LoginModule.Instance.serverEntryList.Single().name);
            Assert.Equal("127.0.0.1", LoginModule.Instance.GetServerAddress());
            Assert.Equal(9001, LoginModule.Instance.GetServerPort());
        }

        [Fact]
        public void InitServer_ReportsErrmsgAndUnreachableServer()
        {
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

            Assert.Equal(Status.Update_Hotpatch, CheckUpdate());

            Assert.Equal("1.0.0", File.ReadAllText(Path.Combine(m_Sandbox, "version.txt")).Trim());
            Assert.DoesNotContain(m_Server.Requests, r => r.StartsWith("/res/"));
        }

        [Fact]
        public void CheckUpdate_HigherMiniVersionFetchesOnlyChangedFiles()
        {
            File.WriteAllText(Path.Combine(m_Sandbox, "version.txt"), "1.0.0");
            File.WriteAllText(Path.Combine(m_Sandbox, "files.txt"), File.ReadAllLines(Path.Combine(s_ResRoot, "10001/Android/files.txt"))[1] + "\n");
            m_Server.Version = "1.0.1";
            m_Server.Start();

            Assert.Equal(Status.Update_Hotpatch, CheckUpdate());

            var fetched = m_Server.Requests.Where(r => r.StartsWith("/res/")).Select(r => r.Split('?')[0]).ToArray();
            Assert.Equal(new[] { "/res/10001/Android/version.txt", "/res/10001/Android/files.txt", "/res/10001/Android/staticconfig.json", "/res/10001/Android/files.txt" }, fetched);
            Assert.Equal("1.0.1", File.ReadAllText(Path.Combine(m_Sandbox, "version.txt")));
            TSingleton<StaticConfig>.Instance.LoadConfig();
            Assert.Equal(2, TSingleton<StaticConfig>.Instance.DataModel.channel);
        }

        [Fact]
        public void CheckUpdate_HigherMainVersionReportsReInstall()
        {
            File.WriteAllText(Path.Combine(m_Sandbox, "version.txt"), "1.0.0");
            m_Server.Version = "2.0.0";
            m_Server.Start();

            Assert.Equal(Status.Update_ReInstall, CheckUpdate());
            Assert.False(File.Exists(Path.Combine(m_Sandbox, "files.txt")));
        }

        [Fact]
        public void LoadGameObject_GivesThePrefabsChildrenAndComponents()
        {
            var root = ResourceManager.Instance.loadGameObject("UIPrefab/UIRoot/UGUI_MainRoot");

            Assert.Equal("UIPrefab/UIRoot/UGUI_MainRoot", root.name);
            Assert.NotNull(root.transform.Find("UICamera").GetComponent<Camera>());
            Assert.NotNull(root.transform.Find("MainUIRoot/TopLayer"));
            var loading = root.transform.Find("Loading").GetComponent<UILoadingManager>();
            Assert.Same(root.transform.Find("Loading/root").gameObject, loading.root);
        }

        [Fact]
        public void LoadGameObject_UnknownPathGivesNullAndAnError()
        {
            var errors = new List<string>();
            Application.logMessageReceived += (text, stack, type) => { if (type == LogType.Error) errors.Add(text); };

            Assert.Null(ResourceManager.Instance.loadGameObject("Prefabs/Nothing/Here"));
            Assert.Null(ResourceManager.Instance.loadGameObject("Prefabs/Sound/Nothing"));
            Assert.Equal(2, errors.Count);
        }

        [Fact]
        public void ManifestThenStarterScene_AsAssetBundleInitStateDoes()
        {
            var done = new List<string>();
            LoadScene.Instance.OnLoadSceneCompleted += name => done.Add(name);

            AssetBundleLoader.Instance.InitializeAssetBundleManifest(() => LoadScene.Instance.LoadSceneSync("mainGameLoad"));
            EngineHost.RunFrames(10, 0.02f);

            Assert.Contains("assets/assetbundleres/scene.ab", AssetBundleManager.AssetBundleManifestObject.GetAllAssetBundles());
            Assert.Equal(new[] { "mainGameLoad" }, done);
        }

        [Fact]
        public void LoadSceneAsync_RaisesCompletedOnce()
        {
            var done = new List<string>();
            LoadScene.Instance.OnLoadSceneCompleted += name => done.Add(name);

            LoadScene.Instance.LoadSceneAsync("worldTer");
            EngineHost.RunFrames(10, 0.02f);

            Assert.Equal(new[] { "worldTer" }, done);
            Assert.Equal("worldTer", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void CreatePoolEx_BuildsThePoolsFromLuaAndReportsProgress()
        {
            uGUI_Init.GetInstance().InitUGUI();
            LuaManager.Instance.InitLua();
            var cfg = Path.Combine(m_Sandbox, "cfg_res_preload.lua");
            File.WriteAllText(cfg, "cfg_res_preload = {\n" +
                "  { name = \"missile_1070\", path = \"FX/missile_1070\", number = 2, realactive = 1, fixedsize = 1 },\n" +
                "  { name = \"ObtainConsume\", path = \"UIPrefab/CommonUI/UI_ObtainConsume\", number = 1, realactive = 1, fixedsize = 0 },\n}\n");
            LuaManager.Instance.DoFile(cfg);
            bool finished = false;

            Root.Instance.StartCoroutineJob(ResourcePoolManager.Instance.CreatePoolEx(() => finished = true));
            EngineHost.RunUntil(() => finished, 100, 0.02f);

            Assert.True(UILoadingManager.Instance.root.activeSelf);
            var missiles = new[] { ResourcePoolManager.Instance.GetObjectFromPool("FX/missile_1070"), ResourcePoolManager.Instance.GetObjectFromPool("FX/missile_1070") };
            Assert.True(missiles[0].activeSelf);
            Assert.Null(ResourcePoolManager.Instance.GetObjectFromPool("FX/missile_1070"));
            ResourcePoolManager.Instance.ReturnObjectToPool(missiles[0]);
            Assert.False(missiles[0].activeSelf);
            Assert.Same(missiles[0], ResourcePoolManager.Instance.GetObjectFromPool("FX/missile_1070"));
            Assert.NotNull(ResourcePoolManager.Instance.GetObjectFromPool("UIPrefab/CommonUI/UI_ObtainConsume").GetComponent<ObtainConsume>());
        }

        [Fact]
        public void WarningBox_ShowsItsTextAndCallsBackOnOk()
        {
            uGUI_Init.GetInstance().InitUGUI();
            bool called = false;

            NetworkWaiting.showWarningBox("Server busy", () => called = true);
            var box = GameObject.Find("UI_WarningBox");
            Assert.Equal("Server busy", box.transform.Find("MainFrame/Content").GetComponent<Text>().text);
            box.transform.Find("MainFrame/Btn_OK").GetComponent<Button>().onClick.Invoke();
            EngineHost.RunFrames(1, 0.02f);

            Assert.True(called);
            Assert.False(box);
        }
    }
}
