/*
 * Runs a blocking TCP client with two background threads: Connect opens the socket and starts a
 * receive loop and a send loop, and each loop polls about once a millisecond until Close sets the
 * closed flag. Callers on other threads pass outgoing NetMsg objects to Send, which only queues
 * them; the send thread drains that queue into one batch buffer and writes it. The receive thread
 * appends socket bytes to a 32768-byte buffer, cuts complete frames out of it and queues them for
 * GetMsg. Each frame is a 4-byte big-endian total length that counts the header, then a 4-byte
 * big-endian message ID, then the body. Socket failures are stored rather than thrown, and
 * GetSockErrorCode and GetSockExcept each report a stored failure once.
 */
using System.Net;
using System.Net.Sockets;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base;

namespace LittleEmpire2.Base.NetWork
{
    /// <summary>
    /// The caller thread and both worker threads share the queues and buffers; every access to them
    /// goes through a lock on the queue's or buffer's SyncRoot.
    /// </summary>
    public class StreamSock
    {
        /// <summary>
        /// Set by Close and cleared only after a successful Connect. Both worker loops exit when
        /// they see it set, and the public getters return empty results while it is set.
        /// </summary>
        private bool m_bClosed = false;
        private Thread m_recvThread;
        private Thread m_sendThread;

        private Socket m_sock = null;
        private string m_strIP = string.Empty;
        private int m_nPort = 0;
        /// <summary>
        /// Last failure recorded by Connect or a worker thread; the getters return it and reset it.
        /// </summary>
        private SocketError m_sockError = SocketError.Success;
        private SocketException m_sockException = null;

        /*
         * 接受数据缓冲区
         */
        private byte[] m_abyRecvBuf = new byte[32768];
        /*
         * 接受数据缓冲区的有效大小.
         */
        private int m_nRecvUsedSize = 0;
        /*
         * 发送数据的缓冲区
         */
        private byte[] m_abySendBuf = new byte[32768];
        /*
         * 消息队列
         */
        private Queue<NetMsg> m_sendQueue = new Queue<NetMsg>();
        /// <summary>
        /// Holds complete frames decoded by the receive thread until GetMsg takes them; m_sendQueue
        /// above holds messages waiting for the send thread.
        /// </summary>
        private Queue<NetMsg> m_recvQueue = new Queue<NetMsg>();
        private Queue<TempBuffer> m_targetBufferQueue = new Queue<TempBuffer>();

        public Socket MySocket { get { return m_sock; } }
        public string ServerIP { get { return m_strIP; } }
        public int ServerPort { get { return m_nPort; } }

        public bool IsClosed { get { return m_bClosed; } }

