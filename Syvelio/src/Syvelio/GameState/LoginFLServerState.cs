/*
 * Connects to the login server named in GameParam, logs in, then hands the returned gate server to
 * LoginState. OnEnter opens the connection and subscribes OnRecvNetEvent. On Connected, the
 * success and failure reply handlers are registered and SendMessageInternal starts on Root; it
 * sends the verify message and, half a second later, the login message. A success reply stores the
 * gate address and server id, saves both models, closes the connection and switches state. A
 * failure reply or failed connect only shows a warning box and leaves the state unchanged.
 */
using System.Collections;
using UnityEngine;
using Syvelio.Common.StateMachine;
using Syvelio.World.March;
using Syvelio.UI;
using Syvelio.Scene;
using Syvelio.Const;
using Syvelio.UI.UIFloat;
using Net;
using Syvelio.Network;
using Syvelio.Common;
using Syvelio.Game;
using Syvelio.Util;
using Syvelio.Resource.Config;
using Syvelio.Res;

namespace Syvelio.GameState
{
    /// <summary>
    /// 连接登录服务器
    /// </summary>
    class LoginFLServerState : State
    {
        public LoginFLServerState()
            : base()
        { 
        }

        protected override void OnEnter()
        {
            // Host and port come from GameParam, which Root.Start loads. An empty host or port 0
            // makes OnEnter return before any subscription or connect, so the state then sits with
            // no network activity.
            string flServerIP = TSingleton<GameParam>.Instance.FLServer.ip;
            int flServerPort = TSingleton<GameParam>.Instance.FLServer.port;
            if (string.IsNullOrEmpty(flServerIP) || flServerPort == 0)
            {
                return;
            }

            // Close runs before subscribing and connecting, so the connect below starts from a
            // closed manager.
            TSingletonMono<NetManager>.Instance.Close();
            // Close above dropped every earlier subscriber, so only this handler hears the new
            // connection.
            TSingletonMono<NetManager>.Instance.OnRecvNetEvent += new NetManager.RecvNetEvent(OnRecvNetEvent);
            TSingletonMono<NetManager>.Instance.Connect(flServerIP, flServerPort);
        }

