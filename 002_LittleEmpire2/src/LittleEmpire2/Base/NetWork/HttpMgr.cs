/*
 * Batches game requests into binary HTTP calls and hands the replies on for dispatch, with one
 * call in flight at a time. Callers queue an HttpMsg through Request, into either a high-priority
 * list or a normal one. Each Update, DoRequest sends up to 17 messages as one length-prefixed
 * protobuf body, taking them from the high-priority list first and otherwise from the normal list,
 * and moves them into m_ReqQueue. DoResponse waits for that call, then passes the reply bytes and
 * m_ReqQueue to HttpMsgMgr, which pairs each decoded reply with the oldest sent request. A failed
 * or empty reply goes to HandleError instead, which drops one queued request and calls its error
 * callback.
 */
using System;
using LittleEmpire2.GameLogic.DataSystem;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using com.zenmera.highlord;
using com.zenmera.highlordserver.proto.rpc;
using LittleEmpire2.Base.NetWork;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base.ResMgr;

namespace LittleEmpire2.Base.NetWork
{
    public class HttpMgr
    {
        public delegate void HttpErrorHandler(string errStr, string errDesc, HttpMsg[] reqMsgList);
        private static HttpMgr m_cmpInstance;
        /// <summary>
        /// The HTTP call in flight. While it is non-null DoRequest sends nothing more, and
        /// DoResponse polls it until it is done.
        /// </summary>
        private HTTP.Request m_Req;
        
        /// <summary>
        /// Forgets the in-flight call without touching m_ReqQueue, so the next Update may send a
        /// new batch while the old requests still sit in the queue ahead of it.
        /// </summary>
        public void ResetWWW()
        {
            m_Req = null;
        }
        private long m_SendTimeStampTemp;
        private float m_totalClickTime = 0;
        private string m_Url;
        private string m_MD5;
        private HttpMsg[] m_ReqMsgs;
        private int m_Idx = -1;
        /// <summary>
        /// Normal-priority requests waiting to be sent; DoSendMsg removes each one it sends.
        /// </summary>
        private List<HttpMsg> m_PreMsgList = new List<HttpMsg>();
        /// <summary>
        /// High-priority requests waiting to be sent; while any are here, DoRequest sends from this
        /// list and m_PreMsgList waits.
        /// </summary>
        public List<HttpMsg> mHighPriorityNewMsgList = new List<HttpMsg>();
        private List<HttpMsg> m_oldHighPriorityMsgList = new List<HttpMsg>();
        private event HttpErrorHandler errorEvent;

        /// <summary>
        /// Requests already sent and awaiting a reply, in send order. HttpMsgMgr.AddMsg dequeues
        /// one per decoded reply, and HandleError dequeues one per failure.
        /// </summary>
        private Queue<HttpMsg> m_ReqQueue = new Queue<HttpMsg>();
        private ProtobufSerializer protobufSerializer = new ProtobufSerializer();

        /// <summary>
        /// The constructor sets the static instance, so Instance returns the most recently
        /// constructed HttpMgr.
        /// </summary>
        public HttpMgr()
        {
            m_cmpInstance = this;
        }

        public static HttpMgr Instance
        {
            get { return m_cmpInstance; }
        }

        private string m_strDomain;
        public string Domain
        {
            get { return m_strDomain; }
            set { m_strDomain = value; }
        }
        private int m_iAppTypeInt;
        public int AppTypeInt
        {
            get { return m_iAppTypeInt; }
            set { m_iAppTypeInt = value; }
        }
        private string m_tokenStr;
        public string Token
        {
            get { return m_tokenStr; }
            set { m_tokenStr = value; }
        }
        public HttpMsgMgr MsgMgr
        {
            get { return m_MsgMgr; }
        }
        private HttpMsgMgr m_MsgMgr = new HttpMsgMgr();
        /// <summary>
        /// A null handler is logged and ignored; adding the same handler twice subscribes it twice,
        /// as with any C# event.
        /// </summary>
        public void RegisterErrorHandler(HttpErrorHandler handler)
        {
            if (handler == null)
            {
                Logger.LogWarning("handler is null");
                return;
            }
            errorEvent += handler;
        }

        public void UnregisterErrorHandler(HttpErrorHandler handler)
        {
            if (handler == null)
            {
                return;
            }
            errorEvent -= handler;
        }

