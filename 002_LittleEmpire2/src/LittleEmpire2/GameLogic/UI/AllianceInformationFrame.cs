/*
 * Single-alliance view with a join button: the static allianceInfo is handed to the view's
 * InitAllianceInfo on each activation, and the join message sends a join request for that same
 * alliance's key.
 */
using UnityEngine;
using LittleEmpire2.Base;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.Conf;

namespace LittleEmpire2.GameLogic.UI
{
    class AllianceInformationFrame : GUIFrame
    {

        public static AllianceInformationFrame instance;

        /// <summary>
        /// Static and starting null; one value drives both the displayed details and the join
        /// target, so callers set it before activating the frame.
        /// </summary>
        public static com.zenmera.highlordserver.proto.view.PBViewAllianceSimple allianceInfo = null;

        public AllianceInformationFrame(int zorder)
            : base(zorder)
        {
            instance = this;
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);

            msgMgr.RegisterHandler(SysUtil.StringToHash("ApplyJoinAlliance"),
               HandleApplyJoinAlliance);
            msgMgr.RegisterHandler(SysUtil.StringToHash("AllianceApplyCloseMsg"),
               HandleAllianceApplyCloseMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);

            msgMgr.UnRegisterHandler(SysUtil.StringToHash("ApplyJoinAlliance"),
              HandleApplyJoinAlliance);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("AllianceApplyCloseMsg"),
               HandleAllianceApplyCloseMsg);
        }

        public override void Active()
        {
            base.Active();

            CallWapperFunction("InitAllianceInfo", allianceInfo);

       

        }

        private void HandleApplyJoinAlliance(GUIMsg msg)
        { 
            // The key is read from allianceInfo at click time, and the frame stays open after the
            // request.
            HttpAllianceSender.SendPBAllianceRequestJoinMessage(allianceInfo.key);
        }

        private void HandleAllianceApplyCloseMsg(GUIMsg msg)
        {
            // Closing only hides this frame.
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.AllianceInformation,false);
        }
    }
}
