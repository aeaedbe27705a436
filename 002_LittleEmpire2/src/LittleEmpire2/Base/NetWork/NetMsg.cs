/*
 * Pairs a message id with its payload bytes. A null payload becomes an empty array, so Buffer is
 * never null, and a non-null array from the caller is stored as the same reference.
 */
using System;

namespace LittleEmpire2.Base.NetWork
{
    public class NetMsg
    {
        private int m_iID;
        private Byte[] m_Buffer;
        public NetMsg(int id, Byte[] buffer)
        {
            m_iID = id;
            if (buffer == null)
            {
                m_Buffer = new Byte[0];
            }
            else
            {
                m_Buffer = buffer;
            }
        }

        public int ID
        {
            get { return m_iID; }
        }

        public Byte[] Buffer
        {
            get { return m_Buffer; }
        }
    }

}
