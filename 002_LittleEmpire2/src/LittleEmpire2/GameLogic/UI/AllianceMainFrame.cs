/*
 * Main screen of the player's alliance: activation runs the view's InitAllianceInformation and
 * requests alliance mails, and the registered messages open the donate frame, request the
 * applicant list, or raise the shared common dialog for level-up, quit and science upgrade. A
 * confirmation goes through CommonDialogFrame.instance: the dialog frame is activated, its message
 * text is set, and a callback is added to its OnDialogConfirm event. Each callback returns when
 * not confirmed; on OK it sends the matching request or runs the view's upgrade, then hides the
 * dialog. Quit also sets the static mQuit flag before sending.
 */
using LittleEmpire2.Base;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    internal class AllianceMainFrame : GUIFrame
    {
        public static AllianceMainFrame instance;
        /// <summary>
        /// Static, so the chosen index is shared across instances and by other code.
        /// </summary>
        public static int skillIndex;
        /// <summary>
        /// Starts false; within this class it is only ever set to true, by a confirmed quit.
        /// </summary>
        public static bool mQuit;

        public AllianceMainFrame(int zorder) : base(zorder)
        {
            instance = this;
        }
       
        /// <summary>
        /// Each registered name is removed again in UnRegisterHandlers with the same delegate.
        /// </summary>
        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("AllianceMainCloseMsg"),
                HandleCloseMessage);
            msgMgr.RegisterHandler(SysUtil.StringToHash("AllianceLevelUp"),
                HandleAllianceLevelUpMessage);
            msgMgr.RegisterHandler(SysUtil.StringToHash("AllianceOpenApplyList"),
                HandleAllianceOpenApplyListMessage);
            msgMgr.RegisterHandler(SysUtil.StringToHash("AllianceAnnouncementModify"),
                HandleAllianceAnnouncementModifyMessage);
            msgMgr.RegisterHandler(SysUtil.StringToHash("AllianceDonate"),
                HandleAllianceDonateMessage);
            msgMgr.RegisterHandler(SysUtil.StringToHash("AllianceQuit"),
                HandleAllianceQuitMessage);
            msgMgr.RegisterHandler(SysUtil.StringToHash("AllianceScienceUpgrade"), 
                HandleAllianceScienceUpgradeMessage);
            msgMgr.RegisterHandler(SysUtil.StringToHash("AllianceScienceResearch"),
                HandleAllianceScienceResearchMessage);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("AllianceMainCloseMsg"),
                HandleCloseMessage);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("AllianceLevelUp"),
                HandleAllianceLevelUpMessage);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("AllianceOpenApplyList"),
               HandleAllianceOpenApplyListMessage);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("AllianceAnnouncementModify"),
                HandleAllianceAnnouncementModifyMessage);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("AllianceDonate"),
                HandleAllianceDonateMessage);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("AllianceQuit"),
                HandleAllianceQuitMessage);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("AllianceScienceUpgrade"),
                HandleAllianceScienceUpgradeMessage);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("AllianceScienceResearch"),
                HandleAllianceScienceResearchMessage);
        }

        public override void Active()
        {
            base.Active();
            // Both steps run on every activation, so reopening the frame reinitializes the view
            // and requests the mails again.
            CallWapperFunction("InitAllianceInformation", null);

            HttpAllianceSender.SendPBAllianceGetMailsMessage(); 
        }

        private void HandleCloseMessage(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.AllianceMain);
        }

        private void HandleAllianceLevelUpMessage(GUIMsg msg)
        {         
            // The dialog frame is activated before its fields are set, so
            // CommonDialogFrame.instance must already exist at this point.
            App.Instance.GUIFrameMgr.Active(GUIFrameID.CommonDialog);
         
            CommonDialogFrame.instance.message = "Are you sure to cost 9999999 $ ?";
            CommonDialogFrame.instance.ShowCancelButton = true;
            CommonDialogFrame.instance.OnDialogConfirm += new DialogEventHandler(ScienceUpgradeDialogConfirm);
        }

        private void HandleAllianceOpenApplyListMessage(GUIMsg msg)
        {
            // request the complete list 
            HttpAllianceSender.SendPBAllianceGetApplicantsMessage();
           
        }

        private void HandleAllianceAnnouncementModifyMessage(GUIMsg msg)
        {
            
        }

        private void HandleAllianceDonateMessage(GUIMsg msg)
        {
            // The donate frame opens without hiding this main frame.
            App.Instance.GUIFrameMgr.Active(GUIFrameID.AllianceDonate);
        }

        private void HandleAllianceQuitMessage(GUIMsg msg)
        {
            // Quit uses the same dialog sequence as level-up: activate, set the text, show the
            // cancel button, then attach the confirm callback.
            App.Instance.GUIFrameMgr.Active(GUIFrameID.CommonDialog);

            CommonDialogFrame.instance.message = "Are you sure to Quit Alliance ?";
            CommonDialogFrame.instance.ShowCancelButton = true;
            CommonDialogFrame.instance.OnDialogConfirm += new DialogEventHandler(AllianceQuitDialogConfirm);
        }

        private void HandleAllianceScienceUpgradeMessage(GUIMsg msg)
        {  
            App.Instance.GUIFrameMgr.Active(GUIFrameID.CommonDialog);
            CommonDialogFrame.instance.message = "Are you sure to cost 9999999 $ ?";            
            CommonDialogFrame.instance.OnDialogConfirm += new DialogEventHandler(AllianceScienceUpgradeDialogConfirm);

        }

        private void HandleAllianceScienceResearchMessage(GUIMsg msg)
        {

        }

        /// <summary>
        /// On OK sends the current alliance level, read from the user data (Cancel only closes).
        /// </summary>
        void ScienceUpgradeDialogConfirm(bool ok)
        {
            if (!ok) return;
            DataSysUser data = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
          
            // The level is read from data.user.allianceSimple when OK is pressed, not when the
            // dialog opened.
            HttpAllianceSender.SendPBAllianceLevelUpMessage(data.user.allianceSimple.level);
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.CommonDialog);
        }

        /// <summary>
        /// On OK the view upgrades its chosen science, as its Learn button does (Cancel only closes).
        /// </summary>
        void AllianceScienceUpgradeDialogConfirm(bool ok)
        {
            if (!ok) return;
            // Confirmation hands the upgrade to the view through AllianceScienceUpgrade before the
            // dialog is hidden.
            CallWapperFunction("AllianceScienceUpgrade", null);
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.CommonDialog);
        }

        /// <summary>
        /// Quitting is sent as dismissing the player's own member id, and mQuit is set first so
        /// later code can tell a self-quit from other removals. Cancel only closes the dialog.
        /// </summary>
        void AllianceQuitDialogConfirm(bool ok)
        {
            if (!ok) return;
            mQuit = true;
            DataSysUser data = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;

            // The member id sent is the player's own userInfo.id, read at confirm time.
            HttpAllianceSender.SendPBAllianceDismissMemberMessage(data.user.userInfo.id);
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.CommonDialog);
        }
    }
}