        /// <summary>
        /// With no network it shows a message and returns early, leaving Domain unset and
        /// HttpMsgMgr's handlers unregistered, so DoRequest only logs a warning each Update until
        /// Start runs again.
        /// </summary>
        public void Start()
        {
            if(Application.internetReachability == NetworkReachability.NotReachable)
            {
                UICommon.ShowMessageBox("There is no avaliable network!");
                return;
            }
            // The LE2_SERVER_URL environment variable overrides the built-in default server.
            Domain = Environment.GetEnvironmentVariable("LE2_SERVER_URL") ?? "http://203.0.113.10:9000/";

            m_MsgMgr.Start();
        }

        /// <summary>
        /// newIP is used exactly as given after the scheme, so it must carry any port and path the
        /// server needs.
        /// </summary>
        public void ChangeServerURL(string newIP)
        {
            Domain = "http://" + newIP;
        }

        public void Shutdown()
        {
            m_MsgMgr.Shutdown();
        }

        /// <summary>
        /// Takes up to 17 messages from the front of reqMsgList. idx is tested before it grows, so
        /// the loop stops on reaching the eighteenth: with 20 waiting, 17 go out now and 3 stay for
        /// a later Update. Sent messages move into m_ReqQueue in the same order they appear in the
        /// body, which is what lets replies be paired with them.
        /// </summary>
        private void DoSendMsg(List<HttpMsg> reqMsgList, bool isHighPriority)
        {
            List<HttpMsg> preMsgList = new List<HttpMsg>();
            int idx = 0;
            foreach (var reqMsg in reqMsgList)
            {
                if (idx++ > 16)
                {
                    break;
                }
                preMsgList.Add(reqMsg);
                if (isHighPriority)
                {
                    Logger.Log("send batch msg: " + reqMsg.MsgId);
                }
            }

            foreach (var preMsg in preMsgList)
            {
                m_ReqQueue.Enqueue(preMsg);
                reqMsgList.Remove(preMsg);
            }
            SendPost(preMsgList);
            preMsgList.Clear();
        }

        /// <summary>
        /// Writes each message as a Base128 length-prefixed PBBaseMessage into one buffer and sends
        /// that buffer as the body of a single request to Domain. The request object is kept in
        /// m_Req for DoResponse to poll.
        /// </summary>
        private void SendPost(List<HttpMsg> reqMsgList)
        {
            if (reqMsgList == null || reqMsgList.Count <= 0)
                return;
            MemoryStream stream = new MemoryStream(1024);
            List<PBBaseMessage> list = new List<PBBaseMessage>();
            foreach (var msg in reqMsgList)
            {
                protobufSerializer.SerializeWithLengthPrefix(stream, msg.Msg, typeof(PBBaseMessage), ProtoBuf.PrefixStyle.Base128, 0);
            }
            
            m_Req = new HTTP.Request("get", Domain, stream.ToArray());
            m_Req.useCache = true;
            m_Req.Send();
        }

        /// <summary>
        /// Records the message as the net data system's current main message and resets that
        /// system's interval timer. HandleError later reads that main message to decide whether to
        /// show an error tip.
        /// </summary>
        public void Request(HttpMsg reqMsg)
        {
            if (reqMsg == null)
            {
                return;
            }

            DataSysNet dataSystem = App.Instance.DataSysMgr.GetDataSys(DataSysID.Net) as DataSysNet;
            dataSystem.ResetIntervalTime();
            dataSystem.mMainMsgQueue = reqMsg;

            // High-priority messages are queued without showing the wait indicator.
            if (reqMsg.HighPriority)
            {
                mHighPriorityNewMsgList.Add(reqMsg);
            }
            else
            {
                m_PreMsgList.Add(reqMsg);
                // Shows the wait indicator for normal messages unless the action is one of the
                // excluded ones. NeedShowWait forces it on even for those, because the || applies
                // after all the && tests.
                if (reqMsg.Msg.action != PBBaseMessage.Action.HEART_BEAT_REQ && 
                    reqMsg.Msg.action != PBBaseMessage.Action.CHANGE_PORTRAIT_REQ && 
                    reqMsg.Msg.action != PBBaseMessage.Action.CHANGE_NAME_REQ && 
                    reqMsg.Msg.action != PBBaseMessage.Action.CHANGE_NAME_AND_PORTRAIT_REQ && 
                    (int)reqMsg.Msg.action != 401 && 
                    (int)reqMsg.Msg.action != 361 && 
                    (int)reqMsg.Msg.action != 351 && 
                    reqMsg.Msg.action != PBBaseMessage.Action.TAVERN_CHOOSE_ADVENTURER_CLASS || reqMsg.NeedShowWait)
                {
                    UICommon.ShowNetWait();
                }
            }
        }

