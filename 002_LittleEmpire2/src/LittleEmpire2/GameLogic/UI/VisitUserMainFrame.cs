/*
 * Handles the main screen shown while visiting another user. Four button messages are bound by
 * hash: close sends a visit request for the locally stored last logged-in account and closes the
 * frame, hero and interaction open their own frames, and fight does nothing. CreateState and
 * NormalState hide or show the same eight buttons under Camera/Anchor/Panel.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.UI
{
    internal class VisitUserMainFrame : GUIFrame
    {
        public VisitUserMainFrame(int msgLevel) : base(msgLevel)
        {
            // Each construction overwrites the static Instance, so it refers to the latest frame.
            VisitUserMainFrame.Instance = this;
        }

        public static VisitUserMainFrame Instance = null;

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);

            // Handlers are keyed by SysUtil.StringToHash of these strings, so unregistering must
            // use the same strings.
            msgMgr.RegisterHandler(SysUtil.StringToHash("VisitUserCloseMsg"), HandleVisitUserCloseMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("VisitUserFightMsg"), HandleVisitUserFightMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("VisitUserHeroMsg"), HandleVisitUserHeroMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("VisitUserInteractionMsg"), HandleVisitUserInteractionMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("VisitUserCloseMsg"), HandleVisitUserCloseMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("VisitUserFightMsg"), HandleVisitUserFightMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("VisitUserHeroMsg"), HandleVisitUserHeroMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("VisitUserInteractionMsg"), HandleVisitUserInteractionMsg);
        }

        private void HandleVisitUserCloseMsg(GUIMsg guiMsg)
        {
            // The frame closes before the request is sent, and the visit targets the account id
            // stored as last logged in.
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.VisitUserMain, false);
            DataSysLocalAccount localAccount = App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount) as DataSysLocalAccount;
            HttpSocialSender.SendVisitUserRequset(localAccount.GetLastLoginedAccountID());
        }

        /// <summary>
        /// Registered so the fight button message has a handler, but it takes no action.
        /// </summary>
        private void HandleVisitUserFightMsg(GUIMsg guiMsg)
        {
            // do nothing
        }

        private void HandleVisitUserHeroMsg(GUIMsg guiMsg)
        {
            App.Instance.GUIFrameMgr.Active(GUIFrameID.FightHero);
        }

        private void HandleVisitUserInteractionMsg(GUIMsg guiMsg)
        {
            App.Instance.GUIFrameMgr.Active(GUIFrameID.PlayerInteraction);
        }

        /// <summary>
        /// Hides the eight buttons; each path must exist under RootObject, since Transform.Find
        /// returns null for a missing child and the following SetActive call would then throw.
        /// </summary>
        public void CreateState()
        {
            var buttonCreate = RootObject.transform.Find("Camera/Anchor/Panel/ButtonCreate");
            buttonCreate.gameObject.SetActive(false);
            var buttonFriends = RootObject.transform.Find("Camera/Anchor/Panel/ButtonFriends");
            buttonFriends.gameObject.SetActive(false);
            var buttonHero = RootObject.transform.Find("Camera/Anchor/Panel/ButtonHero");
            buttonHero.gameObject.SetActive(false);
            // The child is named ButtonInventroy in the hierarchy, and the lookup must match that
            // spelling.
            var buttonInventroy = RootObject.transform.Find("Camera/Anchor/Panel/ButtonInventroy");
            buttonInventroy.gameObject.SetActive(false);
            var buttonMail = RootObject.transform.Find("Camera/Anchor/Panel/ButtonMail");
            buttonMail.gameObject.SetActive(false);
            var buttonSetting = RootObject.transform.Find("Camera/Anchor/Panel/ButtonSetting");
            buttonSetting.gameObject.SetActive(false);
            var buttonShop = RootObject.transform.Find("Camera/Anchor/Panel/ButtonShop");
            buttonShop.gameObject.SetActive(false);
            var buttonTask = RootObject.transform.Find("Camera/Anchor/Panel/ButtonTask");
            buttonTask.gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows the same eight buttons CreateState hides, looking each one up again by path on
        /// every call.
        /// </summary>
        public void NormalState()
        {
            var buttonCreate = RootObject.transform.Find("Camera/Anchor/Panel/ButtonCreate");
            buttonCreate.gameObject.SetActive(true);
            var buttonFriends = RootObject.transform.Find("Camera/Anchor/Panel/ButtonFriends");
            buttonFriends.gameObject.SetActive(true);
            var buttonHero = RootObject.transform.Find("Camera/Anchor/Panel/ButtonHero");
            buttonHero.gameObject.SetActive(true);
            var buttonInventroy = RootObject.transform.Find("Camera/Anchor/Panel/ButtonInventroy");
            buttonInventroy.gameObject.SetActive(true);
            var buttonMail = RootObject.transform.Find("Camera/Anchor/Panel/ButtonMail");
            buttonMail.gameObject.SetActive(true);
            var buttonSetting = RootObject.transform.Find("Camera/Anchor/Panel/ButtonSetting");
            buttonSetting.gameObject.SetActive(true);
            var buttonShop = RootObject.transform.Find("Camera/Anchor/Panel/ButtonShop");
            buttonShop.gameObject.SetActive(true);
            var buttonTask = RootObject.transform.Find("Camera/Anchor/Panel/ButtonTask");
            buttonTask.gameObject.SetActive(true);
        }
    }
}
