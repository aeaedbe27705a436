/*
 * Queues incoming socket messages and dispatches each to the callback registered for its id.
 * RecvMsg drops messages with no callback before they are queued. Update drains the queue in
 * arrival order and checks the callback again at dispatch.
 */
using System;
using System.Collections.Generic;


namespace LittleEmpire2.Base.NetWork
{
    public class NetMsgMgr
    {
        public delegate void HandleCallback(NetMsg msg);
        private Dictionary<int, HandleCallback> m_HandleCallbackMap = new Dictionary<int, HandleCallback>();
        private Queue<NetMsg> m_MsgQueue = new Queue<NetMsg>();

        public NetMsgMgr()
        {
        }

        public void Release()
        {
        }

        public void Update()
        {
            HandleMsg();
        }

        /// <summary>
        /// The first registration for an id wins; later ones and null callbacks are refused with a
        /// warning.
        /// </summary>
        public void RegisterMsgHandleCallback(int id, HandleCallback cb)
        {
            if (m_HandleCallbackMap.ContainsKey(id))
            {
                Logger.LogWarning("duplicate msg handler register: " + id);
                return;
            }
            if (cb == null)
            {
                Logger.LogWarning("msg handler is null: " + id);
                return;
            }
            m_HandleCallbackMap.Add(id, cb);
        }

        public void RecvMsg(NetMsg msg)
        {
            if (!m_HandleCallbackMap.ContainsKey(msg.ID))
            {
                Logger.LogWarning("unknown msg: " + msg.ID);
                return;
            }
            m_MsgQueue.Enqueue(msg);
        }

        /// <summary>
        /// Runs until the queue is empty, so messages that callbacks add through RecvMsg are
        /// handled in this same call.
        /// </summary>
        private void HandleMsg()
        {
            while (true)
            {
                if (m_MsgQueue.Count <= 0)
                {
                    break;
                }
                NetMsg msg = m_MsgQueue.Dequeue();
                if (!m_HandleCallbackMap.ContainsKey(msg.ID))
                {
                    Logger.LogWarning("unknown msg: " + msg.ID);
                    continue;
                }
                HandleCallback cb = m_HandleCallbackMap[msg.ID];
                if (cb == null)
                {
                    continue;
                }
                cb(msg);
            }
        }
    }


}
