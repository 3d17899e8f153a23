/*
 * Keeps one TCP connection and turns its byte stream into UMessage objects. Connect starts an
 * asynchronous connect on recvArg, and the same SocketAsyncEventArgs is then reused for every
 * receive. SocketEventHandler works as a small state machine driven by isProcessHeader. It reads a
 * 4-byte header into the start of receiveBuffer and takes the body length from it. It then reads
 * the body straight after the header, possibly over several receives, parses and decompresses the
 * message, queues it on NetQueue and starts the next header read.
 */
using ProtoBuf;
using System;
using System.Net.Sockets;
using System.Net;
using UnityEngine;
using Syvelio.Common;
using Syvelio.Network;
using Syvelio.Util;
using Logger = Syvelio.Util.Logger;

namespace Net
{
    /// <summary>
    /// Several names share one numeric value, so a check such as type == USocketType.Fir in
    /// GetCmdId is also true for Cn, and Cc, Gw, Mgw, Gz, Xw, Szk and Nf cannot be told apart at
    /// runtime.
    /// </summary>
    public enum USocketType
    {
        //0xFD
        Cn = 253,

        Fir = 253, //线上版本

        //公网版 0xFC
        Cc = 252,

        Gw = 252,

        Mgw = 252,

        Gz = 252,

        Xw = 252,
        Szk = 252,

        Nf = 252,

        Fsp = 251,
    }

    /// <summary>
    /// 网络内核，完成网络相关的操作调用。
    /// </summary>
    public class USocket
    {
        /// <summary>
        /// Size of receiveBuffer; a whole message, header plus body, must fit in it, which caps the
        /// body at 65532 bytes.
        /// </summary>
        public const int BUFFER_LENGTH = 65536;

        public USocketType type;

        /// <summary>
        /// Bytes reserved at the start of receiveBuffer for each header; the body is always written
        /// right after them, so completeRead can parse header and body as one block.
        /// </summary>
        private int HEAD_SIZE = 4;

        Socket socket;

        byte[] receiveBuffer;
        OnSocketCallback onConnect;
        OnSocketCallback onConnectFail;
        OnSocketCallback onClose;
        OnSocketCallback onError;
        IPEndPoint ipEndPoint;

        public USocket()
        {
            receiveBuffer = new byte[BUFFER_LENGTH];
            onConnect = null;
            onClose = null;
            onError = null;
        }

        public USocket(USocketType type)
        {
            this.type = type;
            receiveBuffer = new byte[BUFFER_LENGTH];
            onConnect = null;
            onClose = null;
            onError = null;
        }

        /// <summary>
        /// True while the pending receive is for a header and false while it is for body bytes;
        /// SocketEventHandler uses it to interpret each completed receive.
        /// </summary>
        bool isProcessHeader = true;

        /// <summary>
        /// msgLeng is the body length from the current header, readLen the body bytes still
        /// outstanding, and index the body bytes already received, counted from just after the
        /// header.
        /// </summary>
        private int msgLeng = 0;
        private int readLen = 0;
        private int index = 0;
        /// <summary>
        /// Shared by the connect and every receive; a new receive is only started from the
        /// completion of the previous one, so at most one is outstanding.
        /// </summary>
        private SocketAsyncEventArgs recvArg;

        /// <summary>
        /// Runs once the whole body is buffered and parses the first msgLeng + HEAD_SIZE bytes,
        /// e.g. 104 bytes for a 100-byte body.
        /// </summary>
        private void completeRead()
        {
            UMessage message = UMessage.Parse(receiveBuffer, msgLeng + HEAD_SIZE);
            message.Decompress();
            OnMessage(message);
            isProcessHeader = true;
        }

        /// <summary>
        /// Receives the remaining len body bytes at HEAD_SIZE + offset so partial receives append
        /// contiguously; with len 0 the receive completes with Count 0, which SocketEventHandler
        /// treats like a closed connection.
        /// </summary>
        private void readMsgBody(int offset, int len)
        {
            isProcessHeader = false;
            recvArg.SetBuffer(receiveBuffer, HEAD_SIZE + offset, len);

            // ReceiveAsync returns false when it finished synchronously; Completed is then not
            // raised, so the result is handed to SocketEventHandler here.
            bool ret = socket.ReceiveAsync(recvArg);
            if (!ret)
            {
                SocketEventHandler(socket, recvArg);
            }
        }

        /// <summary>
        /// The length is taken from the first two header bytes, low byte first: 0x10, 0x02 gives 16
        /// + 512 = 528. The other two header bytes are not read here.
        /// </summary>
        private int getMsgLeng(byte[] buf)
        {
            return buf[0] + (buf[1] << 8);
        }

        /// <summary>
        /// Allows 0 to 65532 so header plus body stays inside receiveBuffer; a two-byte length can
        /// reach 65535, so 65533 to 65535 are rejected.
        /// </summary>
        private bool isMsgLengInRange(int len)
        {
            return len >= 0 && len <= BUFFER_LENGTH - HEAD_SIZE;
        }