        private void OnRecvNetEvent(NetManager.NetEvent netEvent)
        {
            // Only Connected and ConnectFailed are acted on; every other event is ignored here.
            switch (netEvent)
            {
                case NetManager.NetEvent.Connected:
                    OnConnectedToFLServer();
                    break;
                case NetManager.NetEvent.ConnectFailed:
                    OnConnectFailedToFLServer();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 连接FL失败回调
        /// </summary>
        private void OnConnectFailedToFLServer()
        {
            Debug.Log("OnConnectFailedToFLServer");

            // The callback is empty, so dismissing the box neither retries nor changes state.
            NetworkWaiting.showWarningBox("无法连接到登录服务器，请稍后再试", delegate()
            {
            });
        }

        /// <summary>
        /// 连接FL服务器成功回调
        /// </summary>
        private void OnConnectedToFLServer()
        {
            Debug.Log("OnConnectedToFLServer");
            // Handlers are registered only after the connection is up.
            TSingletonMono<NetManager>.Instance.RegisterMessageHandler((ushort)CommandID.stServerReturnLoginSuccessCmd, OnRetFLServerLoginSuccess);
            TSingletonMono<NetManager>.Instance.RegisterMessageHandler((ushort)CommandID.stServerReturnLoginFailedCmd, OnRetFLServerLoginFailed);
            // The send sequence needs WaitForSeconds, so it runs as a coroutine hosted by
            // Root.StartCoroutineJob.
            TSingletonMono<Root>.Instance.StartCoroutineJob(SendMessageInternal());
        }

        private IEnumerator SendMessageInternal()
        {
            // Verify goes first and login half a second later. Both replies are handled by the
            // handlers just registered in OnConnectedToFLServer.
            SendVerifyMessage();
            yield return new WaitForSeconds(0.5f);
            SendLoginMessage();
        }

        private void SendLoginMessage()
        {
            Debug.Log("SendLoginMessage " + TSingleton<LoginModel>.Instance.OpenID);

            // Each field is written in a fixed order that the server reads by position, so adding,
            // removing or reordering a write changes the layout it receives.
            UMessage msg = new UMessage();
            msg.WriteHead(104, 21);
            msg.WriteString(TSingleton<LoginModel>.Instance.OpenID, 48);//平台ID
            msg.WriteString(string.Empty, 33);//游戏角色名字
            // ushort.Parse throws FormatException or OverflowException if the game ID or ServerID
            // string is not a whole number from 0 to 65535. The message is then never sent.
            msg.WriteUInt16(ushort.Parse(Globals.GiantPlatformGameID));//平台标记
            msg.WriteUInt16(ushort.Parse(TSingleton<GameParam>.Instance.ServerID));//玩家所在区服Id
            msg.WriteString(string.Empty, 7);//账号名字
            msg.WriteString(string.Empty, 13);//平台绑定的设备号
            msg.WriteString(string.Empty, 25);//平台账号token
            msg.WriteUInt16((ushort)0);//登录src
            msg.WriteString(string.Empty, 9);//平台账号的性别,男/女
            msg.WriteUInt16((ushort)0);//代理商ID，客户端传递0
            msg.WriteUInt32(0);//合服时间，已经在fl中实现，不需要传递
            msg.WriteUInt32(0);//充值币数量，已经在fl中实现，不需要传递
            msg.WriteUInt32(0);//vip等级，已经在fl中实现，不需要传递
            msg.WriteUInt32(0);//账户属性
            msg.WriteUInt32(0);//通配符
            // OpenID is written a second time here and followed by the token.
            msg.WriteString(TSingleton<LoginModel>.Instance.OpenID, 129);
            msg.WriteString(TSingleton<LoginModel>.Instance.Token, 129);
            TSingletonMono<NetManager>.Instance.Send(msg);
        }

        private void SendVerifyMessage()
        {
            UMessage msg = new UMessage();
            // The body is a zero followed by the client version's ToNumber result cast to uint.
            msg.WriteHead(104, 120);
            msg.WriteUInt32(0);//add for version check
            msg.WriteUInt32((uint)TSingleton<VersionManager>.Instance.CurrentVersion.ToNumber());
            TSingletonMono<NetManager>.Instance.Send(msg);
        }

        private void OnRetFLServerLoginSuccess(UMessage message)
        {
            Debug.Log("OnRetFLServerLoginSuccess");
            // Reads consume the reply in sequence, so the two leading fields must be read to reach
            // the gate address behind them.
            ulong reauthFlag = message.ReadUInt64();
            uint needLoginGs = message.ReadUInt32();
            string gsServerIP = message.ReadString(16);
            ushort gsServerPort = message.ReadUInt16();
            ushort gsZoneId = message.ReadUInt16();
            ushort serverId = message.ReadUInt16();
            // The returned id replaces ServerID. For example, serverId 12 becomes "12" here, names
            // the gate "12-Gate" and is the value passed to SetZoneID.
            TSingleton<GameParam>.Instance.ServerID = serverId.ToString();
            GameServer gameServer = new GameServer()
            {
                name = string.Format("{0}-Gate", serverId),
                serverID = serverId,
                ip = gsServerIP,
                port = gsServerPort,
            };
            // The list is cleared first, so it holds exactly this one gate entry when saved.
            TSingleton<GameParam>.Instance.GateServerList.Clear();
            TSingleton<GameParam>.Instance.GateServerList.Add(gameServer);
            TSingleton<GameParam>.Instance.Save();
            TSingleton<LoginModel>.Instance.Save();
            TSingleton<PlatformManager>.Instance.SetZoneID(
                TSingleton<GameParam>.Instance.ServerID);
            TSingleton<ServerEntryManager>.Instance.ResetAvailableGameServerGate();
            TSingleton<ServerEntryManager>.Instance.SelectGameServer(
                TSingleton<LoginModel>.Instance.OpenID);
            // The login-server connection is closed before switching to LoginState, which logs in
            // to the gateway.
            TSingletonMono<NetManager>.Instance.Close();
            Controller.ChangeState<LoginState>();
        }

        private void OnRetFLServerLoginFailed(UMessage message)
        {
            Debug.Log("OnRetFLServerLoginFailed");
            byte errorCode = message.ReadByte();
            // The byte code is widened to int and looked up in ErrorCode.FLErrorCode; a code
            // missing from that table shows "Unknown Error".
            string text = CommonUtil.GetValue<int, string>(ErrorCode.FLErrorCode, errorCode, "Unknown Error");
            NetworkWaiting.showWarningBox(text, delegate()
            {
            });
        }
    }




}
