/*
 * Carries one outgoing or incoming PBBaseMessage together with its send options: whether it goes
 * into HttpMgr's high-priority list, whether it forces the wait indicator, and an optional
 * callback. HttpMsgMgr invokes that callback with the reply, and HttpMgr invokes it with null when
 * the call fails.
 */
using System;
using LittleEmpire2.GameLogic.DataSystem;
using com.zenmera.highlordserver.proto.rpc;

namespace LittleEmpire2.Base.NetWork
{
    public class HttpMsg
    {
        private PBBaseMessage m_PBMsg;
        public bool NeedShowWait;
        public bool HighPriority;
        public Action<PBBaseMessage> ErrCallback;

        public HttpMsg(PBBaseMessage msg, bool needHighPriority = false, bool needShowWait = false)
        {
            m_PBMsg = msg;
            HighPriority = needHighPriority;
            NeedShowWait = needShowWait;
        }
        public HttpMsg(PBBaseMessage msg, Action<PBBaseMessage> errCallback, bool needHighPriority = false, bool needShowWait = false)
        {
            m_PBMsg = msg;
            ErrCallback = errCallback;
            HighPriority = needHighPriority;
            NeedShowWait = needShowWait;
        }
        /// <summary>
        /// Reads the wrapped message's action, so it throws if that message is null.
        /// </summary>
        public PBBaseMessage.Action MsgId
        {
            get
            {
                return Msg.action;
            }
        }
        public PBBaseMessage Msg
        {
            get { return m_PBMsg; }
        }
    }
}
