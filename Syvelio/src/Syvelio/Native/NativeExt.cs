using Syvelio.Common;
using UnityEngine;

namespace Syvelio.Native
{
	/// <summary>
	/// Owns the platform native extension (device UUID, photo album, clipboard) and receives its
	/// answers, which the native side sends to this object through UnitySendMessage.
	/// </summary>
	public class NativeExt : TSingletonMono<NativeExt>
	{
		public BaseNativeExt NativeInstance{
			get;
			private set;
		}

		protected override void OnCreateInstance (){
			NativeInstance = CreateNativeInstance ();
			NativeInstance.Connect (CachedGameObject.name, "OnNotifyDeviceUUID");
		}

		/// <summary>
		/// Any platform other than Android, including the editor, gets the plain BaseNativeExt.
		/// </summary>
		private BaseNativeExt CreateNativeInstance(){
			switch (Application.platform) {
			case RuntimePlatform.Android:
				return new AndroidNativeExt ();
			default:
				return new BaseNativeExt ();
			}
		}

		private void OnNotifyDeviceUUID(string uuid){
			NativeInstance.OnRecvDeviceUUID (uuid);
		}
	}
}
