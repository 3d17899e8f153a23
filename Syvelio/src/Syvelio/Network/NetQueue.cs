/*
 * Each of the three queues is locked on its own object, so event, input and output traffic do not
 * block one another. Dequeue methods report an empty queue through their bool result instead of
 * throwing.
 */
using Net;
using Syvelio.Common;
using System.Collections.Generic;

namespace Syvelio.Network
{
    /// <summary>
    /// 网络队列: 网络线程放入连接事件和收到的消息, 主线程 (NetManager.Update) 取出处理;
    /// 要发送的消息也在这里排队, 由主线程交给 socket。所有操作都加锁, 可以跨线程调用。
    /// </summary>
    public class NetQueue : TSingleton<NetQueue>
    {
        private readonly Queue<NetManager.NetEvent> netEventQueue = new Queue<NetManager.NetEvent>();

        private readonly Queue<UMessage> inputMessageQueue = new Queue<UMessage>();

        private readonly Queue<UMessage> outputMessageQueue = new Queue<UMessage>();

        public void EnqueueNetEvent(NetManager.NetEvent netEvent)
        {
            lock (netEventQueue)
            {
                netEventQueue.Enqueue(netEvent);
            }
        }

        public bool DequeueNetEvent(out NetManager.NetEvent netEvent)
        {
            lock (netEventQueue)
            {
                if (netEventQueue.Count == 0)
                {
                    // On an empty queue the out value is the first enum member, Connected, so
                    // callers must check the result, not the value.
                    netEvent = default(NetManager.NetEvent);
                    return false;
                }
                netEvent = netEventQueue.Dequeue();
                return true;
            }
        }

        /// <summary>
        /// NetManager.Close does not call this; it clears only the output queue.
        /// </summary>
        public void ClearNetEventQueue()
        {
            lock (netEventQueue)
            {
                netEventQueue.Clear();
            }
        }

        public void EnqueueInputMessage(UMessage message)
        {
            Enqueue(inputMessageQueue, message);
        }

        public bool DequeueInputMessage(out UMessage message)
        {
            return Dequeue(inputMessageQueue, out message);
        }

        public void EnqueueOutputMessage(UMessage message)
        {
            Enqueue(outputMessageQueue, message);
        }

        public bool DequeueOutputMessage(out UMessage message)
        {
            return Dequeue(outputMessageQueue, out message);
        }

        /// <summary>
        /// 清空消息队列
        /// </summary>
        /// <param name="input">true: 收到的消息; false: 待发送的消息</param>
        public void ClearMessageQueue(bool input)
        {
            // The queue is chosen before locking, so this takes the same lock that Enqueue and
            // Dequeue take for that queue.
            Queue<UMessage> queue = input ? inputMessageQueue : outputMessageQueue;
            lock (queue)
            {
                queue.Clear();
            }
        }

        /// <summary>
        /// Static helpers shared by the input and output queues; the lock object is the queue
        /// itself.
        /// </summary>
        private static void Enqueue(Queue<UMessage> queue, UMessage message)
        {
            lock (queue)
            {
                queue.Enqueue(message);
            }
        }

        private static bool Dequeue(Queue<UMessage> queue, out UMessage message)
        {
            lock (queue)
            {
                // A null message that was enqueued is removed but reported as false, which ends a
                // caller's drain loop for that call.
                message = queue.Count > 0 ? queue.Dequeue() : null;
                return message != null;
            }
        }
    }
}
