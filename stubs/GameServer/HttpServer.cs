// Stand-in for the game's HTTP servers (server-entry list, board notice, resource/hot-patch files), on
// 127.0.0.1. It answers any Host and proxy-style absolute URIs, so a client whose http_proxy points here
// reaches it for the entry URL the game names. Records every request target it is asked for.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
    public sealed class HttpServer : IDisposable
    {
        readonly TcpListener m_Listener;
        readonly CancellationTokenSource m_Stop = new CancellationTokenSource();
        readonly List<string> m_Requests = new List<string>();

        /// <summary>The game server list's gateway and FL login ports (the TCP stand-ins).</summary>
        public int GatePort;
        public int FLPort;
        /// <summary>The version the list reports ("a.b.c"); the client patches when it is higher than its own.</summary>
        public string Version = "1.0.0";
        /// <summary>Server state in the list: 1 is normal.</summary>
        public int State = 1;
        /// <summary>Non-empty: the list answers {"errmsg": ...} instead.</summary>
        public string ErrorMessage = "";
        /// <summary>Folder served under /res/: &lt;version number&gt;/&lt;platform&gt;/{version.txt, files.txt, files}.</summary>
        public string ResRoot;
        public string NoticeVersion = "1.0.0";
        public string NoticeTitle = "Notice";
        public string NoticeContent = "Welcome";
        /// <summary>Sent under the key "data", the key ServerEntryManager.GetBoardNotice reads the date from.</summary>
        public string NoticeDate = "2026-12-14";

        public HttpServer(int port, string resRoot, int gatePort, int flPort)
        {
            m_Listener = new TcpListener(IPAddress.Loopback, port);
            // A restarted server takes its port back at once.
            m_Listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            ResRoot = resRoot;
            GatePort = gatePort;
            FLPort = flPort;
        }

        public int Port { get { return ((IPEndPoint)m_Listener.LocalEndpoint).Port; } }

        public string BaseUrl { get { return "http://127.0.0.1:" + Port; } }

        /// <summary>The request targets seen so far (path and query), in order.</summary>
        public string[] Requests { get { lock (m_Requests) return m_Requests.ToArray(); } }

        public void Start()
        {
            m_Listener.Start();
            Task.Run(AcceptLoop);
            Console.WriteLine("HTTP server on " + BaseUrl);
        }

        public void Dispose()
        {
            m_Stop.Cancel();
            m_Listener.Stop();
        }

        async Task AcceptLoop()
        {
            while (!m_Stop.IsCancellationRequested)
            {
                TcpClient client;
                try { client = await m_Listener.AcceptTcpClientAsync(m_Stop.Token); }
                catch (Exception) { return; }
                _ = Task.Run(() => Serve(client));
            }
        }

        void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    string head = ReadHead(stream);
                    string[] requestLine = head.Split('\n')[0].Trim().Split(' ');
                    if (requestLine.Length < 2) return;
                    string target = requestLine[1];
                    if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
                        target = new Uri(target).PathAndQuery;
                    lock (m_Requests) m_Requests.Add(target);
                    int status;
                    byte[] body = Answer(target, out status);
                    string reply = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\nContent-Type: " +
                        (target.Contains("/res/") ? "application/octet-stream" : "application/json; charset=utf-8") +
                        "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
                    byte[] headBytes = Encoding.ASCII.GetBytes(reply);
                    stream.Write(headBytes, 0, headBytes.Length);
                    stream.Write(body, 0, body.Length);
                }
                catch (IOException) { }
            }
        }

        static string ReadHead(Stream stream)
        {
            var bytes = new List<byte>();
            int b;
            while ((b = stream.ReadByte()) >= 0)
            {
                bytes.Add((byte)b);
                int n = bytes.Count;
                if (n >= 4 && bytes[n - 4] == '\r' && bytes[n - 3] == '\n' && bytes[n - 2] == '\r' && bytes[n - 1] == '\n') break;
            }
            return Encoding.ASCII.GetString(bytes.ToArray());
        }

        byte[] Answer(string target, out int status)
        {
            status = 200;
            int q = target.IndexOf('?');
            string path = Uri.UnescapeDataString(q < 0 ? target : target.Substring(0, q));
            string query = q < 0 ? "" : target.Substring(q + 1);
            if (path.EndsWith("/get_server_list"))
                return Encoding.UTF8.GetBytes(ServerList(query));
            if (path == "/notice.json")
                return Encoding.UTF8.GetBytes("{\"version\":\"" + NoticeVersion + "\",\"title\":\"" + NoticeTitle +
                    "\",\"content\":\"" + NoticeContent + "\",\"data\":\"" + NoticeDate + "\"}");
            if (path.StartsWith("/res/") && ResRoot != null)
            {
                string root = Path.GetFullPath(ResRoot).TrimEnd('/') + "/";
                string file = Path.GetFullPath(Path.Combine(root, path.Substring("/res/".Length)));
                if (file.StartsWith(root, StringComparison.Ordinal) && File.Exists(file))
                    return File.ReadAllBytes(file);
            }
            status = 404;
            return new byte[0];
        }

        // The reply to get_server_list: reqtype 1 gives the whole entry (resp_type 1), reqtype 2 the status of
        // the server asked for (resp_type 2).
        string ServerList(string query)
        {
            if (!string.IsNullOrEmpty(ErrorMessage))
                return "{\"errmsg\":\"" + ErrorMessage + "\"}";
            string reqType = "1";
            string serverId = "1";
            foreach (string pair in query.Split('&'))
            {
                string[] kv = pair.Split('=');
                if (kv.Length != 2) continue;
                if (kv[0] == "reqtype") reqType = Uri.UnescapeDataString(kv[1]);
                if (kv[0] == "serverid") serverId = Uri.UnescapeDataString(kv[1]);
            }
            if (reqType == "2")
                return "{\"resp_type\":2,\"server_id\":\"" + serverId + "\",\"state\":" + State + ",\"version\":\"" + Version + "\"}";
            return "{\"resp_type\":1,\"server_id\":\"1\",\"state\":" + State + ",\"version\":\"" + Version + "\"," +
                "\"broad_notice_url\":\"" + BaseUrl + "/notice.json\"," +
                "\"gate_list\":[{\"name\":\"S1\",\"serverid\":1,\"ip\":\"127.0.0.1\",\"port\":" + GatePort + "}]," +
                "\"res_list\":[{\"root_url\":\"" + BaseUrl + "/res\"}]," +
                "\"flserver\":{\"name\":\"FL\",\"serverid\":0,\"ip\":\"127.0.0.1\",\"port\":" + FLPort + "}}";
        }
    }
}
