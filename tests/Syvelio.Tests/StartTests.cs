using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using GameServer;
using Syvelio.Common;
using Syvelio.GameState;
using Syvelio.Network;
using Syvelio.Res;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Syvelio.Tests
{
    /// <summary>The start: the boot object through every state to the world, against the stand-in servers.</summary>
    [Collection("Engine")]
    public class StartTests : IDisposable
    {
        readonly TcpServers m_Tcp = new TcpServers().Start();
        readonly HttpServer m_Http;
        readonly List<string> m_States = new List<string>();

        public StartTests()
        {
            GameHost.Start();
            m_Http = new HttpServer(GameHost.HttpPort, Path.Combine(GameHost.Repo, "stubs", "GameServer", "res"), m_Tcp.Gateway.Port, m_Tcp.FL.Port);
            m_Http.Start();
        }

        public void Dispose()
        {
            TSingletonMono<NetManager>.Instance.Close();
            m_Http.Dispose();
            m_Tcp.Stop();
        }

        // The game filters its log down to errors: the states are read from its state machine after each frame.
        bool RunUntil(Func<bool> condition, int seconds)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                if (clock.Elapsed.TotalSeconds > seconds) return false;
                EngineHost.Frame(0.05f);
                var state = Root.Instance.GameStateConroller.CurrentState;
                if (state != null && (m_States.Count == 0 || m_States.Last() != state.GetType().Name)) m_States.Add(state.GetType().Name);
                Thread.Sleep(1);
            }
            return true;
        }

        [Fact]
        public void TheBootObjectRunsEveryStateToTheWorldAndQuitsThroughManagerClear()
        {
            new GameObject("AssetBundleLoader").AddComponent<AssetBundleLoader>();

            Assert.True(RunUntil(() => m_States.Contains("GameWorldState"), 30), string.Join(" > ", m_States));
            Assert.True(RunUntil(() => SceneManager.LoadedScenes.Contains("worldTer"), 5));
            var boot = new[] { "PluginInitState", "AssetBundleInitState", "BasicManagerInitState", "GameEntryInitState", "CheckUpdateState",
                "CheckServerStatusState", "PreloadResourceState", "ManagerInitState", "LoginPlatformState", "LoginFLServerState", "LoginState", "GameWorldState" };
            // States passed within one frame are not seen; those seen come in the boot order.
            var seen = m_States.Where(boot.Contains).Distinct().ToArray();
            Assert.Equal(boot.Where(seen.Contains), seen);
            Assert.True(Globals.isLogin);

            Application.Quit();
            // The quit's ManagerClearState enters QuitGameState within the frame.
            Assert.True(RunUntil(() => m_States.Last() == "QuitGameState", 10), string.Join(" > ", m_States));
            Assert.Equal(new[] { "QuitGameState" }, m_States.Skip(m_States.LastIndexOf("GameWorldState") + 1).ToArray());
        }
    }
}
