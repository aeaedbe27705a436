/*
 * Alliance applicant list screen: the static applyLists holds the applicants, activation asks the
 * view to run InitApplyList, and the delete-all message sends one deny request per applicant id.
 * Closing hides the frame, and nothing in this class adds to or clears applyLists.
 */
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2.Base;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.Conf;

namespace LittleEmpire2.GameLogic.UI
{
    class AllianceApplyListFrame : GUIFrame
    {
        public static AllianceApplyListFrame instance = null;
        /// <summary>
        /// Static, so it is shared and outlives any one frame instance; it starts empty, and with
        /// no entries delete-all sends no requests.
        /// </summary>
        public static List<com.zenmera.highlordserver.proto.view.PBViewUserSimple> applyLists = new List<com.zenmera.highlordserver.proto.view.PBViewUserSimple>();

        public AllianceApplyListFrame(int zorder)
            : base(zorder)
        {
            instance = this;
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CloseAllianceApplyList"), HandleClose);
            msgMgr.RegisterHandler(SysUtil.StringToHash("DeleteAllApplysForAlliance"), HandleDeleteAll);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseAllianceApplyList"),
            HandleClose);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("DeleteAllApplysForAlliance"),
            HandleDeleteAll);
        }

        public override void Active()
        {
            base.Active();  
           
            // After base activation the view runs InitApplyList with no argument, on every
            // activation.
            CallWapperFunction("InitApplyList", null);

        }

        private void HandleClose(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.AllianceApplyList);
        }

        private void HandleDeleteAll(GUIMsg msg)
        {
            foreach (com.zenmera.highlordserver.proto.view.PBViewUserSimple  applyInfor in applyLists)
            {              
                // One request per applicant: with three entries, three deny requests go out, and
                // the list itself is left unchanged by this loop.
                HttpAllianceSender.SendPBAllianceDenyRequestMessage(applyInfor.id);      
            }
        }

    }
}
