/*
 * Account-login screen logic: while registered it listens for four hashed GUI message names, and
 * each handler either starts a login for a switched account or swaps this frame for another
 * screen. The login path writes the typed email and password into the local-account data system
 * and sets the shared static login state before it sends the server-list request, then hides this
 * frame. Closing instead restores the current server id from the last-login record and returns to
 * server selection.
 */
using UnityEngine;
using LittleEmpire2.Base;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.UI
{
    class AccountLoginFrame: GUIFrame
    {
        public AccountLoginFrame(int zorder): base(zorder)
        {
            // The constructor publishes itself through the static instance, so other code reaches
            // the most recently constructed frame.
            AccountLoginFrame.instance = this ; 
			mIsInitialized = false;
        }

        public static AccountLoginFrame instance; 
	
		// RegisterHandlers
		internal override void RegisterHandlers(GUIMsgMgr msgMgr)
		{
			base.RegisterHandlers(msgMgr); 
			msgMgr.RegisterHandler(SysUtil.StringToHash("AccountLogin"),
				HandleAccountLogin); 
			msgMgr.RegisterHandler(SysUtil.StringToHash("CloseAccountLogin"),
				HandleCloseAccountLogin); 
			msgMgr.RegisterHandler(SysUtil.StringToHash("OpenChangePassword"),
				HandleOpenChangePassword); 
			msgMgr.RegisterHandler(SysUtil.StringToHash("MoreAccounts"),
				HandleMoreAccounts); 
		}
		
		/// <summary>
		/// Unregistering mirrors RegisterHandlers name for name and delegate for delegate, so every
		/// subscription made there is removed.
		/// </summary>
		internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
		{
			base.UnRegisterHandlers(msgMgr);
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("AccountLogin"),
				HandleAccountLogin); 
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseAccountLogin"),
				HandleCloseAccountLogin); 
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("OpenChangePassword"),
				HandleOpenChangePassword); 
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("MoreAccounts"),
				HandleMoreAccounts); 
		}


        private void HandleAccountLogin(GUIMsg msg)
        {
            // Messages that are not an AccountLoginMsg are ignored without touching stored
            // credentials or sending anything.
            AccountLoginMsg loginMsg = msg as AccountLoginMsg;
            if (loginMsg == null)
            {
                return;
            }

            // The credentials are stored before the request so the server-list reply can be
            // matched to this switched account through loginState.
            DataSysLocalAccount dataAccount = App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount) as DataSysLocalAccount;
            dataAccount.tempEmail = loginMsg.Account ; 
            dataAccount.tempPassword = loginMsg.Password ;
            DataSysLocalAccount.loginState = UserLoginState.eAskingServerListForSwitchedAccount;

            Http_Login_Sender.SendGetServerListRequest(loginMsg.Account, loginMsg.Password); 

            // The frame hides right after the request is sent; the server-list reply is not
            // handled in this class.
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.AccountLogin); 
        }
        
        private void HandleCloseAccountLogin(GUIMsg msg)
        {
            DataSysLocalAccount dataAccount = App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount) as DataSysLocalAccount;
            // Cancelling resets currentLoginedServerId to the stored last-login server before the
            // server-select screen is activated.
            dataAccount.currentLoginedServerId = dataAccount.GetLastLoginServerID() ;

			// show server list frame  
			App.Instance.GUIFrameMgr.Active(GUIFrameID.ServerSelect); 
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.AccountLogin);
        }

		private void HandleOpenChangePassword(GUIMsg msg)
		{
            App.Instance.GUIFrameMgr.Active(GUIFrameID.AccountChangePassword); 
			App.Instance.GUIFrameMgr.DeActive(GUIFrameID.AccountLogin);
		}
		private void HandleMoreAccounts(GUIMsg msg)
		{
			// Both navigation handlers swap frames: this one hides the login frame first, while
			// the change-password handler activates its target first.
			App.Instance.GUIFrameMgr.DeActive(GUIFrameID.AccountLogin);
			App.Instance.GUIFrameMgr.Active(GUIFrameID.LoginedAccountList);
		}
    }
}
