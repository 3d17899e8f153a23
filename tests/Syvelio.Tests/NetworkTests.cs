/*
 * Drives the client's login flow over real sockets against local TCP servers. Each test stores the
 * saved settings in PlayerPrefs, boots Root, changes the game state and pumps frames until a
 * condition holds or five seconds of real time pass. The servers record every message they
 * receive, so assertions look up what the client sent by message id. The gateway can also push
 * messages to clients or drop them to provoke the client's reactions. The constructor resets the
 * network singletons and the static login flag, and Dispose closes the client connection before
 * stopping the servers.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using GameServer;
using LuaInterface;
using Net;
using Syvelio.Common;
using Syvelio.GameState;
using Syvelio.Network;
using UnityEngine;
using Xunit;

namespace Syvelio.Tests
{
    /// <summary>Transport, FL and gateway login, kick-out and Lua traffic, against the stand-in servers on 127.0.0.1.</summary>
    [Collection("Engine")]
    public class NetworkTests : IDisposable
    {
        /// <summary>The platform game id is a setting (its default is the placeholder): runs use a local number.</summary>
        [ModuleInitializer]
        internal static void LocalSettings()
        {
            // The variable is set only when it is unset, so a value already in the environment
            // wins. A module initializer runs before any other code of the test assembly.
            if (Environment.GetEnvironmentVariable("SYVELIO_PLATFORM_GAME_ID") == null)
                Environment.SetEnvironmentVariable("SYVELIO_PLATFORM_GAME_ID", "1");
        }

        /// <summary>
        /// A new set of servers is created for every test instance and started by the field
        /// initializer, which runs before the constructor body.
        /// </summary>
        readonly TcpServers servers = new TcpServers().Start();

        public NetworkTests()
        {
            GameHost.Start();
            TSingleton<NetQueue>.TryResetInstance();
            TSingleton<GameParam>.TryResetInstance();
            TSingleton<ServerEntryManager>.TryResetInstance();
            Syvelio.Res.AssetBundleManager.DeleteInstance();
            // isLogin is static, so a login left by an earlier test would otherwise satisfy the
            // waits below at once.
            Globals.isLogin = false;
        }

        public void Dispose()
        {
            // HasInstance keeps Dispose from reaching the NetManager singleton when no test
            // created it.
            if (TSingletonMono<NetManager>.HasInstance())
                TSingletonMono<NetManager>.Instance.Close();
            servers.Stop();
        }

        [Fact]
        public void FL_login_moves_to_LoginState_with_the_gateway_from_1128()
        {
            var root = StartRoot("player-fl");
            root.GameStateConroller.ChangeState<LoginFLServerState>();
            // Pump gives up after five seconds without failing, so a state that never changes is
            // reported by the assertion that follows.
            Pump(() => root.GameStateConroller.CurrentState is LoginState);

            Assert.IsType<LoginState>(root.GameStateConroller.CurrentState);
            // WaitFor is called with 0 only after pumping, relying on the message having been
            // recorded already.
            Assert.NotNull(servers.FL.WaitFor(FlLoginServer.VersionCheck, 0));
            var login = servers.FL.WaitFor(FlLoginServer.Login, 0);
            Assert.Equal("player-fl", FlLoginServer.OpenID(login));
            Assert.Equal(1, FlLoginServer.ServerID(login));
            // The gateway chosen from the FL login answer must point back at the local gateway's
            // port.
            var gate = TSingleton<ServerEntryManager>.Instance.SelectedGameServer;
            Assert.Equal("127.0.0.1", gate.ip);
            Assert.Equal(servers.Gateway.Port, gate.port);
        }

        [Fact]
        public void FL_login_refused_with_872_shows_its_error_text()
        {
            // The FL server refuses any account listed in RefusedAccounts.
            servers.FL.RefusedAccounts.Add("player-refused");
            var root = StartRoot("player-refused");
            // The UI is set up so the warning box has somewhere to appear.
            uGUI_Init.Instance.InitUGUI();
            root.GameStateConroller.ChangeState<LoginFLServerState>();
            Pump(() => UnityEngine.Object.FindObjectOfType<WarningBox>() != null);

            Assert.Equal("Unknown Error", UnityEngine.Object.FindObjectOfType<WarningBox>().tipText);
            // After the refusal the client stays in the FL login state and does not move on.
            Assert.IsType<LoginFLServerState>(root.GameStateConroller.CurrentState);
        }

        [Fact]
        public void Gateway_login_sends_basic_info_and_sets_isLogin()
        {
            var root = StartRoot("player-gate");
            root.GameStateConroller.ChangeState<LoginFLServerState>();
            // Waiting for both conditions covers isLogin and BasicInfo arriving in either order.
            Pump(() => Globals.isLogin && servers.Gateway.Received.Any(m => m.Id == GatewayServer.BasicInfo));

            Assert.True(Globals.isLogin);
            Assert.Equal("player-gate", GatewayServer.OpenID(servers.Gateway.WaitFor(GatewayServer.LinkLogin, 0)));
            Assert.NotNull(servers.Gateway.WaitFor(GatewayServer.BasicInfo, 0));
            // The FL state's connect handler is gone once the gateway connects: no FL packets reach the gateway.
            Assert.DoesNotContain(servers.Gateway.Received, m => m.Id == FlLoginServer.Login || m.Id == FlLoginServer.VersionCheck);
        }

        [Fact]
        public void Register_player_from_Lua_ends_at_the_create_user_answer()
        {
            var root = StartRoot("player-new");
            root.GameStateConroller.ChangeState<LoginFLServerState>();
            Pump(() => Globals.isLogin);

            // The answer's handler only logs: the log is let through again to see it.
            UnityEngine.Debug.logger.filterLogType = LogType.Log;
            bool created = false;
            // The answer is matched by its exact log text. Because of |=, created stays true once
            // the text has been seen.
            Application.logMessageReceived += (text, stack, type) => created |= text == "OnRetCreateAccountSuccess";

            GameHost.Lua("Syvelio.Common.CSharpInterface.RegisterPlayer('captain', 1, 3)");
            Pump(() => created);

            // The player name is read from the start of the payload as a 32-byte field.
            Assert.Equal("captain", servers.Gateway.WaitFor(GatewayServer.CreateUser, 0).ReadString(0, 32));
            Assert.True(created);
        }

        [Fact]
        public void Switch_account_from_Lua_logs_out_of_the_platform_and_clears_for_relogin()
        {
            var root = StartRoot("player-switch");

            GameHost.Lua("Syvelio.Common.CSharpInterface.SwitchAccount()");
            // No server login happens first: the Lua call alone has to move the state controller
            // to ManagerClearState.
            Pump(() => root.GameStateConroller.CurrentState is ManagerClearState);

            Assert.Equal(ManagerClearState.ManagerClearAction.Relogin, root.GameStateConroller.CurrentState.Data);
        }

        [Fact]
        public void Relogin_from_Lua_clears_the_managers_as_for_an_account_switch()
        {
            var root = StartRoot("player-relogin");

            GameHost.Lua("Syvelio.Common.CSharpInterface.Relogin('player-relogin', 'token')");
            Pump(() => root.GameStateConroller.CurrentState is ManagerClearState);

            Assert.Equal(ManagerClearState.ManagerClearAction.SwitchAccount, root.GameStateConroller.CurrentState.Data);
        }

        [Fact]
        public void Gateway_closing_the_connection_leads_to_relogin()
        {
            var root = StartRoot("player-kick");
            root.GameStateConroller.ChangeState<LoginFLServerState>();
            // The test waits for LinkLogin so the connection exists before the gateway drops it.
            Pump(() => servers.Gateway.Received.Any(m => m.Id == GatewayServer.LinkLogin));
            // The server closes every client connection from its side, and the client has to react
            // by clearing for a relogin.
            servers.Gateway.CloseClients();
            Pump(() => root.GameStateConroller.CurrentState is ManagerClearState);

            Assert.IsType<ManagerClearState>(root.GameStateConroller.CurrentState);
            Assert.Equal(ManagerClearState.ManagerClearAction.Relogin, root.GameStateConroller.CurrentState.Data);
        }

        [Fact]
        public void Relogin_while_a_clear_still_loads_mainGameLoad_reaches_GameWorld_again()
        {
            var root = StartRoot("player-relogin");
            // Entering ManagerClearState a second time after a single 0.02 s frame restarts the
            // clear while the first one is still loading. The flow must still reach
            // GameWorldState.
            root.GameStateConroller.ChangeState<ManagerClearState>(ManagerClearState.ManagerClearAction.Relogin);
            EngineHost.Frame(0.02f);
            root.GameStateConroller.ChangeState<ManagerClearState>(ManagerClearState.ManagerClearAction.Relogin);
            Pump(() => root.GameStateConroller.CurrentState is GameWorldState);

            Assert.IsType<GameWorldState>(root.GameStateConroller.CurrentState);
        }

        [Fact]
        public void Lua_send_reaches_the_server_and_a_server_message_reaches_Lua()
        {
            // A fresh Lua state makes sure no Network.OnSocket from an earlier test is still set.
            TSingleton<LuaManager>.TryResetInstance();
            TSingleton<LuaManager>.Instance.InitLua();
            var net = TSingletonMono<NetManager>.Instance;
            bool connected = false;
            // |= latches the flag, so later events cannot clear it.
            net.OnRecvNetEvent += e => connected |= e == NetManager.NetEvent.Connected;
            net.Connect("127.0.0.1", servers.Gateway.Port);
            Pump(() => connected);

            // The command id is built into the chunk as a number. The C# literal doubles its
            // backslashes so that Lua sees the escapes for bytes 1, 2 and 3.
            GameHost.Lua("Syvelio.Common.CSharpInterface.SendFromLua(" + (int)CommandID.MSG_PlayerMainData_CS + ", '\\1\\2\\3')");
            Pump(() => servers.Gateway.Received.Any(m => m.Id == (ushort)CommandID.MSG_PlayerMainData_CS));
            Assert.Equal(new byte[] { 1, 2, 3 }, servers.Gateway.WaitFor((ushort)CommandID.MSG_PlayerMainData_CS, 0).Payload);

            // Network or {} keeps any existing Network table. OnSocket receives the id and the
            // payload, and # gives the payload's length, so two bytes give "id:2".
            GameHost.Lua("Network = Network or {} Network.OnSocket = function(id, data) net_test = id .. ':' .. #data end");
            servers.Gateway.SendToClients((ushort)CommandID.MSG_PlayerMainData_SC, new byte[] { 4, 5 });
            Pump(() => GameHost.Lua("return net_test")[0] != null);
            Assert.Equal((int)CommandID.MSG_PlayerMainData_SC + ":2", GameHost.Lua("return net_test")[0]);
        }

        /// <summary>Root as the host starts it from the boot scene, loading the saved server entry (FL server on the stand-in) and login.</summary>
        Root StartRoot(string openID)
        {
            // The server entry is stored as JSON under GAME_PARAM_CONTENT, with the FL server set
            // to the local FL port.
            var param = new GameParamStorageModel { serverID = "1" };
            param.flServer = new Syvelio.Common.GameServer { name = "FL", serverID = 0, ip = "127.0.0.1", port = servers.FL.Port };
            PlayerPrefs.SetString("GAME_PARAM_CONTENT", JsonUtility.ToJson(param));
            PlayerPrefs.SetString("USER_ID", openID);
            // The password is built from the open id, so every test account gets its own token.
            PlayerPrefs.SetString("USER_PWD", "token-" + openID);
            // The boot scene's loader: it creates Root.
            new GameObject("AssetBundleLoader").AddComponent<Syvelio.Res.AssetBundleLoader>();
            var root = TSingletonMono<Root>.Instance;
            // One 0.02 s frame runs Root's start-up before the test takes over.
            EngineHost.Frame(0.02f);
            return root;
        }

        /// <summary>Runs frames (0.02 s each) until done or 5 s of real time, letting the socket threads work.</summary>
        static void Pump(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            // The condition is checked before each frame, so a condition that already holds
            // returns without running any. The limit counts wall-clock time, not frames.
            while (!done() && clock.ElapsedMilliseconds < 5000)
            {
                EngineHost.Frame(0.02f);
                Thread.Sleep(2);
            }
        }
    }
}
