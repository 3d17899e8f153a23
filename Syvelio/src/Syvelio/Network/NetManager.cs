/*
 * Connect, Send and Close are called from game code. NetQueue carries events and messages between
 * the socket and Update, which drains them each frame in a fixed order. Handlers and event
 * subscribers last only until Close, so they must be registered again for each connection.
 */
using Net;
using Syvelio.Common;
using System.Collections.Generic;
using System.Net;
using UnityEngine;

namespace Syvelio.Network
{
    /// <summary>
    /// 网络管理: 一条 TCP 连接 (USocket)。网络线程的结果经 NetQueue 回到主线程,
    /// Update 里先派发连接事件, 再按消息号派发收到的消息 (没有 C# 处理的交给 Lua), 最后发送排队的消息。
    /// </summary>
    public class NetManager : TSingletonMono<NetManager>
    {
        public enum NetEvent
        {
            Connected,
            ConnectFailed,
            Reboot,
            Error,
        }

        public delegate void RecvNetEvent(NetEvent netEvent);

        /// <summary>
        /// 连接事件; Close 时清空, 每次连接前重新订阅
        /// </summary>
        public event RecvNetEvent OnRecvNetEvent;

        /// <summary>
        /// Lua 收消息的函数: Network.OnSocket(msgId, LuaByteBuffer)
        /// </summary>
        public const string LuaRecvFunction = "Network.OnSocket";

        private USocket socket = null;

        private Dictionary<ushort, OnMessageCallback> messageHandlers = new Dictionary<ushort, OnMessageCallback>();

        public void Connect(string ip, int port)
        {
            // Resolves the host name and connects to the first address returned.
            IPAddress address = Dns.GetHostAddresses(ip)[0];
            socket = new USocket();
            socket.Connect(new IPEndPoint(address, port));
        }

        /// <summary>
        /// 断开连接, 清掉连接事件的订阅、消息处理和待发送的消息
        /// </summary>
        public void Close()
        {
            if (socket != null)
            {
                socket.Dispose();
                socket = null;
            }
            // Only the outgoing queue is emptied. Events and received messages still queued are
            // delivered on the next Update with no subscribers and no C# handlers, so those
            // messages go to Lua.
            OnRecvNetEvent = null;
            messageHandlers.Clear();
            TSingleton<NetQueue>.Instance.ClearMessageQueue(false);
        }

        /// <summary>
        /// 注册消息处理, 同一消息号后注册的替换先注册的
        /// </summary>
        public void RegisterMessageHandler(ushort msgId, OnMessageCallback handler)
        {
            messageHandlers[msgId] = handler;
        }

        public void Send(UMessage message)
        {
            TSingleton<NetQueue>.Instance.EnqueueOutputMessage(message);
        }

        /// <summary>
        /// 把消息号和数据 (消息头之后的字节) 交给 Lua
        /// </summary>
        public void RecvToLua(UMessage message)
        {
            // Messages that arrive before Lua is initialised are dropped.
            if (!TSingleton<LuaManager>.Instance.IsInited)
            {
                return;
            }
            TSingleton<LuaManager>.Instance.CallFunction(LuaRecvFunction, message.MsgId, new LuaInterface.LuaByteBuffer(message.ReadBytes()));
        }

        void Update()
        {
            NetQueue queue = TSingleton<NetQueue>.Instance;

            NetEvent netEvent;
            // Events are handled first, so a subscriber sees Connected before any message handled
            // in the same frame.
            while (queue.DequeueNetEvent(out netEvent))
            {
                if (OnRecvNetEvent != null)
                {
                    OnRecvNetEvent(netEvent);
                }
            }

            UMessage message;
            while (queue.DequeueInputMessage(out message))
            {
                OnMessageCallback handler;
                // A message with a registered handler never reaches Lua.
                if (messageHandlers.TryGetValue(message.MsgId, out handler))
                {
                    handler(message);
                }
                else
                {
                    RecvToLua(message);
                }
            }

            // Sending happens here on the main thread, so a Send call is written out at the next
            // Update, not immediately.
            while (queue.DequeueOutputMessage(out message))
            {
                // With no socket, queued messages are discarded rather than kept for a later
                // connection.
                if (socket == null)
                {
                    Debug.Log("NetManager.Send: not connected, drop " + message.MsgId);
                    continue;
                }
                socket.Send(message);
            }
        }
    }
}
