// Stand-in for the platform account SDK's Java side behind TORVITRO.Service.AndroidPluginBridge
// (com.norravel.AndroidNativeGiantPlatform): connect keeps the GameObject and method to answer; initGame, loginGame,
// logoutGame, switchAccount and pay answer as the native side does, by UnitySendMessage with
// "what|errCode|account|openID|token" (what: 1 login, 2 init, 3 logout, 4 pay, as TORVITRO.Service.GiantSDKConst;
// errCode "0" is success). The signed-in user is a setting: SYVELIO_PLATFORM_ACCOUNT, SYVELIO_PLATFORM_OPENID,
// SYVELIO_PLATFORM_TOKEN (plain local defaults); the channel id is SYVELIO_PLATFORM_CHANNEL (default 0). Pay answers
// unpaid (errCode "1", no order id).
using System;
using UnityEngine;

[JavaClass("com.norravel.AndroidNativeGiantPlatform")]
public static class AndroidNativeGiantPlatform
{
    public const int ZTGAME_LOGIN = 1;
    public const int ZTGAME_INIT = 2;
    public const int ZTGAME_LOGOUT = 3;
    public const int ZTGAME_PAY = 4;

    static string s_gameObjectName;
    static string s_methodName;
    static bool s_logined;

    public static string Account { get { return Setting("SYVELIO_PLATFORM_ACCOUNT", "local-account"); } }
    public static string OpenID { get { return Setting("SYVELIO_PLATFORM_OPENID", "local-openid"); } }
    public static string Token { get { return Setting("SYVELIO_PLATFORM_TOKEN", "local-token"); } }

    public static void connect(string gameObjectName, string methodName)
    {
        s_gameObjectName = gameObjectName;
        s_methodName = methodName;
    }

    public static void initGame(string gameID, string gameName, bool isLandScape)
    {
        Send(ZTGAME_INIT, "0", "", "", "");
    }

    public static void enableDebugMode()
    {
    }

    public static void loginGame(string zoneID, string zoneName, bool isAutoLogin)
    {
        s_logined = true;
        Send(ZTGAME_LOGIN, "0", Account, OpenID, Token);
    }

    public static void logoutGame()
    {
        s_logined = false;
        Send(ZTGAME_LOGOUT, "0", "", "", "");
    }

    // Switching account signs the current one out; the game then asks for a login again.
    public static void switchAccount()
    {
        logoutGame();
    }

    public static void setZoneID(string zoneID)
    {
    }

    public static bool isLogined()
    {
        return s_logined;
    }

    public static void pay(string productID, string productName, int amount, string moneyName, string extra)
    {
        Send(ZTGAME_PAY, "1", "", "", "");
    }

    public static int getChannelID()
    {
        return int.Parse(Setting("SYVELIO_PLATFORM_CHANNEL", "0"));
    }

    static void Send(int what, string errCode, string account, string openID, string token)
    {
        if (s_gameObjectName == null)
            return;
        AndroidJavaStandIn.UnitySendMessage(s_gameObjectName, s_methodName,
            what + "|" + errCode + "|" + account + "|" + openID + "|" + token);
    }

    static string Setting(string name, string fallback)
    {
        string value = Environment.GetEnvironmentVariable(name);
        return string.IsNullOrEmpty(value) ? fallback : value;
    }
}
