using System.Collections.Generic;

namespace Syvelio.Const
{
    /// <summary>
    /// 服务器错误码 -> 提示文字。
    /// 登录服务器 (FL) 和网关的错误码由服务器定义, 客户端代码里没有给出任何一个码,
    /// 所以表是空的: 查不到的码按调用处的默认处理 ("Unknown Error" / "未处理错误" 并重新登录)。
    /// </summary>
    public static class ErrorCode
    {
        /// <summary>
        /// 登录服务器返回 872 (stServerReturnLoginFailedCmd) 时的错误码
        /// </summary>
        public static readonly Dictionary<int, string> FLErrorCode = new Dictionary<int, string>();

        /// <summary>
        /// 网关返回 MSG_Ret_ServerLoginFailed_SC 时的错误码
        /// </summary>
        public static readonly Dictionary<int, string> GatewayErrorCode = new Dictionary<int, string>();
    }
}
