// Stand-in part: the game's gateway. It answers the link login with login success and the user info, or
// with MSG_Ret_ServerLoginFailed_SC for an account marked as refused, and a create-user request with
// MSG_AccountCreated_SC; every other message is only recorded.
using System;
using System.Collections.Generic;
using System.Net.Sockets;

namespace GameServer
{
    public sealed class GatewayServer : TcpServer
    {
        /// <summary>stUserVerifyVerCmd_CS: u32 0, u32 client version.</summary>
        public const ushort CheckVersion = 2019;
        /// <summary>stIphoneLoginUserCmd_CS: u32 0, u16 0, u32 login type, char[48] openID, char[32] password, ...</summary>
        public const ushort LinkLogin = 2020;
        /// <summary>stCreateNewRoleUserCmd_CS.</summary>
        public const ushort CreateUser = 2021;
        /// <summary>MSG_AccountCreated_SC: the create-user success (empty).</summary>
        public const ushort CreateUserSuccess = 2222;
        /// <summary>stReturnUserInfoUserCmd_SC: u64 user id, char[32] nickname.</summary>
        public const ushort UserInfo = 2022;
        /// <summary>MSG_Ret_NotifyUserKickout_SC.</summary>
        public const ushort Kickout = 2219;
        /// <summary>MSG_Ret_ServerLoginFailed_SC: protobuf {returncode}.</summary>
        public const ushort LoginFailed = 2220;
        /// <summary>MSG_BasicInfoCollect_C2Sc (protobuf).</summary>
        public const ushort BasicInfo = 2223;
        /// <summary>stServerReturnLoginSuccessCmd: the gateway's login success.</summary>
        public const ushort LoginSuccess = 1128;

        /// <summary>Accounts (openIDs) whose link login fails.</summary>
        public readonly HashSet<string> RefusedAccounts = new HashSet<string>();

        /// <summary>The returncode sent when the login fails.</summary>
        public uint RefuseCode = 1;

        readonly List<string> m_Users = new List<string>();

        public static string OpenID(TcpMessage linkLogin) { return linkLogin.ReadString(10, 48); }

        protected override void OnMessage(TcpClient client, TcpMessage message)
        {
            if (message.Id == CreateUser) Send(client, CreateUserSuccess, Array.Empty<byte>());
            if (message.Id != LinkLogin) return;
            string openID = OpenID(message);
            bool refused;
            lock (RefusedAccounts) refused = RefusedAccounts.Contains(openID);
            if (refused)
            {
                Console.WriteLine("Gateway login: {0} refused ({1})", openID, RefuseCode);
                Send(client, LoginFailed, new TcpWriter().ProtoVarint(1, RefuseCode).ToArray());
                return;
            }
            ulong userID;
            lock (m_Users)
            {
                if (!m_Users.Contains(openID)) m_Users.Add(openID);
                userID = (ulong)(m_Users.IndexOf(openID) + 1);
            }
            Console.WriteLine("Gateway login: {0} as user {1}", openID, userID);
            Send(client, LoginSuccess, Array.Empty<byte>());
            Send(client, UserInfo, new TcpWriter().UInt64(userID).String(openID, 32).ToArray());
        }
    }
}
