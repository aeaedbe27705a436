using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Arena challenge screen, opened from the arena: it asks the server for opponents on open
    /// and starts a fight with the one picked.
    /// </summary>
    class ChallengeFrame : GUIFrame
    {
        public ChallengeFrame(int frameID) : base(frameID)
        {
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("ChallengeFightMsg"), HandleChallengeFightMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CloseChallengeMsg"), HandleCloseChallengeMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("ChallengeFightMsg"), HandleChallengeFightMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseChallengeMsg"), HandleCloseChallengeMsg);
        }

        public override void Active()
        {
            base.Active();
            HttpPvpSender.SendFindPVPOpponentRequset();
        }

        /// <summary>
        /// The button carries the opponent's user id in its long parameter.
        /// </summary>
        private void HandleChallengeFightMsg(GUIMsg msg)
        {
            QuickParamMsg paramMsg = msg as QuickParamMsg;
            if (paramMsg == null || paramMsg.LongParam == 0)
            {
                return;
            }
            HttpPvpSender.SendArenaPVPFightRequset(paramMsg.LongParam);
        }

        /// <summary>
        /// Goes back to the arena it was opened from.
        /// </summary>
        private void HandleCloseChallengeMsg(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.Challenge, false);
            App.Instance.GUIFrameMgr.Active(GUIFrameID.Arena);
        }
    }
}
