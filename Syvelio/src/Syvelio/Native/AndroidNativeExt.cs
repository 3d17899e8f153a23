using UnityEngine;

namespace Syvelio.Native
{
	/// <summary>
	/// Android native extension: static methods on a Java class; the device UUID comes back through
	/// UnitySendMessage to the connected object. Copying goes to the same Java clipboard bridge the
	/// clipboard service uses.
	/// </summary>
	internal class AndroidNativeExt : BaseNativeExt
	{
		public const string ANDROIDCLASS = "com.norravel.hm.NativeExtPlatform";
		public const string CLIPBOARDCLASS = "com.norravel.utils.ClipboardBridge";
		public const string CONNECT = "connect";
		public const string GETDEVICEUUID = "getDeviceUUID";
		public const string SAVETOPHOTOSALBUM = "saveToPhotosAlbum";
		public const string COPY = "copy";

		private AndroidJavaClass androidClass;

		public AndroidNativeExt()
		{
			androidClass = new AndroidJavaClass(ANDROIDCLASS);
		}

		public override void Connect (string gameObjectName, string methodName){
			androidClass.CallStatic(CONNECT, gameObjectName, methodName);
		}

		protected override void RequestDeviceUUID (){
			androidClass.CallStatic(GETDEVICEUUID);
		}

		public override void SaveToPhotosAlbum (string filePath){
			androidClass.CallStatic(SAVETOPHOTOSALBUM, filePath);
		}

		public override void CopyTextToClipboard (string content){
			using (AndroidJavaClass clazz = new AndroidJavaClass(CLIPBOARDCLASS))
			{
				clazz.CallStatic(COPY, content);
			}
		}
	}
}
