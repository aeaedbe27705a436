/*
 * Runs the socket connection: it opens and closes a StreamSock and sends NetMsg packets through
 * it. On each Update it pulls received packets into NetMsgMgr, which dispatches them by id. Before
 * receiving, Update checks for a socket exception and then for a socket error code, and reports
 * either one, with the server address, to the registered error handlers. Connection and heartbeat
 * times are kept to derive the server time offset.
 */
using System.Net.Sockets;
using UnityEngine;
using System.Runtime.CompilerServices;

namespace LittleEmpire2.Base.NetWork
{
    public class NetMgr
	{
        public delegate void SockErrorHandler(SocketError err, string ip, int port);
	    private StreamSock m_Sock = new StreamSock();
        private NetMsgMgr m_MsgMgr = new NetMsgMgr();
	    private string m_strIp;
	    private long m_lConnTime;
	    private long m_HeartBeatTime;
	    private bool m_bIsSandBoxMode;
	    private event SockErrorHandler errorEvent;
	    public NetMgr()
	    {

	    }
		
		public bool Connected
		{
			get { return m_Sock.Connected; }
		}
		
		public StreamSock Sock
		{
			get { return m_Sock; }
		}
		
		public NetMsgMgr MsgMgr
		{
			get { return m_MsgMgr; }
		}
		
		public long ConnTime
		{
			get { return m_lConnTime; }
		}
		
		public long HearBeatTime
		{
			get { return m_HeartBeatTime; }
			set { m_HeartBeatTime = value; }
		}
		
		/// <summary>
		/// Returns zero until a heartbeat time is set, and otherwise the heartbeat time minus the
		/// connection time; with 1000 and 1500 it gives 500.
		/// </summary>
		public long SvrTimeDiff
		{
			get 
			{ 
				if (m_HeartBeatTime == 0) 
				{
					return 0;
				}
				return m_HeartBeatTime - m_lConnTime; 
			}
		}

        public bool IsSandBoxMode
        {
            get { return m_bIsSandBoxMode; }
        }
		
		public void Start()
		{
		}
		
		public void Shutdown()
		{
		    CloseServer();
			m_MsgMgr.Release();
		}
		
		/// <summary>
		/// Errors are checked first, so handlers hear of a failure before any packets from that
		/// frame are dispatched. Received packets are queued and then handled in the same call.
		/// </summary>
		public void Update()
		{
            HandleExcept();
		    HandleSockError();
			RecvMsg();
			HandleMsg();
		}
		
		private void SaveConnectionInfo(string ip, int port)
		{
			m_strIp = ip;
		}

        public void ConnectServer(string ip, int port)
		{
			Logger.Log("connect server: " + ip + ":" + port);
			m_Sock.Connect(ip, port);
			SaveConnectionInfo(ip, port);
		}

        public void ConnectServerBySandbox(string ip, int port, int sandboxPort)
        {
            m_Sock.Connect(ip, port);
            SaveConnectionInfo(ip, port);
        }

        /// <summary>
        /// Zeroing both times makes SvrTimeDiff report 0 until a new heartbeat time is set.
        /// </summary>
        public void CloseServer()
        {
            Logger.Log("close server");
			m_lConnTime = 0;
			m_HeartBeatTime = 0;
            m_Sock.Close();
        }

        public void RegisterErrorHandler(SockErrorHandler handler)
        {
            if (handler == null)
            {
                return;
            }
            errorEvent += handler;
        }

        public void UnregisterErrorHandler(SockErrorHandler handler)
        {
            if (handler == null)
            {
                return;
            }
            errorEvent -= handler;
        }

        public void SendMsg(int id, byte[] buffer)
		{
            SendMsg(new NetMsg(id, buffer));
		}

        public void SendMsg(NetMsg msg)
        {
            if (msg == null)
            {
                Logger.LogError("msg is null");
                return;
            }
            m_Sock.Send(msg);
        }

        /// <summary>
        /// Drains every packet the socket has ready, stopping at the first null.
        /// </summary>
        private void RecvMsg()
		{
			while (true)
			{
                NetMsg msg = m_Sock.GetMsg();
				if (msg == null)
				{
					break;
				}
				m_MsgMgr.RecvMsg(msg);
			}
		}
		
		private void HandleMsg()
		{
			m_MsgMgr.Update();
		}

        /// <summary>
        /// Fires the error event on every Update in which the socket reports a non-Success code;
        /// with no subscribers it only logs.
        /// </summary>
        private void HandleSockError()
        {
            SocketError sockErrCode = m_Sock.GetSockErrorCode();
            if (sockErrCode != SocketError.Success)
            {
                Logger.LogError("handle sock error: " + sockErrCode);
                if (errorEvent != null)
                {
                    errorEvent(sockErrCode, m_Sock.ServerIP, m_Sock.ServerPort);
                }
                return;
            }
        }

        /// <summary>
        /// An exception whose code is Success is ignored. Without a subscriber, the exception is
        /// logged in full instead of being raised as an event.
        /// </summary>
        private void HandleExcept()
        {
            SocketException exception = m_Sock.GetSockExcept();
            if (exception == null)
            {
                return;
            }
            if (exception.ErrorCode != (int)SocketError.Success)
            {
                Logger.LogError("sock err in exception: " + exception.ErrorCode);
                if (errorEvent != null)
                {
                    errorEvent((SocketError)exception.ErrorCode, m_Sock.ServerIP, m_Sock.ServerPort);
                }
                else
                {
                    UnityEngine.Debug.LogException(exception);
                }
            }
        }
	}

}
