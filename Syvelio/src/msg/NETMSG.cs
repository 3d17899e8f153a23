/*
 * Gives each message a ushort number by casting the matching Net.CommandID member, so the numbers
 * follow CommandID. Because these are const, code in other assemblies keeps the value it was
 * compiled with and has to be rebuilt when CommandID changes.
 */
using Net;

namespace msg
{
    /// <summary>
    /// 网关消息号, 与 Net.CommandID 里同一个消息的编号相同
    /// </summary>
    public static class NETMSG
    {
        public const ushort C2S_REQ_LINK_CHECK_VERSION = (ushort)CommandID.stUserVerifyVerCmd_CS;
        public const ushort C2S_REQ_LINK_LOGIN = (ushort)CommandID.stIphoneLoginUserCmd_CS;
        public const ushort C2S_REQ_CREATEUSER = (ushort)CommandID.stCreateNewRoleUserCmd_CS;
        public const ushort C2S_REQ_BASICINFO = (ushort)CommandID.MSG_BasicInfoCollect_C2Sc;
        public const ushort S2C_RET_USERINFO = (ushort)CommandID.stReturnUserInfoUserCmd_SC;
        public const ushort S2C_NOTIFY_KICKOUT = (ushort)CommandID.MSG_Ret_NotifyUserKickout_SC;
        public const ushort S2C_RET_SERVERLOGINFAILED = (ushort)CommandID.MSG_Ret_ServerLoginFailed_SC;
        public const ushort S2C_RET_SERVERLOGINSUCCESS = (ushort)CommandID.stServerReturnLoginSuccessCmd;
        public const ushort S2C_RET_CREATEUSERSUCCESS = (ushort)CommandID.MSG_AccountCreated_SC;
    }
}
