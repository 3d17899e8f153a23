// Stand-in for the game's servers, run on 127.0.0.1 only: the TCP FL login server and gateway, and the HTTP
// server list, notice and resource files. Settings come from the command line (--name value) or the
// environment; the game finds these ports through the server list, never through an address in its code.
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var tcp = new TcpServers();
            tcp.Start(Setting(args, "--fl-port", "SYVELIO_FL_PORT", 9000), Setting(args, "--gateway-port", "SYVELIO_GATEWAY_PORT", 9001));
            foreach (var account in Setting(args, "--refuse", "SYVELIO_REFUSED_ACCOUNTS", "").Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                tcp.FL.RefusedAccounts.Add(account);
                tcp.Gateway.RefusedAccounts.Add(account);
            }
            Console.WriteLine("FL login server on 127.0.0.1:{0}, gateway on 127.0.0.1:{1}", tcp.FL.Port, tcp.Gateway.Port);
            var http = new HttpServer(Setting(args, "--http-port", "SYVELIO_HTTP_PORT", 8080), Setting(args, "--res-root", "SYVELIO_RES_ROOT", System.IO.Path.Combine(AppContext.BaseDirectory, "res")), tcp.Gateway.Port, tcp.FL.Port);
            http.Version = Setting(args, "--server-version", "SYVELIO_SERVER_VERSION", http.Version);
            http.Start();

            WaitForExit();
            http.Dispose();
            tcp.Stop();
            return 0;
        }

        /// <summary>Blocks until Ctrl+C or SIGTERM.</summary>
        static void WaitForExit()
        {
            var exit = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; exit.Set(); };
            using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; exit.Set(); }))
            {
                exit.Wait();
            }
        }

        /// <summary>The value after `option` on the command line, else the environment variable, else the default.</summary>
        public static string Setting(string[] args, string option, string env, string fallback)
        {
            int i = Array.IndexOf(args, option);
            if (i >= 0 && i + 1 < args.Length) return args[i + 1];
            string value = Environment.GetEnvironmentVariable(env);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        public static int Setting(string[] args, string option, string env, int fallback)
        {
            return int.Parse(Setting(args, option, env, fallback.ToString()));
        }
    }
}
