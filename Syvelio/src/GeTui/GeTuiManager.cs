/*
 * Singleton MonoBehaviour that picks a platform GeTui implementation when it is created, connects
 * that implementation back to this GameObject, and passes its public calls on to it. Native events
 * arrive at OnNotifyGeTuiEvent as a '|'-separated string. They are parsed into a GeTuiMessage,
 * used to update the stored client ID, and then raised through OnRecvGeTuiMessage. The public
 * methods all use geTuiInstance, so they throw NullReferenceException if OnCreateInstance has not
 * run first.
 */
using System;
using Syvelio.Common;
using UnityEngine;

namespace GeTui
{
	public class GeTuiManager : TSingletonMono<GeTuiManager>
	{
		public delegate void RecvGeTuiMessage(GeTuiMessage message);

		private BaseGeTui geTuiInstance;

		public GeTuiManager()
		{
		}

		public event RecvGeTuiMessage OnRecvGeTuiMessage;

		protected override void OnCreateInstance (){
			geTuiInstance = CreateGeTuiInstance ();
			if (null == geTuiInstance) {
				Debug.LogError ("GeTui Instance is null");
				return;
			}
			// Connect passes this GameObject's name and the handler's name, which is how native
			// messages can reach OnNotifyGeTuiEvent.
			geTuiInstance.Connect (CachedGameObject.name, "OnNotifyGeTuiEvent");
		}

		private BaseGeTui CreateGeTuiInstance(){
			BaseGeTui instance = null;
			switch (Application.platform) {
			case RuntimePlatform.IPhonePlayer:
				instance = new iOSGeTui ();
				break;
			case RuntimePlatform.Android:
				instance = new AndroidGeTui ();
				break;
			default:
				instance = new BaseGeTui ();
				break;
			}
			return instance;
		}

		public void StartGeTuiSDK (string appID, string appKey, string appSecret){
			geTuiInstance.StartGeTuiSDK (appID, appKey, appSecret);
		}

		public void Resume (){
			geTuiInstance.Resume ();
		}

		public void SetBadge (int number){
			geTuiInstance.SetBadge (number);
		}

		public void ResetBadge (){
			geTuiInstance.ResetBadge ();
		}

		public void RegisterDeviceToken (string deviceToken){
			geTuiInstance.RegisterDeviceToken (deviceToken);
		}

		public void RegisterUserNotification (){
			geTuiInstance.RegisterUserNotification ();
		}

		public void ClearAllNotification (){
			geTuiInstance.ClearAllNotification ();
		}

		private void OnNotifyGeTuiEvent(string messageStr){

			// Expects at least four fields. For example, "5|abc|x|y" gives eventNum 5 and the
			// params "abc", "x" and "y". Fewer fields throw IndexOutOfRangeException, and a first
			// field that is not an integer throws FormatException.
			string[] messageArr = messageStr.Split ('|');
			GeTuiMessage message = new GeTuiMessage ();
			message.eventNum = int.Parse (messageArr [0]);
			message.param1 = messageArr [1];
			message.param2 = messageArr [2];
			message.param3 = messageArr [3];
			// This runs before the event is raised, so subscribers already see the updated
			// ClientID.
			ProcessGeTuiEvent (message);
			if (OnRecvGeTuiMessage != null) {
				OnRecvGeTuiMessage (message);
			}
		}

		private void ProcessGeTuiEvent(GeTuiMessage message){
			GeTuiEvent eventNum = (GeTuiEvent)message.eventNum;
			switch (eventNum) {
			case GeTuiEvent.RecvClientID:
				geTuiInstance.ClientID = message.param1;
				break;
			default:
				break;
			}
		}
	}

	public class GeTuiMessage
	{
		public int eventNum;
		public string param1;
		public string param2;
		public string param3;
	}
}
