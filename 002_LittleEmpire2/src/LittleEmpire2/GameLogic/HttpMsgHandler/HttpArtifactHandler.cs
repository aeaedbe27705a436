/*
 * Sends the artifact enhance reply to one settable callback. On success, the common response is
 * applied first and the callback gets the message. On failure, the error is shown and the callback
 * gets null, which lets the caller tell the two apart.
 */
using LittleEmpire2.GameLogic.HttpMsgHandle;
using LittleEmpire2.GameLogic.UI;
using com.zenmera.highlordserver.proto.rpc;
using com.zenmera.highlordserver.proto.view;


namespace LittleEmpire2.GameLogic.HttpMsgHandler
{
    public static class HttpArtifactHandler
    {
        public delegate void EnhanceCallbackDelegate(PBArtifactEnhanceMessage response);
        /// <summary>
        /// Plain assignment, so only one callback is held at a time; setting a new one replaces the
        /// old.
        /// </summary>
        public static EnhanceCallbackDelegate EnhanceCallback = null;

        public static void HandleArtifactEnhanceResponse(PBBaseMessage baseMsg)
        {
            PBArtifactEnhanceMessage message = baseMsg.artifactEnhance;
            if (message.commonResponse.success == true)
            {
                CommonResponseHandle.Handle(message.commonResponse);
                if (EnhanceCallback != null)
                {
                    EnhanceCallback(message);
                }
            }
            else
            {
                Logger.Log("error code:" + message.commonResponse.error);

                UICommon.ShowNetErrorCode(message.commonResponse.error);

                if (EnhanceCallback != null)
                {
                    EnhanceCallback(null);
                }
            }
        }

    }
}
