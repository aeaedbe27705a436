using com.zenmera.highlordserver.proto.rpc;
using LittleEmpire2.Base.NetWork;

namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    /// <summary>
    /// Requests that belong to no screen.
    /// </summary>
    public static class HttpGeneralSender
    {
        /// <summary>
        /// The periodic sync DataSysNet sends; the reply's common response carries whatever
        /// changed on the server meanwhile. HttpMgr shows no wait prompt for it.
        /// </summary>
        public static void SendSyncRequest()
        {
            PBSyncMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBSyncMessage>();

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action._sync;
            baseMessage.sync = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
        }
    }
}
