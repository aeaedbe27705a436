using System;
using System.Collections.Generic;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Carries GUI messages from buttons to frames. Handlers are keyed by the hash of the message
    /// name (SysUtil.StringToHash); several frames may listen to one name. Sent messages are
    /// queued and delivered on the next Update, in the order sent.
    /// </summary>
    public class GUIMsgMgr
    {
        public delegate void GUIMsgHandler(GUIMsg msg);

        private Queue<GUIMsg> m_MsgQueue = new Queue<GUIMsg>();
        private Dictionary<int, Delegate> m_MsgHandlerDict = new Dictionary<int, Delegate>();

        public GUIMsgMgr()
        {

        }

        public void Start()
        {
            m_MsgQueue.Clear();
        }

        public void Shutdown()
        {
            m_MsgQueue.Clear();
            m_MsgHandlerDict.Clear();
        }

        public void Update()
        {
            HandleMsg();
        }

        /// <summary>
        /// A second handler for the same id is added to the first, and both run.
        /// </summary>
        public void RegisterHandler(int msgID, GUIMsgHandler handler)
        {
            if (handler == null)
            {
                return;
            }
            Delegate current;
            m_MsgHandlerDict.TryGetValue(msgID, out current);
            m_MsgHandlerDict[msgID] = Delegate.Combine(current, handler);
        }

        /// <summary>
        /// Removes the handler registered with the same target and method; the id is dropped once
        /// no handler is left.
        /// </summary>
        public void UnRegisterHandler(int msgID, GUIMsgHandler handler)
        {
            Delegate current;
            if (!m_MsgHandlerDict.TryGetValue(msgID, out current))
            {
                return;
            }
            Delegate rest = Delegate.Remove(current, handler);
            if (rest == null)
            {
                m_MsgHandlerDict.Remove(msgID);
            }
            else
            {
                m_MsgHandlerDict[msgID] = rest;
            }
        }

        public void SendMsg(GUIMsg msg)
        {
            if (msg == null)
            {
                return;
            }
            m_MsgQueue.Enqueue(msg);
        }

        /// <summary>
        /// Messages sent by a handler while the queue drains are delivered in the same pass.
        /// </summary>
        private void HandleMsg()
        {
            while (m_MsgQueue.Count > 0)
            {
                GUIMsg msg = m_MsgQueue.Dequeue();
                msg.Execute(m_MsgHandlerDict);
            }
        }
    }
}
