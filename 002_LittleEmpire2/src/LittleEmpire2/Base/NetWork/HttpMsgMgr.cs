/*
 * Decodes HTTP reply bodies into protobuf messages and dispatches them by action to registered
 * handlers. HttpMgr passes each reply's bytes, together with its queue of sent requests, to
 * AddMsg, which pairs every decoded message with the oldest sent request in two parallel queues.
 * HandleMsg, run from Update, drains both queues together: it calls the handler for the action,
 * then the request's callback with the reply. A body that fails to decode is saved to a
 * timestamped file for inspection.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using com.zenmera.highlord;
using com.zenmera.highlordserver.proto.rpc;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.Base.ResMgr;

namespace LittleEmpire2.Base.NetWork
{
    public class HttpMsgMgr
    {
        public delegate void MsgHandler(PBBaseMessage msg);
        /// <summary>
        /// Decoded replies, kept in step with m_ErrCallbackQueue so that the nth reply belongs to
        /// the nth request.
        /// </summary>
        private Queue<HttpMsg> m_ReqMsgQueue = new Queue<HttpMsg>();
        private Queue<HttpMsg> m_ErrCallbackQueue = new Queue<HttpMsg>();
        private Dictionary<PBBaseMessage.Action, MsgHandler> m_MsgHandlerDict = new Dictionary<PBBaseMessage.Action, MsgHandler>();
        private ProtobufSerializer protobufSerializer = new ProtobufSerializer();
        
        public HttpMsgMgr()
        {

        }

        public void Start()
        {
            LittleEmpire2.GameLogic.NetWork.HttpMsgHandlerFact.Build(this);
        }

        public void Shutdown()
        {

        }

        public void Update()
        {            
            HandleMsg();
        }

        /// <summary>
        /// A second handler for the same action is refused with a warning, and the first one is
        /// kept.
        /// </summary>
        public void RegisterHandler(PBBaseMessage.Action msgID, MsgHandler handler)
        {
            if(m_MsgHandlerDict.ContainsKey(msgID))
            {
                Logger.LogWarning("duplicate handler: " + msgID);
                return;
            }
            m_MsgHandlerDict.Add(msgID, handler);            
        }
        
        public void UnRegisterHandler(PBBaseMessage.Action msgID)
        {
            if(m_MsgHandlerDict.ContainsKey(msgID))
            {
                m_MsgHandlerDict.Remove(msgID);
            }
        }

        public void ClearMsgQ()
        {
            m_ReqMsgQueue.Clear();
            m_ErrCallbackQueue.Clear();
        }

        /// <summary>
        /// Replies are matched to requests purely by order: the nth decoded message takes the nth
        /// queued request. If the body holds more messages than there are requests, Dequeue throws
        /// and the catch below runs; messages decoded before that point stay queued.
        /// </summary>
        public void AddMsg(Byte[] msg, Queue<HttpMsg> reqQueue)
        {
            try
            {
                System.IO.MemoryStream messageData = new System.IO.MemoryStream(msg);
                foreach (PBBaseMessage jsonMsg in protobufSerializer.DeserializeItems<PBBaseMessage>(messageData, PrefixStyle.Base128, 0))
                {
                    m_ReqMsgQueue.Enqueue(new HttpMsg(jsonMsg, false, false));
                    m_ErrCallbackQueue.Enqueue(reqQueue.Dequeue());
                }
            }
            catch (Exception e)
            {
                // On failure the raw body is written under the local bundle path. The file is
                // named from the current time, with spaces and colons replaced so the name is
                // valid as a file name.
                string parentPath = BundleMgr.m_strLocalBundlePath + "exception/";
                if(!Directory.Exists(parentPath))
                {
                    Directory.CreateDirectory(parentPath);
                }
                string time = SysUtil.ToStandardDateTimeString(DateTime.Now);
                string path = parentPath + time.Replace(" ", "_").Replace(":", "-") + "exception.dat";
                FileStream fs;
                if (File.Exists(path))
                {
                    fs = new FileStream(path, FileMode.Truncate);
                }
                else
                {
                    //创建该文件 
                    fs = new FileStream(path, FileMode.OpenOrCreate);
                }
                fs.Write(msg, 0, msg.Length);
                fs.Flush();
                fs.Close();
                Logger.LogError("data size:" + msg.Length);
                Logger.LogError(e);
            }
        }

        /// <summary>
        /// The request is dequeued before the null check, so the two queues stay aligned even when
        /// a reply is skipped. The callback runs after the handler for every non-null reply,
        /// despite its name, and it also runs when no handler is registered.
        /// </summary>
        private void HandleMsg()
        {
            while(m_ReqMsgQueue.Count > 0)
            {
                HttpMsg msg = m_ReqMsgQueue.Dequeue();
                HttpMsg reqMsg = m_ErrCallbackQueue.Dequeue();//请求的赋值 用于错误处理
                UICommon.HideNetWait();
                if(msg.Msg == null)
                {
                    Logger.LogWarning("find empty msg");
                    continue;
                }                
                if (m_MsgHandlerDict.ContainsKey(msg.MsgId))
                {
                    MsgHandler handler = m_MsgHandlerDict[msg.MsgId];
                    if(handler != null)
                    {
                        handler(msg.Msg);
                    }
                }
                if (reqMsg.ErrCallback != null)
                {
                    reqMsg.ErrCallback(msg.Msg);
                }
            }
        }
    }
}