        /// <summary>
        /// After a bad header no further receive is started; the socket is closed and Reboot is
        /// queued.
        /// </summary>
        private void onMsgLengOutOfRange()
        {
            UnityEngine.Debug.Log("USocket.SocketEventHandler.Receive message length out of range " + msgLeng);
            Dispose();
            socket = null;
            TSingleton<NetQueue>.Instance.EnqueueNetEvent(NetManager.NetEvent.Reboot);
        }

        /// <summary>
        /// Resets index and requests exactly HEAD_SIZE bytes at the start of the buffer for the
        /// next message.
        /// </summary>
        private void readMsgHeader()
        {
            isProcessHeader = true;
            index = 0;
            recvArg.SetBuffer(receiveBuffer, 0, HEAD_SIZE);
            bool ret = socket.ReceiveAsync(recvArg);
            if (!ret)
            {
                SocketEventHandler(socket, recvArg);
            }
        }

        /// <summary>
        /// Completion handler for recvArg. It is called from Completed, possibly on a thread-pool
        /// thread, or called directly when an async call finished synchronously, and it reports
        /// results by queueing events on NetQueue.
        /// </summary>
        void SocketEventHandler(object sender, SocketAsyncEventArgs e)
        {
            switch (e.LastOperation)
            {
                case SocketAsyncOperation.Connect:
                    if (e.SocketError == SocketError.Success)
                    {
                        // The first header receive is started before Connected is queued.
                        readMsgHeader();
                        TSingleton<NetQueue>.Instance.EnqueueNetEvent(NetManager.NetEvent.Connected);
                    }
                    else
                    {
                        UnityEngine.Debug.Log("USocket.SocketEventHandler.Connect " + e);
                        TSingleton<NetQueue>.Instance.EnqueueNetEvent(NetManager.NetEvent.ConnectFailed);
                    }
                    break;
                case SocketAsyncOperation.Receive:
                    if (e.SocketError == SocketError.Success)
                    {
                        // 此处在服务器被删除后，客户端收取推送时，偶有bug报出， 特添加处理
                        if (e.Count == 0 || e.BytesTransferred == 0)
                        {
                            // Zero bytes from a successful receive mean the peer closed the
                            // stream, or a zero-length body was requested; the socket is closed
                            // and Reboot is queued.
                            Dispose();
                            UnityEngine.Debug.Log("USocket.SocketEventHandler.Receive " + e.SocketError);
                            socket = null;
                            UnityEngine.Debug.Log("USocket.SocketEventHandler.Receive.NetWorkModule.rebootMessageID false");
                            TSingleton<NetQueue>.Instance.EnqueueNetEvent(NetManager.NetEvent.Reboot);
                        }
                        else
                        {
                            //------------获取消息体----------------
                            if (isProcessHeader)
                            {
                                msgLeng = getMsgLeng(receiveBuffer);
                                if (!isMsgLengInRange(msgLeng))
                                {
                                    onMsgLengOutOfRange();
                                    break;
                                }
                                // readLen starts at the full body size, and index is still 0 from
                                // readMsgHeader, so the body lands directly after the header.
                                readLen = msgLeng;
                                readMsgBody(index, readLen);
                            }
                            else
                            {
                                // Partial body: with msgLeng 100 and 60 bytes received, index
                                // becomes 60 and readLen 40, and the next receive writes 40 bytes
                                // from buffer offset 64.
                                if (e.BytesTransferred < readLen)
                                {
                                    index += e.BytesTransferred;
                                    readLen = readLen - e.BytesTransferred;
                                    readMsgBody(index, readLen);
                                }
                                else
                                {
                                    // The finished message is parsed before the next header read
                                    // reuses the start of the buffer.
                                    completeRead();
                                    readMsgHeader();
                                }
                            }
                        }
                    }
                    else
                    {
                        // On a receive error the socket reference is dropped and Reboot is queued.
                        UnityEngine.Debug.Log("USocket.SocketEventHandler.Receive " + e.SocketError);
                        socket = null;
                        UnityEngine.Debug.Log("USocket.SocketEventHandler.Receive.NetWorkModule.rebootMessageID false");
                        TSingleton<NetQueue>.Instance.EnqueueNetEvent(NetManager.NetEvent.Reboot);
                    }
                    break;
                // recvArg is never used for sending, so this case does nothing.
                case SocketAsyncOperation.Send:
                    break;
                default:
                    Debug.LogError("Invalid Operation Completed");
                    break;
            }
        }

