namespace Syvelio.Const
{
    /// <summary>
    /// 网关登录方式 (登录包里的 u32 字段)
    /// </summary>
    public enum GateWayLoginType
    {
        /// <summary>
        /// 用平台帐号 (openID) 登录
        /// </summary>
        WU_LOGIN_MYREAAL_ID,
    }
}
