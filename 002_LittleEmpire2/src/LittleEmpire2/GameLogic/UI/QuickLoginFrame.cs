/*
 * Fills the quick-login screen and sends the login request, with both steps steered by the static
 * DataSysLocalAccount.loginState. Active picks one of three fill methods and advances two kinds of
 * state. eSwitchedAccountHaveLocalRecord and eHaveToSetNewAccountServerList become
 * eLoginWithCatchedData, and eLocalAccountSwitchServer becomes eLoginOldAccountWithSwitchedServer.
 * HandleQuickLogin then sends the request that matches the advanced state. The other buttons hand
 * over to account login, server select or a server-list request and close this frame.
 */
using LittleEmpire2.GameLogic.HttpMsgSender;

using LittleEmpire2.Base.Util;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// The login screen for a saved account. The static loginState decides which account
    /// details are shown and how the login request is sent. Active moves it forward to the matching
    /// login state.
    /// </summary>
    class QuickLoginFrame : GUIFrame
    {
        
        /// <summary>
        /// Assigned in the constructor, so it refers to the most recently built frame.
        /// </summary>
        public static QuickLoginFrame instance;

        public int showType = 0;

        public QuickLoginFrame(int id)
            : base(id)
        {

            instance = this;
            // Marked non-modal, and not set as a popup.
            this.isModal = false;            
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("QuickLogin"),HandleQuickLogin);
            msgMgr.RegisterHandler(SysUtil.StringToHash("OpenAccountLogin"), HandleOpenAccountLogin);
            msgMgr.RegisterHandler(SysUtil.StringToHash("OpenServerList"), HandleOpenServerList);
            msgMgr.RegisterHandler(SysUtil.StringToHash("DeleteLocalAccount"), HandleDeleteLocalAccount);
            msgMgr.RegisterHandler(SysUtil.StringToHash("GoToForum"), HandleGoToForum);
        }

        
        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("QuickLogin"), HandleQuickLogin);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("OpenAccountLogin"), HandleOpenAccountLogin);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("OpenServerList"), HandleOpenServerList);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("DeleteLocalAccount"), HandleDeleteLocalAccount);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("GoToForum"), HandleGoToForum);
        }

        

        private void HandleQuickLogin(GUIMsg msg)
        {
            DataSysLocalAccount dataSysAccount = (DataSysLocalAccount)App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount);        
            // eLoginWithCatchedData logs in with the static loginedEmail, the temporary password
            // and the current server id. eLoginOldAccountWithSwitchedServer logs in from local
            // data with the current server id. Any other state, including one that Active left
            // unchanged, uses plain local data.
            if (DataSysLocalAccount.loginState == UserLoginState.eLoginWithCatchedData)
            {
                Http_Login_Sender.SendLoginRequest(DataSysLocalAccount.loginedEmail, dataSysAccount.tempPassword, dataSysAccount.currentLoginedServerId);
            }
            else if (DataSysLocalAccount.loginState == UserLoginState.eLoginOldAccountWithSwitchedServer)
            {
                Http_Login_Sender.SendLoginRequestByLocalData_ServerIDSwitched(dataSysAccount.currentLoginedServerId);
            }
            else
            {
                Http_Login_Sender.SendLoginRequestByLocalData();
            }
            
        }

        private void HandleOpenAccountLogin(GUIMsg msg)
        {
            // The account login frame is pushed before this frame closes.
            App.Instance.GUIFrameMgr.PushAccountLoginFrame();
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.QuickLogin);
        }
        private void HandleOpenServerList(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.Active(GUIFrameID.ServerSelect);
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.QuickLogin);
        }       
        private void HandleDeleteLocalAccount(GUIMsg msg)
        {
            
            DataSysLocalAccount dataSysAccount = (DataSysLocalAccount)App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount);    
            // The state is set before the server-list request is sent, so it already holds
            // eAskingServerListForSwitchedAccount when the request is made; this frame closes
            // afterwards.
            DataSysLocalAccount.loginState = UserLoginState.eAskingServerListForSwitchedAccount;
            Http_Login_Sender.SendNewUserGetServerListRequest();

            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.QuickLogin);            
        }
        private void HandleGoToForum(GUIMsg msg)
        {
        }        

        public override void Active()
        {
            base.Active();
            DataSysLocalAccount dataSysAccount = (DataSysLocalAccount)App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount);
            // Both states need the cached account, and the state advances only when that account
            // is present. E.g. eHaveToSetNewAccountServerList with no cached info logs an error
            // and leaves the state as it was, so a later quick login falls to the local-data
            // branch of HandleQuickLogin.
            if (DataSysLocalAccount.loginState == UserLoginState.eSwitchedAccountHaveLocalRecord 
                || DataSysLocalAccount.loginState == UserLoginState.eHaveToSetNewAccountServerList)
            {
                if (dataSysAccount.tempLocalAccountInfo != null)
                {
                    InitUIWithCatchedAccountData();
                    DataSysLocalAccount.loginState = UserLoginState.eLoginWithCatchedData;
                }
                else
                {
                    Logger.LogError("DataSysLocalAccount.tempLocalAccountInfo is null!!!");
                }
            }
            else if(DataSysLocalAccount.loginState == UserLoginState.eLocalAccountSwitchServer)
            {
                InitUIWithNewServerID();
                DataSysLocalAccount.loginState = UserLoginState.eLoginOldAccountWithSwitchedServer;
            }
            else
            {
                // Every other state fills the view from the local record and leaves loginState
                // unchanged.
                InitUIWithLocalRecordData();
            }
        }

        public void InitUIforNewUser()
        {

        }

        private void InitUIWithNewServerID()
        {
            // The account field is cleared in both branches. The user name comes from the server
            // info for currentLoginedServerId, or is blank when none is found, and the server name
            // comes from that same id.
            DataSysLocalAccount dataSysAccount = (DataSysLocalAccount)App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount);
            PBViewUserServerInfo userInfo = dataSysAccount.GetServerUserInfoByServerID(dataSysAccount.currentLoginedServerId);
            if (userInfo != null)
            {                
                CallWapperFunction("SetUserAccount", string.Empty);
                CallWapperFunction("SetUserName", userInfo.userName);
                CallWapperFunction("SetServerName", GetServerNameByID(dataSysAccount.currentLoginedServerId));
            }
            else
            {               
                CallWapperFunction("SetUserAccount", string.Empty);
                CallWapperFunction("SetUserName", string.Empty);
                CallWapperFunction("SetServerName", GetServerNameByID(dataSysAccount.currentLoginedServerId));
            }
        }


        private void InitUIWithLocalRecordData()
        {
            DataSysLocalAccount dataSysAccount = (DataSysLocalAccount)App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount);
            PBViewUserAccount userAccount = dataSysAccount.GetLastLoginUserAccount();
            PBViewUserServerInfo userInfo = dataSysAccount.GetServerUserInfoByServerID(dataSysAccount.currentLoginedServerId);
            // The user name is looked up by currentLoginedServerId, but the server name comes from
            // lastServerId. These can differ.
            if (userAccount != null)
            {
                // An account whose registration is not finished shows an empty account field
                // instead of its email.
                if (userAccount.reg_finished)
                {
                    CallWapperFunction("SetUserAccount", userAccount.email);
                }
                else
                {
                    CallWapperFunction("SetUserAccount", string.Empty);
                }
                if (userInfo == null)
                {
                    CallWapperFunction("SetUserName", string.Empty);
                }
                else
                {
                    CallWapperFunction("SetUserName", userInfo.userName);
                }
                

                CallWapperFunction("SetServerName", GetServerNameByID(userAccount.lastServerId));
            }
            else
            {
                // With no last account, none of the wrapper setters are called.
                Logger.LogError("no GetLastLoginUserAccount in local record!");
            }

            
        }
        

        public string GetLoginedUserName()
        {
            // Returns the name as the wrapper component currently holds it, not from the data
            // system.
            return this.RootObject.GetComponent<QuickLoginFrameWapper>().GetUserName(); 
        }

        private void InitUIWithCatchedAccountData()
        {
            // Requires tempLocalAccountInfo to be non-null, which Active checks before calling;
            // all three fields, including the server taken from lastServerId, come from the cached
            // account.
            DataSysLocalAccount dataSysAccount = (DataSysLocalAccount)App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount);
            CallWapperFunction("SetUserAccount", dataSysAccount.tempLocalAccountInfo.email);
            CallWapperFunction("SetUserName", dataSysAccount.tempLocalAccountInfo.accountName);

            CallWapperFunction("SetServerName", GetServerNameByID(dataSysAccount.tempLocalAccountInfo.lastServerId));
        }

        private string GetServerNameByID(int serverId)
        {
            // Fetches the local-account data system and delegates to its lookup by id.
            DataSysLocalAccount dataSysAccount = (DataSysLocalAccount)App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount);
            return dataSysAccount.GetServerNameByID(serverId);
        }

    }


}
