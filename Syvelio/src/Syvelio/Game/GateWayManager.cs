/*
 * Drives the client's login to the game gateway. LoginToGateway stores the callback and clears
 * Globals.isLogin. It then collects device info once through a service task, copies it into
 * LoginModel's phone info, and connects NetManager to LoginModule's address and port. On Connected
 * it registers reply handlers, and a coroutine sends a version check, then the login request.
 * Success forwards the reply to Lua, uploads client info, saves login data, sets isLogin and
 * reports true. Failure reports false and shows an error box. Connection failures and Reboot
 * events clear the net queues and move the state machine to ManagerClearState.
 */
using CALMENO.TalkingData.AdTracking;
using Syvelio.Common;
using Syvelio.Common.StateMachine;
using Syvelio.Const;
using Syvelio.Game;
using Syvelio.GameState;
using Syvelio.Network;
using Syvelio.Resource.Config;
using Syvelio.Util;
using TORVITRO.Service;
using GG.ServiceFramework;
using Net;
using msg;
using System;
using System.Collections;
using UnityEngine;

namespace Syvelio.Game
{
    class GatewayManager : TSingleton<GatewayManager>
    {
        /// <summary>
        /// Cached after the first collection and reused by later logins. It stays null if the
        /// service returned nothing, so the next login tries again.
        /// </summary>
        public ClientInfoPack ClientInfo { get; private set; }

        /// <summary>
        /// Callback from the latest LoginToGateway call, replaced on each call. It gets true on
        /// login success and false on a server login failure. It is not called on connection
        /// failure or when no server address is available.
        /// </summary>
        private Action<bool> completeCallBack;

        public void LoginToGateway(Action<bool> complete)
        {
			completeCallBack = complete;
			
			Globals.isLogin = false;

            CollectClientInfo();
        }

        private void CollectClientInfo()
        {
            if (ClientInfo == null)
            {
                // The continuation copies device data into the shared phone info before
                // connecting, so the login request written later carries it.
                ServiceFactory.Instance.Run("com.norravel.ggservice.infocollection", CollectClientInfoTaskCreation)
                    .Continue((pTask) =>
                    {
                        ClientInfo = pTask.Result as ClientInfoPack;

                        if (ClientInfo != null)
                        {
                            stPhoneInfo phoneInfo = LoginModel.Instance.PhoneInfo;
                            // The same device identifier fills both phone_uuid and device_uuid.
                            phoneInfo.phone_uuid = ClientInfo.DeviceIdentifier;
                            phoneInfo.phone_model = ClientInfo.DeviceMode;
                            phoneInfo.os = ClientInfo.OperatingSystem;
                            phoneInfo.device_uuid = ClientInfo.DeviceIdentifier;
                        }

                        // Connecting goes ahead even when collection produced nothing, with phone
                        // info left as it was.
                        LoginGameGateway();
                        return null;
                    });
            }
            else
            {
                LoginGameGateway();
            }
        }

        private object CollectClientInfoTaskCreation(IService service)
        {
            IClientCollector clientCollector = service as IClientCollector;
            if (clientCollector == null)
            {
                Debug.Log("CollectClientInfo: service is null");
                return null;
            }
            else
            {
                return clientCollector.Collect();
            }
        }

        private void LoginGameGateway()
        {
            Debug.Log("LoginGameGateway");

            string serverAddress = LoginModule.Instance.GetServerAddress();
            int serverPort = LoginModule.Instance.GetServerPort();
            // With no address or port 0 the login stops here silently, and completeCallBack is
            // never called.
            if (string.IsNullOrEmpty(serverAddress) || serverPort == 0)
            {
                return;
            }

            // Any existing connection is closed before this handler is attached and the new
            // connection is opened.
            NetManager.Instance.Close();
            NetManager.Instance.OnRecvNetEvent += OnRecvNetEvent;
            NetManager.Instance.Connect(serverAddress, serverPort);
        }

        private void OnRecvNetEvent(NetManager.NetEvent netEvent)
        {
            switch (netEvent)
            {
                case NetManager.NetEvent.Connected:
                    OnConnectedToGateway();
                    break;

                case NetManager.NetEvent.ConnectFailed:
                    {
                        OnConnectFailedToGateway();
                    }
                    break;

                case NetManager.NetEvent.Reboot:
                    // Queued messages and net events from the old connection are discarded before
                    // the relogin coroutine switches state.
                    TSingleton<NetQueue>.Instance.ClearMessageQueue(true);
                    TSingleton<NetQueue>.Instance.ClearNetEventQueue();
                    Root.Instance.StartCoroutine(Relogin(ManagerClearState.ManagerClearAction.Relogin));
                    break;

                default:
                    break;
            }
        }

