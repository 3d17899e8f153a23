using UnityEngine;

namespace TORVITRO.Service
{
    /// <summary>
    /// Calls into the platform's native account SDK. Instance picks the bridge for the running
    /// platform; this base class is the one for platforms without the native SDK, where every call does
    /// nothing and no result is ever sent.
    /// </summary>
    internal class PluginBridge
    {
        private static PluginBridge sInstance = null;

        public static PluginBridge Instance
        {
            get
            {
                if (null == sInstance)
                {
                    switch (Application.platform)
                    {
                        case RuntimePlatform.IPhonePlayer:
                            sInstance = new IOSPluginBridge();
                            break;
                        case RuntimePlatform.Android:
                            sInstance = new AndroidPluginBridge();
                            break;
                        default:
                            sInstance = new PluginBridge();
                            break;
                    }
                }
                return sInstance;
            }
        }

        public virtual void Connect(string pGameObjectName, string pMethodName) { }

        public virtual void InitGame(string gameID, string gameName, bool isLandScape) { }

        public virtual void EnableDebugMode() { }

        public virtual void LoginGame(bool isAutoLogin) { }

        public virtual void LoginGame(string zoneID, string zoneName, bool isAutoLogin) { }

        public virtual void LogoutGame() { }

        public virtual void SwitchAccount() { }

        public virtual void SetZoneID(string zoneID) { }

        public virtual bool IsLogined()
        {
            return false;
        }

        public virtual bool IsTrailAccount()
        {
            return false;
        }

        public virtual void LoginWithUI() { }

        public virtual void Pay(string productID, string productName, int amount, string moneyName, string extra) { }

        public virtual int GetChannelID()
        {
            return 0;
        }
    }
}