        /// <summary>
        /// Connect the specified ipEnd, onConnect, onConnectFail, onClose and onError.
        /// </summary>
        /// <param name="ipEnd">Ip end.</param>
        /// <param name="onConnect">成功连接时执行 Connect成功的回调</param>
        /// <param name="onConnectFail">连接失败时执行 Connect失败的回调</param>
        /// <param name="onClose">主动断开时执行</param>
        /// <param name="onError">连接发生异常时执行</param>
        public void Connect(IPEndPoint ipEnd, OnSocketCallback onConnect = null, OnSocketCallback onConnectFail = null, OnSocketCallback onClose = null, OnSocketCallback onError = null)
        {
            this.ipEndPoint = ipEnd;
            this.onConnect = onConnect;
            this.onConnectFail = onConnectFail;
            this.onError = onError;
            this.onClose = onClose;

            // Creates a TCP socket in the endpoint's address family and binds it to the matching
            // any-address with port 0, so the OS picks the local port.
            socket = new System.Net.Sockets.Socket(ipEnd.AddressFamily, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
            if (ipEnd.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
            {
                socket.Bind(new IPEndPoint(IPAddress.IPv6Any, 0));
            }
            else
            {
                socket.Bind(new IPEndPoint(IPAddress.Any, 0));
            }

            // 异步连接需要注意:
            // 第一：使用Connect连接异步socket，必须循环检测IsConnected的状态，因为有可能Connect没有执行完，应用程序就开始执行接下来的逻辑
            // 第二：如果Connect异步socket失败了，需要检测连接状态，因为并没有触发Connect事件
            try
            {
                // New args for each Connect; after the connect they stay as recvArg for all
                // receives until DisConnect.
                recvArg = new SocketAsyncEventArgs();
                recvArg.Completed += new EventHandler<SocketAsyncEventArgs>(SocketEventHandler);
                recvArg.UserToken = this;
                recvArg.RemoteEndPoint = ipEnd;

                if (!socket.ConnectAsync(recvArg))
                {
                    // 同步完成 (回环地址上可能) 时 Completed 不触发
                    SocketEventHandler(socket, recvArg);
                }
            }
            catch (Exception e)
            {
                // An exception while starting the connect is reported as ConnectFailed, the same
                // event an unsuccessful completion produces.
                Logger.Log(" error = " + e);
                TSingleton<NetQueue>.Instance.EnqueueNetEvent(NetManager.NetEvent.ConnectFailed);
            }
        }

        public void Send(UMessage message, bool isToSelf = false)
        {
            internalSend(message);
        }

        private void internalSend(UMessage message)
        {
            // Without a socket the message is dropped with only a log line.
            if (socket == null)
            {
                Logger.Log("USocket.internalSend: socket is null");
                return;
            }
            try
            {
                // The timestamp is written into the message before its buffer is handed to the
                // socket.
                message.WriteTimeStamp(GameTime.Instance.GetIntervalMsecond());

                // Each send gets its own args with no Completed handler, so only exceptions thrown
                // here are handled.
                SocketAsyncEventArgs arg = new SocketAsyncEventArgs();
                arg.SetBuffer(message.Buffer, 0, message.Length);
                socket.SendAsync(arg);
            }
            catch (Exception e)
            {
                // On a send exception, Error is queued, the socket is closed, and then Reboot is
                // queued, in that order.
                Logger.LogWarning(" internal send error " + e);
                TSingleton<NetQueue>.Instance.EnqueueNetEvent(NetManager.NetEvent.Error);
                Dispose();
                TSingleton<NetQueue>.Instance.EnqueueNetEvent(NetManager.NetEvent.Reboot);
            }
        }

        private void OnMessage(UMessage msg)
        {
            // The header is read on the receiving thread before consumers take the message from
            // the queue.
            msg.ReadHead();
            TSingleton<NetQueue>.Instance.EnqueueInputMessage(msg);
        }

        private ushort GetCmdId(UMessage message)
        {
            // Because Fir and Cn share a value, both build the id from MsgCmd and MsgParam; every
            // other type uses MsgId.
            if (type == USocketType.Fir)
            {
                return UMessage.GetMsgId(message.MsgCmd, message.MsgParam);
            }
            else
            {
                return message.MsgId;
            }
        }


        /// <summary>
        /// 断开连接
        /// </summary>
        public void DisConnect()
        {
            try
            {
                if (socket != null)
                {
                    if (recvArg != null)
                    {
                        // Unsubscribing before Dispose keeps a late receive completion from
                        // reaching SocketEventHandler. The new delegate still removes the existing
                        // subscription, because delegates compare by target and method.
                        recvArg.Completed -= new EventHandler<SocketAsyncEventArgs>(SocketEventHandler);
                        recvArg.Dispose();
                        recvArg = null;
                    }

                    socket.Close();
                    socket = null;
                }
            }
            catch (Exception e)
            {
                Logger.Log("断开连接异常： " + e.Message);
            }
        }

        public void Dispose()
        {
            try
            {
                // Error paths call this; it wraps DisConnect in a second catch that logs a
                // warning.
                DisConnect();
            }
            catch (Exception e)
            {
                Logger.LogWarning(e);
            }
        }
    }

}
