/*
 * Lists saved login accounts and starts a switch to one of them. Active asks InitAccounts to fill
 * the list. SelectAccount copies the chosen account's email and password into the local account
 * data system as temporary values and sets the login state to waiting for a server list for a
 * switched account. It then sends the server list request and closes the frame. Closing through
 * the message instead returns the user to the account login frame.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI
{
    class LoginedAccountListFrame : GUIFrame
    {
        public static LoginedAccountListFrame instance;

        public LoginedAccountListFrame(int iResID): base(iResID)
        {
            instance = this;
            cacheLayer = false;
        }

        internal override void RegisterHandlers(GUIMsgMgr msgManger)
        {
            base.RegisterHandlers(msgManger);

            msgManger.RegisterHandler(SysUtil.StringToHash("CloseLoginedAccountUI"), new GUIMsgMgr.GUIMsgHandler(HandleCloseMessage));
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgManager)
        {
            base.UnRegisterHandlers(msgManager);
            msgManager.UnRegisterHandler(SysUtil.StringToHash("CloseLoginedAccountUI"), new GUIMsgMgr.GUIMsgHandler(HandleCloseMessage));
        }

        void HandleCloseMessage(GUIMsg iMsg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.LoginedAccountList);
            // Only the close message pushes the login frame; SelectAccount closes the frame
            // without this push.
            App.Instance.GUIFrameMgr.PushAccountLoginFrame();
        }

        public void SelectAccount(com.zenmera.highlordserver.proto.view.PBViewUserAccount account)
        {
            // The cast result is not checked, so the local account data system must be registered
            // before an account is selected.
            DataSysLocalAccount dataSysLocalAccount = App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount) as DataSysLocalAccount;
            dataSysLocalAccount.tempEmail = account.email;
            dataSysLocalAccount.tempPassword = account.password;
            // The state is set before the request is sent, so it is already in place when the
            // reply arrives.
            LittleEmpire2.GameLogic.DataSystem.DataSysLocalAccount.loginState = LittleEmpire2.GameLogic.DataSystem.UserLoginState.eAskingServerListForSwitchedAccount;
            LittleEmpire2.GameLogic.HttpMsgSender.Http_Login_Sender.SendGetServerListRequest(account.email, account.password);
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.LoginedAccountList);
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("InitAccounts");
        }
    }
}