        /// <summary>
        /// False until Connect has created a socket, and false again once the socket reports that
        /// it is no longer connected.
        /// </summary>
        public bool Connected
        {
            get
            {
                if (m_sock == null)
                    return false;
                if (!m_sock.Connected)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Parses ip as a literal address with no name lookup, then connects synchronously with
        /// keep-alive on, Nagle off and a 10-second send timeout, and finally starts both worker
        /// threads. A SocketException is stored for GetSockExcept instead of being thrown, and no
        /// threads are started in that case. A malformed ip makes IPAddress.Parse throw
        /// FormatException, which this method does not catch.
        /// </summary>
        public void Connect(string ip, int port)
        {
            try
            {
                IPAddress ipAddr = IPAddress.Parse(ip);
                IPEndPoint ipep = new IPEndPoint(ipAddr, port);

                m_strIP = ip;
                m_nPort = port;
                m_sockError = SocketError.Success;
                m_sockException = null;

                m_sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                m_sock.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
                m_sock.NoDelay = true;
                m_sock.SendBufferSize = 32768;
                m_sock.SendTimeout = 10000;
                m_sock.Blocking = true;
                m_sock.Connect(ipep);

                // The flag is cleared only after the connect succeeds, so the loops started below
                // do not exit at once after an earlier Close.
                m_bClosed = false;

                m_recvThread = new Thread(Recv);
                m_recvThread.Start();

                m_sendThread = new Thread(Send);
                m_sendThread.Start();
            }
            catch (SocketException except)
            {
                HandleException(except);
            }
        }

        /// <summary>
        /// The flag is set first so both loops end after their current pass. The socket is then
        /// shut down and both queues are emptied, which drops any messages not yet sent.
        /// </summary>
        public void Close()
        {
            m_bClosed = true;
            DoCloseSock();
        }

        /// <summary>
        /// Only queues the message; the send thread frames it and writes it on a later pass.
        /// Messages passed after Close are ignored.
        /// </summary>
        public void Send(NetMsg netMsg)
        {
            if (m_bClosed)
                return;

            lock (((ICollection)m_sendQueue).SyncRoot)
            {
                m_sendQueue.Enqueue(netMsg);
            }
        }

        /// <summary>
        /// Never blocks: returns the oldest decoded frame, or null when no frame is waiting or the
        /// stream is closed.
        /// </summary>
        public NetMsg GetMsg()
        {
            if (m_bClosed)
                return null;

            lock (((ICollection)m_recvQueue).SyncRoot)
            {
                if (m_recvQueue.Count <= 0)
                    return null;
                return m_recvQueue.Dequeue();
            }
        }

        /// <summary>
        /// Returns the stored error once and resets it to Success; after Close it always reports
        /// Success.
        /// </summary>
        public SocketError GetSockErrorCode()
        {
            if (m_bClosed)
                return SocketError.Success;

            SocketError error = m_sockError;
            m_sockError = SocketError.Success;
            return error;
        }

        /// <summary>
        /// Uses the same read-and-reset pattern as GetSockErrorCode, here for the stored exception.
        /// </summary>
        public SocketException GetSockExcept()
        {
            if (m_bClosed)
                return null;

            SocketException except = m_sockException;
            m_sockException = null;
            return except;
        }

        /// <summary>
        /// Empties both queues and zeroes both buffers under the same locks the worker threads use.
        /// It also resets the receive fill count, so a later connection does not start with a
        /// leftover partial frame.
        /// </summary>
        private void Clear()
        {
            m_sockError = SocketError.Success;
            m_sockException = null;
            lock (((ICollection)m_sendQueue).SyncRoot)
            {
                m_sendQueue.Clear();
            }
            lock (((ICollection)m_recvQueue).SyncRoot)
            {
                m_recvQueue.Clear();
            }
            lock (m_abyRecvBuf.SyncRoot)
            {
                m_nRecvUsedSize = 0;
                System.Array.Clear(m_abyRecvBuf, 0, m_abyRecvBuf.Length);
            }
            lock (m_abySendBuf.SyncRoot)
            {
                System.Array.Clear(m_abySendBuf, 0, m_abySendBuf.Length);
            }
        }

        /// <summary>
        /// Clear runs before the null check, so state is reset even when no socket was ever
        /// created.
        /// </summary>
        private void DoCloseSock()
        {
            Clear();
            if (m_sock == null)
                return;

            try
            {
                /*
                 * 这个函数在socket已关闭的情况下会抛异常
                 */
                m_sock.Shutdown(SocketShutdown.Both);
                m_sock.Close();
                m_sock = null;
                m_strIP = string.Empty;
                m_nPort = 0;
                m_sockError = SocketError.Success;
                m_sockException = null;
            }
            catch (SocketException except)
            {
                // Both branches only log, so the exception does not leave DoCloseSock.
                if (except.ErrorCode == 10058)
                {
                    Logger.LogError("close sock which is not connected");
                }
                else
                {
                    Logger.LogError("close error: " + except.ErrorCode);
                }

            }

            // These are reset again here because the catch path skips the resets inside the try
            // block.
            m_sockError = SocketError.Success;
            m_sockException = null;
        }

        /// <summary>
        /// Overwrites any earlier exception that was never read; only the latest one is kept.
        /// </summary>
        private void HandleException(SocketException except)
        {
            m_sockException = except;
        }

        /// <summary>
        /// Overwrites any earlier error that was never read, in the same way.
        /// </summary>
        private void HandleError(SocketError error)
        {
            m_sockError = error;
        }

        /// <summary>
        /// Body of the receive thread: on each pass it calls OnRecv only when the socket exists and
        /// reports connected, then sleeps one millisecond. Any exception is logged and the loop
        /// goes on, so only Close ends the thread.
        /// </summary>
        private void Recv()
        {
            Logger.Log("sock recv thread start...");
            while (!m_bClosed)
            {
                try
                {
                    long t = DateTime.Now.Ticks;
                    if (m_sock == null)
                    {
                        Logger.Log("sock is null by not close");
                    }
                    else if (!Connected)
                    {
                        Logger.LogWarning("sock disconnected by not close");
                    }
                    else
                    {
                        OnRecv();
                    }
                    t = DateTime.Now.Ticks - t;
                    int step = 1;
                    if (step > 0)
                        Thread.Sleep(step);
                }
                catch (Exception e)
                {
                    if (e is ThreadAbortException)
                        Logger.Log("recv thread abort");
                    else
                        UnityEngine.Debug.LogException(e);
                }
            }
            Logger.Log("sock recv thread end normally");
        }

        /// <summary>
        /// Parameterless overload used as the send thread's start method, separate from the public
        /// Send(NetMsg) that queues messages. It mirrors Recv but calls OnSend on each pass.
        /// </summary>
        private void Send()
        {
            Logger.Log("sock send thread start...");
            while (!m_bClosed)
            {
                try
                {
                    long t = DateTime.Now.Ticks;
                    if (m_sock == null)
                    {
                        Logger.Log("sock is null by not close");
                    }
                    else if (!Connected)
                    {
                        Logger.LogWarning("sock disconnected by not close");
                    }
                    else
                    {
                        OnSend();
                    }
                    t = DateTime.Now.Ticks - t;
                    int step = 1;
                    if (step > 0)
                        Thread.Sleep(step);
                }
                catch (Exception e)
                {
                    if (e is ThreadAbortException)
                        Logger.Log("send thread abort");
                    else
                        UnityEngine.Debug.LogException(e);
                }
            }
            Logger.Log("sock send thread end normally");
        }

        /// <summary>
        /// Reads at most one chunk per call, then decodes every complete frame now in the buffer.
        /// Poll waits up to 10 microseconds, and Receive writes after the m_nRecvUsedSize bytes
        /// already held, so it never writes past the end of the buffer.
        /// </summary>
        public virtual void OnRecv()
        {
            try
            {
                if (!m_sock.Poll(10, SelectMode.SelectRead))
                    return;

                int nReadSize = m_sock.Receive(m_abyRecvBuf, m_nRecvUsedSize, m_abyRecvBuf.Length - m_nRecvUsedSize, SocketFlags.None);
                // A zero-byte read means the peer has closed, so this call returns without
                // decoding.
                if (nReadSize == 0)
                {
                    Logger.LogWarning("read in disconnected sock");
                    return;
                }

                m_nRecvUsedSize += nReadSize;
            }
            catch (SocketException except)
            {
                // After Close, errors caused by tearing the socket down under this thread are only
                // logged. Otherwise the exception is stored for GetSockExcept, and decoding still
                // runs on the bytes already buffered.
                if (m_bClosed)
                {
                    //主动关闭时，线程退出导致的error
                    if (except.ErrorCode == 10004)
                        Logger.Log("recv data interrupted");
                    else if (except.ErrorCode == 10038)
                        Logger.Log("recv data in closed sock");
                    else
                        Logger.LogError("recv error: " + except.ErrorCode);
                }
                else
                {
                    HandleException(except);
                }
            }

            /**
             * 用来接受消息
             */
            while (true)
            {
                // Fewer than 4 bytes cannot yet hold the length prefix.
                if (m_nRecvUsedSize < 4)
                    break;

                // The length is read in host order and then swapped from network order, so it is
                // always treated as big-endian. For example, bytes 00 00 00 0C give 12, which is
                // an 8-byte header plus a 4-byte body.
                int nBodySize = System.BitConverter.ToInt32(m_abyRecvBuf, 0);
                //asume device order is little-endian
                int nAssumeBodySize = (int)IPAddress.NetworkToHostOrder(nBodySize);
                SysUtil.Assert(nAssumeBodySize > 0 && nAssumeBodySize <= 32768, "invalid len in recv pack");
                // A length below the 8-byte header, or above the 32768-byte buffer, cannot be a
                // whole frame. In that case all buffered bytes are discarded and MessageSize is
                // stored, so decoding starts again with whatever the next read delivers.
                if (nAssumeBodySize < 8 || nAssumeBodySize > m_abyRecvBuf.Length)
                {
                    Logger.LogError("invalid len in recv pack: " + nAssumeBodySize);
                    lock (m_abyRecvBuf.SyncRoot)
                    {
                        m_nRecvUsedSize = 0;
                    }
                    HandleError(SocketError.MessageSize);
                    break;
                }
                // The frame is only partly here; wait for more bytes on a later call.
                if (m_nRecvUsedSize < nAssumeBodySize)
                    break;

                // Bytes 4 to 7 hold the message ID and the body starts at byte 8, so the body is
                // the length minus 8 bytes. A length of exactly 8 gives an empty body.
                byte[] abyLenBuf = new byte[4];
                byte[] abyData = new byte[nAssumeBodySize - 8];
                lock (m_abyRecvBuf.SyncRoot)
                {
                    System.Array.Copy(m_abyRecvBuf, 4, abyLenBuf, 0, 4);
                    System.Array.Copy(m_abyRecvBuf, 8, abyData, 0, nAssumeBodySize - 8);
                }

                nBodySize = System.BitConverter.ToInt32(abyLenBuf, 0);
                int nMsgIndex = (int)IPAddress.NetworkToHostOrder(nBodySize);
                NetMsg recvMsg = new NetMsg(nMsgIndex, abyData);
                lock (((ICollection)m_recvQueue).SyncRoot)
                {
                    m_recvQueue.Enqueue(recvMsg);
                }

                // Moves the bytes of any next frame to the front of the buffer, since Array.Copy
                // handles overlapping ranges. For example, with 30 bytes held and a 12-byte frame,
                // 18 bytes remain and are copied from offset 12 to offset 0.
                lock (m_abyRecvBuf.SyncRoot)
                {
                    /**
                     *将剩余的内容拷到缓冲区前部
                     */
                    m_nRecvUsedSize -= nAssumeBodySize;
                    if (m_nRecvUsedSize > 0)
                    {
                        System.Array.Copy(m_abyRecvBuf, nAssumeBodySize, m_abyRecvBuf, 0, m_nRecvUsedSize);
                    }
                }
            }
        }

        /// <summary>
        /// Packs as many queued messages as fit in 32768 bytes into m_abySendBuf, each with the
        /// 8-byte header OnRecv expects. It then writes the whole batch, repeating Send until every
        /// byte has gone out.
        /// </summary>
        private void OnSend()
        {
            try
            {
                if (!m_sock.Poll(10, SelectMode.SelectWrite))
                    return;
            }
            catch (SocketException except)
            {
                if (m_bClosed)
                    Logger.LogError("send poll error: " + except.ErrorCode);
                else
                    HandleException(except);
            }

            int nCount = 0;
            int nSize = 0;
            while (true)
            {
                NetMsg netMsg = null;
                int nMsgLen = 0;
                lock (((ICollection)m_sendQueue).SyncRoot)
                {
                    if (m_sendQueue.Count <= 0)
                        break;

                    // Peek comes before Dequeue so that a message which would overflow the batch
                    // stays at the head for the next pass. For example, with 32000 bytes already
                    // packed, a 1000-byte body (1008 bytes framed) waits.
                    netMsg = m_sendQueue.Peek();
                    nMsgLen = 4 + 4 + netMsg.Buffer.Length;
                    if (nSize + nMsgLen > 32768)
                        break;
                    else
                        netMsg = m_sendQueue.Dequeue();
                }

                if (netMsg == null)
                    break;

                lock (m_abySendBuf.SyncRoot)
                {
                    // The length written includes the 8 header bytes, matching how OnRecv reads
                    // the prefix; both header fields are converted to network order.
                    int nLenHostOrder = IPAddress.HostToNetworkOrder(nMsgLen);
                    System.Array.Copy(System.BitConverter.GetBytes(nLenHostOrder), 0, m_abySendBuf, nSize, 4);
                    nLenHostOrder = IPAddress.HostToNetworkOrder(netMsg.ID);
                    System.Array.Copy(System.BitConverter.GetBytes(nLenHostOrder), 0, m_abySendBuf, nSize + 4, 4);
                    System.Array.Copy(netMsg.Buffer, 0, m_abySendBuf, nSize + 8, nMsgLen - 8);
                }
                nSize = nSize + nMsgLen;
                nCount++;
            }

            if (nSize > 0)
            {
                try
                {
                    int real = m_sock.Send(m_abySendBuf, 0, nSize, SocketFlags.None);

                    // Send can write fewer bytes than asked for, so the loop carries on from the
                    // offset already sent until all nSize bytes are out.
                    if (real < nSize)
                    {
                        int send = real;
                        while (send < nSize)
                        {
                            real = m_sock.Send(m_abySendBuf, send, nSize - send, SocketFlags.None);
                            send += real;
                        }
                    }
                }
                catch (SocketException e)
                {
                    if (m_bClosed)
                        Logger.LogError("send error: " + e.ErrorCode);
                    else
                        HandleException(e);
                }
            }
        }

    }

}