        private void OnConnectFailedToGateway()
        {
            Debug.Log("OnConnectFailedToGateway");

            // Relogin starts only when the player dismisses the warning box, and it uses the
            // LostConnection action rather than Relogin.
            NetworkWaiting.showWarningBox("无法连接到服务器，请检查网络设置", delegate{
                TSingleton<NetQueue>.Instance.ClearMessageQueue(true);
                TSingleton<NetQueue>.Instance.ClearNetEventQueue();
                Root.Instance.StartCoroutine(Relogin(ManagerClearState.ManagerClearAction.LostConnection));
            });
        }

        private void OnConnectedToGateway()
        {
            Debug.Log("OnConnectedToGateway");

            // Handlers are registered once the connection is up and before any request is sent, so
            // the replies to the requests below can be dispatched.
            NetManager.Instance.RegisterMessageHandler(NETMSG.S2C_RET_USERINFO, OnRetUserInfo);
            NetManager.Instance.RegisterMessageHandler(NETMSG.S2C_NOTIFY_KICKOUT, OnNotifyUserKickout);
            NetManager.Instance.RegisterMessageHandler(NETMSG.S2C_RET_SERVERLOGINFAILED, OnRetServerLoginFailed);
            NetManager.Instance.RegisterMessageHandler(NETMSG.S2C_RET_SERVERLOGINSUCCESS, OnRetServerLoginSuccess);
            NetManager.Instance.RegisterMessageHandler(NETMSG.S2C_RET_CREATEUSERSUCCESS, OnRetCreateAccountSuccess);

            Root.Instance.StartCoroutineJob(SendMessageInternal());
        }

        private IEnumerator SendMessageInternal()
        {
            SendGatewayVerifyMessage();

            // The login request follows the version check after a half-second coroutine wait, so
            // the frame is not blocked. No version reply is awaited in this class.
            yield return new WaitForSeconds(0.5f);

            SendGatewayLoginMessage();
        }

        /// <summary>
        /// C2S_REQ_LINK_CHECK_VERSION
        /// </summary>
        private void SendGatewayVerifyMessage()
        {
            Debug.Log("SendGateWayCheckVersion");

            UMessage writer = new UMessage();
            writer.WriteHead(NETMSG.C2S_REQ_LINK_CHECK_VERSION);
            writer.WriteUInt32(0);

            // The current version goes out as ToNumber's value cast to uint.
            writer.WriteUInt32((uint)VersionManager.Instance.CurrentVersion.ToNumber());  //直接使用当前版本号

            NetManager.Instance.Send(writer);
        }

        private void SendGatewayLoginMessage()
        {
            Debug.Log("stIphoneLoginUserCmd_CS");

            UMessage writer = new UMessage();
            string openID = LoginModel.Instance.OpenID;
            string password = LoginModel.Instance.Password;

            // Field order and the fixed widths given to the string fields define the request
            // layout, which the server reads in this order.
            writer.WriteHead(NETMSG.C2S_REQ_LINK_LOGIN);
            writer.WriteUInt32(0);
            writer.WriteUInt16((ushort)0);
            writer.WriteUInt32((uint)GateWayLoginType.WU_LOGIN_MYREAAL_ID);
			writer.WriteString(openID , 48);
            writer.WriteString(password, 32);
            writer.WriteString("C89CDC74F0C5", 24);
            writer.WriteString("iphone", 100);

            writer.WriteUInt16(1);
            // Appends the phone info filled during client info collection as the last block.
            LoginModel.Instance.PhoneInfo.WriteCmd(writer);

            NetManager.Instance.Send(writer);
        }

        /// <summary>
        /// Builds the character creation request: a 32-wide name, the sex byte, the channel from
        /// static config, phone info, the professional value and a trailing zero. Its success reply
        /// only logs.
        /// </summary>
        public void SendRegisterPlayer(string name, byte sex, uint professional)
        {
            UMessage writer = new UMessage();
            writer.WriteHead(NETMSG.C2S_REQ_CREATEUSER);
            writer.WriteString(name, 32);
            writer.WriteByte(sex);

            int channelID = StaticConfig.Instance.DataModel.channel;
            writer.WriteUInt32((uint)channelID);
            LoginModel.Instance.PhoneInfo.WriteCmd(writer);
            writer.WriteUInt32(professional);
            writer.WriteUInt32(0);

            NetManager.Instance.Send(writer);
        }

        #region Message Handling

        private void OnRetCreateAccountSuccess(UMessage message)
        {
            Debug.Log("OnRetCreateAccountSuccess");
        }