        /// <summary>
        /// Wraps msg as a normal-priority message that does not force the wait indicator and has no
        /// callback.
        /// </summary>
        public void Request(PBBaseMessage msg)
        {
            Request(new HttpMsg(msg, false, false));
        }

        /// <summary>
        /// DoRequest runs before DoResponse, and HttpMsgMgr dispatches last, so a reply stored by
        /// DoResponse is handled within the same Update.
        /// </summary>
        public void Update()
        {
            DoRequest();
            DoResponse();
            MsgMgr.Update();
        }

        private void DoRequest()
        {
            if (m_Req != null)
            {
                return;
            }
            // Covers both a Start that returned early and an empty address.
            if (Domain == string.Empty || Domain == null)
            {
                Logger.LogWarning("url is invalid");
                return;
            }
            if (mHighPriorityNewMsgList.Count > 0)
            {
                DoSendMsg(mHighPriorityNewMsgList, true);
                return;
            }
            if (m_PreMsgList.Count > 0)
            {
                DoSendMsg(m_PreMsgList, false);
                return;
            }
        }

        /// <summary>
        /// Only a finished call is handled. On success m_Req is cleared so DoRequest can send the
        /// next batch, and a reply with no bytes is treated as an error.
        /// </summary>
        private void DoResponse()
        {
            if (m_Req == null)
            {
                return;
            }
            if (!m_Req.isDone)
            {
                return;
            }
            if (m_Req.error != null)
            {
                HandleError(m_Req.error.ToString());
                return;
            }

            if (m_Req.response != null && m_Req.response.Bytes.Length > 0)
            {
                MsgMgr.AddMsg(m_Req.response.Bytes, m_ReqQueue);
            }
            else
            {
                HandleError("recv empty response");
                return;
            }
            m_Req = null;
            m_ReqMsgs = null;
            m_Idx = -1;
        }

        private string GetPrefixStr()
        {
            return string.Empty;
        }

        /// <summary>
        /// Builds the token query part; without a token it uses eight random letters instead.
        /// </summary>
        private string GetPostfixStr()
        {
            if(Token == null || Token == string.Empty)
            {
                return GetRandomFixStr(8);
            }
            else
            {
                return "&token=" + Token;
            }
        }

        private string GetRandomFixStr(int len)
        {
            string str = "&token=";
            for (int i = 0; i < len; i++)
            {
                // Random.Range with int arguments excludes the upper bound, so the codes run from
                // 97 to 121.
                char num = (char)UnityEngine.Random.Range(97, 122);
                str += num;
            }
            return str;
        }

        private void readMsgToList()
        {

        }

        /// <summary>
        /// Appends without clearing m_oldHighPriorityMsgList, so each call queues its entries
        /// again.
        /// </summary>
        public void AddOldMsg()
        {
            foreach (HttpMsg hm in m_oldHighPriorityMsgList)
            {
                mHighPriorityNewMsgList.Add(hm);
            }
        }

        /// <summary>
        /// When no call is in flight it only clears the battle flag. Otherwise it hides the wait
        /// indicator and shows an error tip unless the last requested message was a heartbeat. It
        /// then clears m_Req and calls the error callback of the oldest sent request with null. One
        /// request is dequeued per failure, so in a batch of several the rest stay in m_ReqQueue
        /// and are paired with later replies.
        /// </summary>
        private void HandleError(string errorStr = "")
        {
            AdventureLevelInfoFrameWrapper.m_BattleFlag = false;
            if (m_Req == null)
            {
                return;
            }
            UICommon.HideNetWait();
            DataSysNet dataSystem = App.Instance.DataSysMgr.GetDataSys(DataSysID.Net) as DataSysNet;
            if(dataSystem.mMainMsgQueue.Msg.action != PBBaseMessage.Action.HEART_BEAT_REQ)
            {
                string errTip = App.Instance.TextMgr.GetMutiText("text_299");
                UICommon.ShowWWWError(errTip); 
                Logger.Log("www err : " + errorStr);
            }            
            
            m_Req = null;
            m_ReqMsgs = null;

            HttpMsg sendMsg = m_ReqQueue.Dequeue();
            if (sendMsg.ErrCallback != null)
            {
                sendMsg.ErrCallback(null);
            }
        }
    }
}
