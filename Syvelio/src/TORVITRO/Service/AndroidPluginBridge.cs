/*
 * Android platform bridge that turns each platform call into a static JNI call on one Java class,
 * which is looked up once in the constructor. Method names come from the string constants, and
 * arguments are passed in the order given, so each Java method must have the matching name and
 * parameter list. Connect passes the Java side a GameObject name and a method name. IsLogined and
 * GetChannelID return their values directly from Java.
 */
using UnityEngine;

namespace TORVITRO.Service
{
    internal class AndroidPluginBridge : PluginBridge
    {
        /// <summary>
        /// Each constant must equal a static method name on the Java class. A mismatch only shows
        /// up when that call is actually made.
        /// </summary>
        public const string ANDROIDCLASS            = "com.norravel.AndroidNativeGiantPlatform";
        public const string NORRAVEL_CONNECT          = "connect";
        public const string NORRAVEL_INIT_GAME        = "initGame";
        public const string LOGIN_GAME              = "loginGame";
        public const string LOGOUT_GAME             = "logoutGame";
        public const string SWITCH_ACCOUNT          = "switchAccount";
        public const string NORRAVEL_ENABLE_DEBUG_MODE    = "enableDebugMode";
        public const string SET_ZONE_ID             = "setZoneID";
        public const string PAY                     = "pay";
        public const string IS_LOGINED              = "isLogined";
        public const string GET_CHANNEL_ID          = "getChannelID";

        private AndroidJavaClass mAndroidClass;

        public AndroidPluginBridge()
        {
            mAndroidClass = new AndroidJavaClass(ANDROIDCLASS);
        }

        public override void Connect(string pGameObjectName, string pMethodName)
        {
            mAndroidClass.CallStatic(NORRAVEL_CONNECT, pGameObjectName, pMethodName);
        }

        public override void InitGame(string gameID, string gameName, bool isLandScape)
        {
            mAndroidClass.CallStatic(NORRAVEL_INIT_GAME, gameID, gameName, isLandScape);
        }

        public override void EnableDebugMode()
        {
            mAndroidClass.CallStatic(NORRAVEL_ENABLE_DEBUG_MODE);
        }

        public override void LoginGame(string zoneID, string zoneName, bool isAutoLogin)
        {
            mAndroidClass.CallStatic(LOGIN_GAME, zoneID, zoneName, isAutoLogin);
        }

        public override void LogoutGame()
        {
            mAndroidClass.CallStatic(LOGOUT_GAME);
        }

        public override void SwitchAccount()
        {
            mAndroidClass.CallStatic(SWITCH_ACCOUNT);
        }

        public override void SetZoneID(string zoneID)
        {
            mAndroidClass.CallStatic(SET_ZONE_ID, zoneID);
        }

        public override bool IsLogined()
        {
            // CallStatic<bool> reads the boolean that the Java method returns.
            return mAndroidClass.CallStatic<bool>(IS_LOGINED);
        }

        public override bool IsTrailAccount()
        {
            // Returns true without making any Java call.
            return true;
        }

        public override void LoginWithUI()
        {
            
        }

        public override void Pay(string productID, string productName, int amount, string moneyName, string extra)
        {
            // amount is passed as a Java int between string arguments, so the Java method must
            // take (String, String, int, String, String) in that order.
            mAndroidClass.CallStatic(PAY, productID, productName, amount, moneyName, extra);
        }

        public override int GetChannelID()
        {
            // CallStatic<int> returns the Java method's int result as the channel ID.
            return mAndroidClass.CallStatic<int>(GET_CHANNEL_ID);
        }
    }
}
