// Stand-in part: the game's FL login server. It answers the client's login (104,21) with 1128 naming the
// gateway on 127.0.0.1, or with 872 and an error code for an account marked as refused. The version check
// (104,120) is only recorded.
using System;
using System.Collections.Generic;
using System.Net.Sockets;

namespace GameServer
{
    public sealed class FlLoginServer : TcpServer
    {
        /// <summary>(104,120): u32 0, u32 client version.</summary>
        public const ushort VersionCheck = 30824;
        /// <summary>(104,21): char[48] openID, char[33], u16 game id, u16 server id, ...</summary>
        public const ushort Login = 5480;
        /// <summary>(104,4) stServerReturnLoginSuccessCmd.</summary>
        public const ushort LoginSuccess = 1128;
        /// <summary>(104,3) stServerReturnLoginFailedCmd.</summary>
        public const ushort LoginFailed = 872;

        /// <summary>The gateway port the success reply names.</summary>
        public int GatewayPort;

        /// <summary>Accounts (openIDs) that get 872 instead of 1128.</summary>
        public readonly HashSet<string> RefusedAccounts = new HashSet<string>();

        /// <summary>The error code byte sent with 872.</summary>
        public byte RefuseCode = 1;

        public FlLoginServer(int gatewayPort)
        {
            GatewayPort = gatewayPort;
        }

        public static string OpenID(TcpMessage login) { return login.ReadString(0, 48); }

        public static ushort GameID(TcpMessage login) { return login.ReadUInt16(81); }

        public static ushort ServerID(TcpMessage login) { return login.ReadUInt16(83); }

        protected override void OnMessage(TcpClient client, TcpMessage message)
        {
            if (message.Id != Login) return;
            string openID = OpenID(message);
            bool refused;
            lock (RefusedAccounts) refused = RefusedAccounts.Contains(openID);
            if (refused)
            {
                Console.WriteLine("FL login: {0} refused ({1})", openID, RefuseCode);
                Send(client, LoginFailed, new TcpWriter().Byte(RefuseCode).ToArray());
                return;
            }
            ushort serverID = ServerID(message);
            Console.WriteLine("FL login: {0} -> gateway 127.0.0.1:{1}, server {2}", openID, GatewayPort, serverID);
            Send(client, LoginSuccess, new TcpWriter()
                .UInt64(0)                  // reauth flag
                .UInt32(0)                  // need login gs
                .String("127.0.0.1", 16)
                .UInt16((ushort)GatewayPort)
                .UInt16(serverID)           // zone id
                .UInt16(serverID)
                .ToArray());
        }
    }
}
