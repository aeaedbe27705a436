/*
 * Passes a sync message's common response to CommonResponseHandle.Handle only when the response
 * reports success; otherwise nothing is applied.
 */
using com.zenmera.highlordserver.proto.rpc;

namespace LittleEmpire2.GameLogic.HttpMsgHandle
{
    public static class HttpGeneralHandler
    {

        public static void HandleSyncRequest(PBBaseMessage receivedMessage)
        {
            if (receivedMessage.sync.commonResponse.success)
            {
                CommonResponseHandle.Handle(receivedMessage.sync.commonResponse);
            }
        }
    }
}
