/*
 * Default GeTui wrapper whose methods all do nothing. GeTuiManager uses it on platforms other than
 * iOS and Android, and the subclasses override only what their platform supports.
 */
namespace GeTui
{
	internal class BaseGeTui
	{
		/// <summary>
		/// GeTuiManager stores the client ID here when it handles a RecvClientID event.
		/// </summary>
		public string ClientID{
			get;
			set;
		}

		public BaseGeTui()
		{
		}

		public virtual void Connect (string gameObjectName, string methodName){
		}

		public virtual void StartGeTuiSDK (string appID, string appKey, string appSecret){
		}

		public virtual void Resume(){
		}

		public virtual void SetBadge(int number){
		}

		public virtual void ResetBadge(){
		}

		public virtual void RegisterDeviceToken(string deviceToken){
		}

		public virtual void RegisterUserNotification(){
		}

		public virtual void ClearAllNotification(){
		}
	}
}
