// Stand-in part (the game's TCP servers): a loopback TCP listener speaking the game's framing. It records
// every message a client sends, answers through OnMessage, and can push messages to or drop its clients.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
    public abstract class TcpServer : IDisposable
    {
        TcpListener m_Listener;
        CancellationTokenSource m_Stop;
        readonly List<TcpClient> m_Clients = new List<TcpClient>();
        readonly List<TcpMessage> m_Received = new List<TcpMessage>();

        public int Port { get { return ((IPEndPoint)m_Listener.LocalEndpoint).Port; } }

        /// <summary>Listens on 127.0.0.1; port 0 takes a free one (see Port).</summary>
        public void Start(int port)
        {
            m_Stop = new CancellationTokenSource();
            m_Listener = new TcpListener(IPAddress.Loopback, port);
            m_Listener.Start();
            _ = AcceptLoop(m_Stop.Token);
        }

        public void Stop()
        {
            if (m_Listener == null) return;
            m_Stop.Cancel();
            m_Listener.Stop();
            CloseClients();
            m_Listener = null;
        }

        public void Dispose() { Stop(); }

        /// <summary>Messages received so far, in order.</summary>
        public List<TcpMessage> Received
        {
            get { lock (m_Received) return m_Received.ToList(); }
        }

        /// <summary>The first message with this id, waiting for it up to timeoutMs; null if none came.</summary>
        public TcpMessage WaitFor(ushort id, int timeoutMs = 5000)
        {
            var until = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            lock (m_Received)
            {
                while (true)
                {
                    var m = m_Received.FirstOrDefault(x => x.Id == id);
                    if (m != null) return m;
                    var left = until - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero) return null;
                    Monitor.Wait(m_Received, left);
                }
            }
        }

        public int ClientCount
        {
            get { lock (m_Clients) return m_Clients.Count; }
        }

        /// <summary>Sends a message to every connected client.</summary>
        public void SendToClients(ushort id, byte[] payload)
        {
            foreach (var client in Clients()) Send(client, id, payload);
        }

        /// <summary>Closes every client connection (the server side of a kick-out or a lost link).</summary>
        public void CloseClients()
        {
            foreach (var client in Clients())
            {
                lock (m_Clients) m_Clients.Remove(client);
                client.Close();
            }
        }

        protected abstract void OnMessage(TcpClient client, TcpMessage message);

        protected void Send(TcpClient client, ushort id, byte[] payload)
        {
            var frame = new TcpMessage(id, payload).ToFrame();
            try
            {
                lock (client) client.GetStream().Write(frame, 0, frame.Length);
            }
            catch (Exception e) when (e is System.IO.IOException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                Console.WriteLine("{0}: send {1} failed: {2}", GetType().Name, id, e.Message);
            }
        }

        TcpClient[] Clients()
        {
            lock (m_Clients) return m_Clients.ToArray();
        }

        async Task AcceptLoop(CancellationToken token)
        {
            var listener = m_Listener;
            while (!token.IsCancellationRequested)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync(token);
                }
                catch (Exception)
                {
                    return;
                }
                lock (m_Clients) m_Clients.Add(client);
                _ = ReadLoop(client, token);
            }
        }

        async Task ReadLoop(TcpClient client, CancellationToken token)
        {
            try
            {
                var stream = client.GetStream();
                while (true)
                {
                    var message = await TcpMessage.ReadAsync(stream, token);
                    if (message == null) break;
                    lock (m_Received)
                    {
                        m_Received.Add(message);
                        Monitor.PulseAll(m_Received);
                    }
                    OnMessage(client, message);
                }
            }
            catch (Exception e) when (e is System.IO.IOException || e is ObjectDisposedException || e is OperationCanceledException || e is InvalidOperationException)
            {
            }
            lock (m_Clients) m_Clients.Remove(client);
            client.Close();
        }
    }
}
