/*
 * Holds a byte array and a length that are set separately. Nothing keeps Len within Buffer's size,
 * so callers must keep the two consistent.
 */
using System;

namespace LittleEmpire2.Base.NetWork
{
    class TempBuffer
    {
        private byte[] m_Buffer;
        private int m_iLen;
        public TempBuffer()
        {
            
        }

        public byte[] Buffer
        {
            get { return m_Buffer; }
            set { m_Buffer = value; }
        }

        public int Len
        {
            get { return m_iLen; }
            set { m_iLen = value; }
        }
    }
}
