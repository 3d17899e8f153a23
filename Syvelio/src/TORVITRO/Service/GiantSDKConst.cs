namespace TORVITRO.Service
{
    /// <summary>
    /// The "what" field of a platform SDK result ("what|errCode|account|openID|token"), sent as its
    /// number by the native side.
    /// </summary>
    public enum GiantSDKConst
    {
        ZTGAME_LOGIN = 1,
        ZTGAME_INIT = 2,
        ZTGAME_LOGOUT = 3,
        ZTGAME_PAY = 4,
    }
}
