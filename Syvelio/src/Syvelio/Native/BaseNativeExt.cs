using System;
using UnityEngine;

namespace Syvelio.Native
{
	/// <summary>
	/// Default used on platforms without a native plugin: the device UUID is the engine's device
	/// identifier, answered at once; the album and the clipboard are not reached.
	/// </summary>
	public class BaseNativeExt
	{
		private Action<string> onRecvDeviceUUID;

		/// <summary>
		/// Empty until the first answer to GetDeviceUUIDAsync arrives.
		/// </summary>
		public string DeviceUUID{
			get;
			private set;
		}

		public BaseNativeExt()
		{
			DeviceUUID = string.Empty;
		}

		public virtual void Connect (string gameObjectName, string methodName){
		}

		/// <summary>
		/// The callback runs once, when the UUID arrives; DeviceUUID is set before it runs.
		/// </summary>
		public void GetDeviceUUIDAsync (Action<string> callback){
			onRecvDeviceUUID += callback;
			RequestDeviceUUID ();
		}

		protected virtual void RequestDeviceUUID (){
			OnRecvDeviceUUID (SystemInfo.deviceUniqueIdentifier);
		}

		public void OnRecvDeviceUUID (string uuid){
			DeviceUUID = uuid;
			Action<string> callback = onRecvDeviceUUID;
			onRecvDeviceUUID = null;
			if (callback != null) {
				callback (uuid);
			}
		}

		public virtual void SaveToPhotosAlbum (string filePath){
		}

		public virtual void CopyTextToClipboard (string content){
		}
	}
}
