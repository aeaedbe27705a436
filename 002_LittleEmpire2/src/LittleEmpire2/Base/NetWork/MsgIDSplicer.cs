/*
 * Packs two 16-bit ids into one int with httpId in the high half: 2 and 5 give 131077.
 */
using System;

namespace LittleEmpire2.Base.NetWork
{
    class MsgIDSplicer
    {
        public static Int32 Splice(Int16 httpId, Int16 wrapId)
        {
            return (httpId << 16) | wrapId;
        }
    }
}
