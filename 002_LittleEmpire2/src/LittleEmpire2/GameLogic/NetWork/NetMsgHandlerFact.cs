/*
 * Registers no network message handlers: Build takes a NetMsgMgr and leaves it unchanged.
 */
using LittleEmpire2.Base.NetWork;

namespace LittleEmpire2.GameLogic.NetWork
{
    class NetMsgHandlerFact
    {
        public static void Build(NetMsgMgr manager)
        {
        }
    }
}
