// Stand-in part: the game's two TCP servers together, the FL login server pointing at the gateway. Tests
// start it in-process; Program starts it from the command line.
using System;

namespace GameServer
{
    public sealed class TcpServers : IDisposable
    {
        public readonly GatewayServer Gateway = new GatewayServer();
        public readonly FlLoginServer FL = new FlLoginServer(0);

        /// <summary>Starts both on 127.0.0.1 (port 0: a free port; read FL.Port and Gateway.Port).</summary>
        public TcpServers Start(int flPort = 0, int gatewayPort = 0)
        {
            Gateway.Start(gatewayPort);
            FL.GatewayPort = Gateway.Port;
            FL.Start(flPort);
            return this;
        }

        public void Stop()
        {
            FL.Stop();
            Gateway.Stop();
        }

        public void Dispose() { Stop(); }
    }
}