        private void OnRetServerLoginSuccess(UMessage message)
        {
            Debug.Log("OnRetServerLoginSuccess");

            // The success message is forwarded to Lua before any local state is updated.
            NetManager.Instance.RecvToLua(message);
            PlatformManager.Instance.EnableAutoLogin = true;

			//Upload client info to game server
			RecordClientInfo();

			TalkingDataAdTrackingOnLogin(LoginModel.Instance.OpenID);

            // Login data is saved and flushed on this success path.
            LoginModel.Instance.Save();
            LoginModule.Instance.Flush();

			// isLogin is set before the callback runs, so the callback already sees the logged-in
			// state.
			Globals.isLogin = true;
			
			//回调登陆成功
			if (completeCallBack != null)
			{
				completeCallBack(true);
			}
        }

        private void OnRetServerLoginFailed(UMessage message)
        {
            Debug.Log("OnRetServerLoginFailed");

            MSG_Ret_ServerLoginFailed_SC recMsg = message.ReadProto<MSG_Ret_ServerLoginFailed_SC>();

            int errorCode = (int)recMsg.returncode;
            string describe = string.Empty;
            Action retryAction = null;

            // Known codes take their text from GatewayErrorCode. An unknown code gets a generic
            // text plus a box whose confirmation starts a LostConnection relogin, and the describe
            // box below is still shown as well.
            if (ErrorCode.GatewayErrorCode.ContainsKey(errorCode))
            {
                describe = ErrorCode.GatewayErrorCode[errorCode];
            }
            else
            {
                describe = "未处理错误";
                NetworkWaiting.showWarningBox("无法连接到服务器，请检查网络设置", delegate {
                    TSingleton<NetQueue>.Instance.ClearMessageQueue(true);
                    TSingleton<NetQueue>.Instance.ClearNetEventQueue();
                    Root.Instance.StartCoroutine(Relogin(ManagerClearState.ManagerClearAction.LostConnection));
                });
            }

            //回调登陆失败
			if (completeCallBack != null)
			{
				// Failure is reported to the caller before the message box is shown.
				completeCallBack(false);
			}

            NetworkWaiting.showWarningBox(describe, retryAction);

            Debug.LogFormat("OnRetServerLoginFailed[{0}]:{1}", errorCode, describe);
        }

        private void OnNotifyUserKickout(UMessage message)
        {
            Debug.Log("OnNotifyUserKickout");
        }

        private void OnRetUserInfo(UMessage message)
        {
            Debug.Log("OnRetUserInfo");
            // Reads a 64-bit user ID followed by a 32-wide nickname, in the order the message
            // carries them.
            ulong userID = message.ReadUInt64();
            string nickname = message.ReadString(32);
        }

		private void RecordClientInfo()
		{
			// Nothing is sent when client info was never collected.
			if (ClientInfo != null)
			{
				SendClientInfo((uint)VersionManager.Instance.CurrentVersion.ToNumber(), ClientInfo.DeviceMode, ClientInfo.OperatingSystem, ClientInfo.Nation , ClientInfo.Carrier, ClientInfo.NetworkReachability);
			}
		}

        private void SendClientInfo(uint version, string phone, string os, string country, string carrier, string network)
        {
            // Logs the same fields that go into the message, separated by pipes.
            Debug.Log("Client Info: " + version + "|" + phone + "|" + os + "|" + country + "|" + carrier + "|" + network);

            msg.MSG_BasicInfoCollect_C2Sc bicMsg = new msg.MSG_BasicInfoCollect_C2Sc();
            bicMsg.client_version = version;
            bicMsg.phone = phone;
            bicMsg.os_version = os;
            bicMsg.country = country;
            bicMsg.carrier = carrier;
            bicMsg.network = network;

            UMessage writer = new UMessage();
            writer.WriteHead(msg.NETMSG.C2S_REQ_BASICINFO);
            writer.WriteProto<msg.MSG_BasicInfoCollect_C2Sc>(bicMsg);
            NetManager.Instance.Send(writer);
        }

		private void TalkingDataAdTrackingOnLogin(string account)
		{
			// If the service does not implement ITalkingDataAdTracking, the login goes unrecorded.
			// The task result is null either way.
			ServiceFactory.Instance.Run(TalkingDataAdTracking.ServiceID, (talingDataService) =>
			{
				ITalkingDataAdTracking adTracking = talingDataService as ITalkingDataAdTracking;
				if (adTracking != null)
				{
					adTracking.Login(account);
				}
				
				return null;
			});
		}
        #endregion

        public IEnumerator Relogin(ManagerClearState.ManagerClearAction action)
        {
            // Waiting for the end of the frame moves the state change out of the network event or
            // dialog callback that started the coroutine.
            yield return new WaitForEndOfFrame();

			StateMachine stateMachine = Root.Instance.GameStateConroller;
            if (stateMachine != null)
            {
                // Passes the action so ManagerClearState receives whether this is a relogin or a
                // lost connection. Nothing happens when the state machine is absent.
                stateMachine.ChangeState<ManagerClearState>(action);
            }
        }
    }
}
