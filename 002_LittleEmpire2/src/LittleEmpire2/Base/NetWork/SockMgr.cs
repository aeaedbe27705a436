/*
 * Declares a manager for StreamSock objects with start, shutdown, add, remove, send and receive
 * methods. Every body is empty, so each call returns at once with no effect.
 */
namespace LittleEmpire2.Base.NetWork
{
    class SockMgr
    {
        public SockMgr()
        {
           
        }

        public void Start()
        {

        }

        public void Shutdown()
        {

        }

        public void AddSock(StreamSock sock)
        {

        }

        public void RemoveSock(StreamSock sock)
        {

        }

        private void Recv()
        {

        }

        private void Send()
        {

        }
    }
}
