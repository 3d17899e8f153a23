/*
 * Android version of the GeTui wrapper, which sends its calls as static JNI calls on one fixed
 * Java class, using the method names held in the constants below.
 */
using UnityEngine;

namespace GeTui
{
	internal class AndroidGeTui : BaseGeTui
	{
		public const string ANDROIDCLASS = "com.norravel.hm.GeTuiPlatform";
		public const string CONNECT = "connect";
		public const string STARTGETUISDK = "startGeTuiSDK";

		private AndroidJavaClass androidClass;

		public AndroidGeTui()
		{
			// The Java class is bound once here, and every override below calls its static
			// methods.
			androidClass = new AndroidJavaClass(ANDROIDCLASS);
		}

		public override void Connect (string gameObjectName, string methodName){
			androidClass.CallStatic(CONNECT, gameObjectName, methodName);
		}

		public override void StartGeTuiSDK (string appID, string appKey, string appSecret){
			androidClass.CallStatic(STARTGETUISDK);
		}
	}
}
