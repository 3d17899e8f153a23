/*
 * Singleton that connects the game to a platform SDK service. LoginToPlatform stores a callback
 * and starts a coroutine that waits until OnGiantSDKCallBack has seen the init event, then asks
 * the platform service to log in. Later SDK events arrive through OnGiantSDKCallBack. A login
 * result fills LoginModel and reports success or failure to the stored callback, and init sets the
 * ready flag and fetches the channel ID. Logout turns off auto-login and restarts through
 * ManagerClearState, and pay results are forwarded to Lua. The other public methods each run one
 * platform service call and log when the service is missing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Syvelio.Common;
using Syvelio.GameState;
using GG.ServiceFramework;
using TORVITRO.Service;
using CALMENO.TalkingData.AdTracking;

namespace Syvelio.Game
{
	class PlatformManager : TSingleton<PlatformManager>
	{
		public bool IsGASDKInitComplete
		{
			get
			{
				return isGASDKInitComplete;
			}
		}
		public bool EnableAutoLogin { get; set; }
		public int ChannelID { get; private set; }

		private bool isGASDKInitComplete;
		private Action<bool> loginCompleteCalBack;

		/// <summary>
		/// Defaults for a new instance: SDK not ready, auto-login on, channel 0.
		/// </summary>
		protected override void OnCreateInstance()
		{
			isGASDKInitComplete = false;
			EnableAutoLogin = true;
			ChannelID = 0;
		}

		public void LoginToPlatform(Action<bool> complete)
		{
			// Only the latest callback is kept, and it is not cleared after use, so a later login
			// event calls it again.
			loginCompleteCalBack = complete;
			GetGASDKLoginAccount();
		}

		private void GetGASDKLoginAccount()
		{
			TSingletonMono<Root>.Instance.StartCoroutineJob(GetGASDKLoginAccountInternal());
		}

		/// <summary>
		/// Polls once per frame; if the init event never arrives, the login request is never sent.
		/// </summary>
		private IEnumerator GetGASDKLoginAccountInternal()
		{
			while (!isGASDKInitComplete)
			{
				yield return null;
			}
			ServiceFactory.Instance.Run("com.norravel.ggservice.giantplatform", (service) =>
			{
				IGiantPlatform serv = service as IGiantPlatform;
				if (serv == null)
				{
					Debug.Log("RequestQuickLogin: platform service not exist");
					return null;
				}
				// After a logout event, EnableAutoLogin is false, so the next login passes false
				// here.
				serv.LoginGame("1", "1", EnableAutoLogin);
				return null;
			});
		}

		internal void OnGiantSDKCallBack(GiantResult obj)
		{
			if (obj == null)
			{
				Debug.LogError("PlatformManager.OnGiantSDKCallBack result null ");
				return;
			}

			// int.Parse throws on a non-numeric what. A number with no matching case falls through
			// to default and does nothing.
			GiantSDKConst giantSDKEvent = (GiantSDKConst)int.Parse(obj.what);
			Debug.LogFormat("PlatformManager.OnGiantSDKCallBack {0} -> {1}|{2}|{3}|{4}|{5}", giantSDKEvent, obj.what, obj.errCode, obj.account, obj.openID, "***");
			switch (giantSDKEvent)
			{
				case GiantSDKConst.ZTGAME_LOGIN:
					{
						// Only an errCode of "0" counts as a successful login.
						if (obj.errCode == "0")
						{
							TSingleton<LoginModel>.Instance.OpenID = obj.openID;
							TSingleton<LoginModel>.Instance.Token = obj.token;
							TSingleton<LoginModel>.Instance.Account = obj.account;

							// need register
							ServiceFactory.Instance.Run(TalkingDataAdTracking.ServiceID, talingDataService => {
								ITalkingDataAdTracking serv = talingDataService as ITalkingDataAdTracking;
								if (serv != null)
								{
									serv.Register(TSingleton<LoginModel>.Instance.OpenID);
								}
								return null;
							});

							if (loginCompleteCalBack != null)
							{
								loginCompleteCalBack(true);
							}
						}
						else
						{
							Debug.LogErrorFormat("PlatformManager.OnGiantSDKCallBack {0} -> {1}|{2}|{3}|{4}|{5}", giantSDKEvent, obj.what, obj.errCode, obj.account, obj.openID, "***");
							if (loginCompleteCalBack != null)
							{
								loginCompleteCalBack(false);
							}
						}
					}
					break;
				case GiantSDKConst.ZTGAME_INIT:
					{
						isGASDKInitComplete = true;
						GetChannelID();
						Debug.Log("PlatformManager.OnGiantSDKCallBack ZTGAME_INIT");
					}
					break;
				case GiantSDKConst.ZTGAME_LOGOUT:
					EnableAutoLogin = false;
					var stateMachine = TSingletonMono<Root>.Instance.GameStateConroller;
					if (stateMachine != null)
					{
						// Relogin goes through the state machine only when a controller exists;
						// otherwise only the flag changes.
						stateMachine.ChangeState<ManagerClearState>(ManagerClearState.ManagerClearAction.Relogin);
					}
					break;
				case GiantSDKConst.ZTGAME_PAY:
					{
						// The result's token field is passed on as the order ID.
						OnRetPay(obj.errCode, obj.token);
					}
					break;
				default:
					break;
			}
		}

		private void GetChannelID()
		{
			ServiceFactory.Instance.Run("com.norravel.ggservice.giantplatform", (service) =>
			{
				IGiantPlatform serv = service as IGiantPlatform;
				if (serv == null)
				{
					Debug.Log("SwitchAccount: platform service not exist");
					return null;
				}
				// ChannelID stays 0 when the service is missing.
				this.ChannelID = serv.GetChannelID();
				return null;
			});
		}

		public void SetZoneID(string zoneID)
		{
			ServiceFactory.Instance.Run("com.norravel.ggservice.giantplatform", (service) =>
			{
				IGiantPlatform serv = service as IGiantPlatform;
				if (serv == null)
				{
					Debug.Log("SwitchAccount: platform service not exist");
					return null;
				}
				serv.SetZoneID(zoneID);
				return null;
			});
		}

		public void SwitchAccount()
		{
			ServiceFactory.Instance.Run("com.norravel.ggservice.giantplatform", (service) =>
			{
				IGiantPlatform serv = service as IGiantPlatform;
				if (serv == null)
				{
					Debug.Log("SwitchAccount: platform service not exist");
					return null;
				}
				serv.LogoutGame();
				return null;
			});
		}

		public void ReqPay(string productID, string productName, int amount, string moneyName, string extra)
		{
			ServiceFactory.Instance.Run("com.norravel.ggservice.giantplatform", (service) =>
			{
				IGiantPlatform serv = service as IGiantPlatform;
				if (serv == null)
				{
					Debug.Log("Pay: platform service not exist");
					return null;
				}
				serv.Pay(productID, productName, amount, moneyName, extra);
				return null;
			});
		}

		private static void OnRetPay(string errCode, string orderID)
		{
			// Pay results are handled by the Lua function AccountManager.OnRetPay.
			LuaManager.getInstance().CallFunction("AccountManager.OnRetPay", errCode, orderID);
		}
	}
}
