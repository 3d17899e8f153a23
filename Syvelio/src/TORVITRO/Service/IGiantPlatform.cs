using System;

namespace TORVITRO.Service
{
    /// <summary>
    /// The platform account SDK as a service: results of init, login, logout and pay arrive
    /// asynchronously at the listener set by SetActionListener.
    /// </summary>
    public interface IGiantPlatform
    {
        void InitGame(string gameID, string gameName, bool isLandScape);
        void EnableDebugMode();
        void SetActionListener(Action<GiantResult> listener);
        void LoginGame(bool isAutoLogin);
        void LoginGame(string zoneID, string zoneName, bool isAutoLogin);
        void LogoutGame();
        void SwitchAccount();
        void SetZoneID(string zoneID);
        bool IsLogined();
        bool IsTrailAccount();
        void LoginWithUI();
        void Pay(string productID, string productName, int amount, string moneyName, string extra);
        int GetChannelID();
    }
}
