/*
 * Shows a single battle report. The caller sets ri, and fromFavorites where needed, before
 * activation, because Active passes ri to the wrapper's SetReportItem. The close button message
 * deactivates the frame by its FrameID.
 */
using System;
using UnityEngine;
using Object = System.Object;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;

namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    public class BattleReportFrame : GUIFrame
    {
        public ReportItem ri;
        /// <summary>
        /// True when the report was opened from the favourites folder.
        /// </summary>
        public bool fromFavorites;
        public bool bHaveBattleReportDetailInfo = false;

        public BattleReportFrame(int winid ):base(winid)
        {
            isLevelFrame = true; 
        }
        
        internal override void RegisterHandlers(GUIMsgMgr msgmgr)
        {
            base.RegisterHandlers(msgmgr);
            msgmgr.RegisterHandler(SysUtil.StringToHash("OnBRCloseBtn"), OnBRCloseBtn);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgmgr)
        {
            // Unregistering runs in reverse order of registration: this frame's own handler is
            // removed first, then the base handlers.
            msgmgr.UnRegisterHandler(SysUtil.StringToHash("OnBRCloseBtn"), OnBRCloseBtn);
            base.UnRegisterHandlers(msgmgr);
        }

        void OnBRCloseBtn(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(FrameID, false);
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("SetReportItem", ri);
        }
    }
}
