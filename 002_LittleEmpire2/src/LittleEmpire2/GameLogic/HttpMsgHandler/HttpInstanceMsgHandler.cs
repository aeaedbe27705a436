/*
 * Routes three server responses, for star chest opening, challenge reset and sweep, to callbacks
 * that callers assign to public static delegate fields. On success, each Handle method applies the
 * common response and passes the typed message to its callback; on failure, it passes null. The
 * reset and sweep callbacks are set to null after they are invoked, so each assignment fires once.
 * The chest callback stays assigned across responses. A chest failure also shows the error code,
 * while reset and sweep failures only log it.
 */
using com.zenmera.highlordserver.proto.rpc;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgHandle;

namespace LittleEmpire2.GameLogic.HttpMsgHandler
{
    public static class HttpInstanceMsgHandler
    {
        #region 请求类型

        /// <summary>
        /// 星级宝箱开启
        /// </summary>
        public static InstanceChestOpenHandler OpenStarChestRequestHandler;

        /// <summary>
        /// 挑战重置
        /// </summary>
        public static InstanceChallengeResetHandler ChallengeResetRequestHandler;

        /// <summary>
        /// 扫荡
        /// </summary>
        public static InstanceSweepHandler SweepRequestHandler;

        #endregion 请求类型

        #region 响应类型

        /// <summary>
        /// Implementations receive the message on success and null on failure, so they must check
        /// for null before using it.
        /// </summary>
        public delegate void InstanceChestOpenHandler(PBStarChestOpenMessage starChestMessage);

        public delegate void InstanceChallengeResetHandler(PBInstanceResetMessage resetMessage);

        public delegate void InstanceSweepHandler(PBInstanceSweepMessage sweepMessage);

        #endregion 响应类型

        #region Http响应

        public static void HandleStarChestOpenRequest(PBBaseMessage msg)
        {
            PBStarChestOpenMessage starChestMessage = msg.starChestOpen;
            if (starChestMessage.commonResponse.success)
            {
                CommonResponseHandle.Handle(starChestMessage.commonResponse);
                // The chest callback is not cleared here or on failure, so one assignment serves
                // every later chest response.
                if (OpenStarChestRequestHandler != null)
                    OpenStarChestRequestHandler(starChestMessage);
            }
            else
            {
                Logger.Log("error code:" + starChestMessage.commonResponse.error);
                LittleEmpire2.GameLogic.UI.UICommon.ShowNetErrorCode(starChestMessage.commonResponse.error);
                // The chest failure path both shows the error code and calls the callback with
                // null.
                if (OpenStarChestRequestHandler != null)
                    OpenStarChestRequestHandler(null);
            }
        }

        public static void HandleChallengeResetRequest(PBBaseMessage msg)
        {
            PBInstanceResetMessage resetMessage = msg.instanceReset;
            if (resetMessage.commonResponse.success)
            {
                CommonResponseHandle.Handle(resetMessage.commonResponse);
                if (ChallengeResetRequestHandler != null)
                {
                    ChallengeResetRequestHandler(resetMessage);
                    // The field is cleared after the call returns, so a delegate assigned during
                    // the callback itself is discarded.
                    ChallengeResetRequestHandler = null;
                }
            }
            else
            {
                Logger.Log("Error code: " + resetMessage.commonResponse.error);
                // On failure the callback receives null and is then cleared the same way as on
                // success.
                if (ChallengeResetRequestHandler != null)
                {
                    ChallengeResetRequestHandler(null);
                    ChallengeResetRequestHandler = null;
                }
            }
        }

        public static void HandleSweepRequest(PBBaseMessage msg)
        {
            PBInstanceSweepMessage sweepMessage = msg.instanceSweep;
            if (sweepMessage.commonResponse.success)
            {
                CommonResponseHandle.Handle(sweepMessage.commonResponse);
                if (SweepRequestHandler != null)
                {
                    SweepRequestHandler(sweepMessage);
                    // The sweep field is cleared after invocation, just like the reset field, so a
                    // callback assigned once sees only one sweep response.
                    SweepRequestHandler = null;
                }
            }
            else
            {
                Logger.Log("Error code: " + sweepMessage.commonResponse.error);
                if (SweepRequestHandler != null)
                {
                    SweepRequestHandler(null);
                    // On a failed sweep the callback gets null and the field is cleared; no error
                    // code is shown, only logged.
                    SweepRequestHandler = null;
                }
            }
        }

        #endregion Http响应
    }
}
