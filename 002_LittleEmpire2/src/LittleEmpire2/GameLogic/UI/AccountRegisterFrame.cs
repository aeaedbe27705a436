/*
 * Registration screen logic: a RegisterAccount message carrying an AccountLoginMsg completes
 * registration for the last-logged-in user account, sending the typed account and password
 * together with that account's last server id. CloseRegisterAccount only hides the frame.
 */
using UnityEngine;
using LittleEmpire2.Base;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
 
namespace LittleEmpire2.GameLogic.UI
{
    class AccountRegisterFrame: GUIFrame
    {
        public AccountRegisterFrame(int zorder): base(zorder)
        {
            AccountRegisterFrame.instance = this ; 
        }

        public static AccountRegisterFrame instance; 

		// RegisterHandlers
		internal override void RegisterHandlers(GUIMsgMgr msgMgr)
		{
			base.RegisterHandlers(msgMgr); 
			msgMgr.RegisterHandler(SysUtil.StringToHash("RegisterAccount"),
				HandleRegisterAccount); 
			msgMgr.RegisterHandler(SysUtil.StringToHash("CloseRegisterAccount"),
				HandleCloseRegisterAccount); 
		}
		
		internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
		{
			base.UnRegisterHandlers(msgMgr);
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("RegisterAccount"),
				HandleRegisterAccount); 
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseRegisterAccount"),
				HandleCloseRegisterAccount); 
		}

		void HandleRegisterAccount(GUIMsg msg)
		{
            // Register messages reuse the login message type; any other message type is dropped.
            AccountLoginMsg loginMsg = msg as AccountLoginMsg;
            if (loginMsg == null)
            {
                return;
            }

            DataSysLocalAccount dataAccount = App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount) as DataSysLocalAccount;
            // The account being completed is the last-login one, and its lastServerId is what goes
            // into the request.
            com.zenmera.highlordserver.proto.view.PBViewUserAccount selectedUser = dataAccount.GetLastLoginUserAccount() ; 
            // Only the password is cached in tempPassword here, while the login handler also
            // caches the email; this frame stays open after sending.
            dataAccount.tempPassword = loginMsg.Password ;

            Http_Login_Sender.SendCompleteRegisterRequest(loginMsg.Account, loginMsg.Password, selectedUser.lastServerId);
		}

		void HandleCloseRegisterAccount(GUIMsg msg)
		{
			App.Instance.GUIFrameMgr.DeActive(GUIFrameID.AccountRegister);
        }
    }
}
