
/*
 * Handles the server's replies to login, register, server list, password change, name setting and
 * hero choice. Each handler reads its sub-message from the PBBaseMessage and branches on
 * commonResponse.success. On success it passes the common response to CommonResponseHandle.Handle,
 * then updates the local account records in DataSysLocalAccount and usually saves them with
 * SaveLocalRecordData. The temporary fields held on that data system (tempPassword, tempEmail,
 * tempUserName, currentLoginedServerId) provide the values that are stored. The login reply ends
 * by moving the LoginState into the building state. The server list reply either reports
 * completion to LoginState or opens server selection, depending on DataSysLocalAccount.loginState.
 */
using com.zenmera.highlordserver.proto.rpc;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Storage;
using LittleEmpire2.GameLogic.GameState;

namespace LittleEmpire2.GameLogic.HttpMsgHandle
{
    class Http_Login_Handle
    {
		/// <summary>
		/// Handles the login reply. On success it stores the token, processes the common response,
		/// records and saves the last-login info, parses the mail ids, creates the user's storage
		/// path, and enters the building state as the final step.
		/// </summary>
		public static void HandleLoginResponse(PBBaseMessage messageBack)
		{
			DataSysLocalAccount datasys = App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount) as DataSysLocalAccount;
			PBLoginMessage loginMsg = messageBack.login;
			if(loginMsg.commonResponse.success)
			{
                // When the reply carries no config, the game config is built from local data
                // instead.
                if (loginMsg.commonResponse.conf == null)
                {
                    App.Instance.configMgr.InitGameConfigWithLocalData();
                }
                // The session token is stored first, so the requests that handling the reply sends (the
                // mail download) and those made after entering the building state carry it.
                DataSysUser.Token = loginMsg.response.token;
                CommonResponseHandle.Handle(loginMsg.commonResponse);
				PBViewUser user = loginMsg.commonResponse.city;
				// The last-login record is updated with the stored last server id and the user
				// name taken from QuickLoginFrame, and it is written to disk at once.
				datasys.RefreshCurrentAccountLastLoginedInfo(datasys.GetLastLoginServerID(),QuickLoginFrame.instance.GetLoginedUserName());
				datasys.SaveLocalRecordData();
				CommonResponseHandle.TryParseMailIDs(loginMsg.commonResponse);
				// The per-user storage path is made sure to exist before the state change. The
				// state change casts CurrentState directly to LoginState, so it throws if another
				// state is current.
				StorageConfig.me.CreateCurrentUserPathIfNone();
				((LoginState)App.Instance.GameStateMgr.CurrentState).EnterBuildingState();
			}
			else
			{
				Logger.Log("error code:" + loginMsg.commonResponse.error);
				UICommon.ShowNetErrorCode(loginMsg.commonResponse.error);
			}
      }
		/// <summary>
		/// Handles the register reply. It does not change the game state; it only stores the
		/// account together with tempPassword, marks it as the last logged-in account and server,
		/// and saves.
		/// </summary>
		public static void HandleCompleteRegisterResponse(PBBaseMessage messageBack)
		{
			DataSysLocalAccount datasys = App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount) as DataSysLocalAccount;
			PBRegisterMessage registerMsg = messageBack.register;
			PBViewUser user;
			if(registerMsg.commonResponse.success)
			{
				CommonResponseHandle.Handle(registerMsg.commonResponse);
				user = registerMsg.commonResponse.city;
                // This looks up a local account by the server's user id. If none exists,
                // a new account with that id is passed to AddOrRefreshLocalAccount.
                PBViewUserAccount account = datasys.GetLocalAccountByID(user.userInfo.id);
                if (account == null)
                {
                    account = new PBViewUserAccount();
                    account.id = user.userInfo.id;
                    account.email = user.userInfo.email;
                }
                datasys.AddOrRefreshLocalAccount(account,datasys.tempPassword);
                datasys.SetLastLoginedAccountID(user.userInfo.id);
                // The server recorded as last used is the currentLoginedServerId held locally, not
                // one taken from this reply.
                datasys.SetLastLoginServerID(datasys.currentLoginedServerId);
				datasys.SaveLocalRecordData();
            }
			else
			{
				Logger.Log("error code:" + registerMsg.commonResponse.error);
				UICommon.ShowNetErrorCode(registerMsg.commonResponse.error);
			}
      }
      
        /// <summary>
        /// Handles the server list reply. Success requires both a success flag and a non-null
        /// account. If either is missing, the account login frame is pushed and the
        /// "cd_key_not_right" text is shown.
        /// </summary>
        public static void HandleGetServerListRequest(PBBaseMessage messageBack)
        {
            DataSysLocalAccount datasys = App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount) as DataSysLocalAccount;
            PBGetServerListMessage fetchServerMsg = messageBack.getServerList;
            if (fetchServerMsg.commonResponse.success && fetchServerMsg.response.account != null)
            {
                CommonResponseHandle.Handle(fetchServerMsg.commonResponse);
                datasys.InitServerList(fetchServerMsg.response.servers);
                datasys.suggestedServerId = fetchServerMsg.response.suggestServerIdInt;
                datasys.currentAccountIid = fetchServerMsg.response.userId;
                // The starting value -1 is always replaced. For example, if the reply specifies
                // lastServerIdInt as 3, the result is 3; if it is left unspecified and
                // suggestServerIdInt is 5, the result is 5.
                int lastLogedServerID = -1;
                if (fetchServerMsg.response.lastServerIdIntSpecified)
                {
                    lastLogedServerID = fetchServerMsg.response.lastServerIdInt;
                }
                else
                {
                    lastLogedServerID = fetchServerMsg.response.suggestServerIdInt;
                }
                datasys.currentLoginedServerId = lastLogedServerID;
                datasys.SetLastLoginServerID(lastLogedServerID);
                datasys.SetLastLoginedAccountID(fetchServerMsg.response.account.id);
                // The reply's account email is overwritten with the locally held one (the key sent)
                // before it is stored; a new guest, sent with none, keeps the reply's.
                fetchServerMsg.response.account.email = DataSysLocalAccount.loginedEmail ?? fetchServerMsg.response.account.email;
                // With a temporary password, the account is always added or refreshed, and its
                // last-login server is set to the suggested id. Without one, the account is added
                // only when it is not yet known locally, and it gets lastLogedServerID.
                if (!string.IsNullOrEmpty(datasys.tempPassword))
                {
                    datasys.AddOrRefreshLocalAccount(fetchServerMsg.response.account, datasys.tempPassword);
                    datasys.ChangeAccountLastLoginServerId(fetchServerMsg.response.account.id, fetchServerMsg.response.suggestServerIdInt);
                    datasys.UpdataLocalAccountsByUserServerList(fetchServerMsg.response.userServers, fetchServerMsg.response.account, datasys.tempEmail, datasys.tempPassword);
                }
                else
                {
                    if (datasys.GetLocalAccountByID(fetchServerMsg.response.account.id) == null)
                    {
                        datasys.AddOrRefreshLocalAccount(fetchServerMsg.response.account, datasys.tempPassword);
                    }
                    datasys.ChangeAccountLastLoginServerId(fetchServerMsg.response.account.id, lastLogedServerID);
                    datasys.UpdataLocalAccountsByUserServerList(fetchServerMsg.response.userServers, fetchServerMsg.response.account,  datasys.tempEmail, datasys.tempPassword);
                }

                // For a switched account, an empty userServers list opens server selection in the
                // no-used-server state. Otherwise the servers are searched for lastLogedServerID.
                // If it is found, the matching state is set; if not, an error is logged and the
                // no-used-server path is taken.
                if (DataSysLocalAccount.loginState == UserLoginState.eAskingServerListForSwitchedAccount)
                {
                    if (fetchServerMsg.response.userServers.Count == 0)
                    {
                        DataSysLocalAccount.loginState = UserLoginState.eNewAccountHaveNoUsedServer;
                        App.Instance.GUIFrameMgr.Active(GUIFrameID.ServerSelect);
                    }
                    else
                    {
                        foreach (PBViewUserServerInfo info in fetchServerMsg.response.userServers)
                        {
                            if (info.serverIdInt == lastLogedServerID)
                            {
                                datasys.tempLocalAccountInfo = datasys.GetLocalAccountByID(fetchServerMsg.response.account.id);
                                DataSysLocalAccount.loginState = UserLoginState.eHaveToSetNewAccountServerList;
                                App.Instance.GUIFrameMgr.Active(GUIFrameID.ServerSelect);
                                // This return also skips ClearCachedAccountData, so the temporary
                                // account fields stay set while server selection is open.
                                return;
                            }
                        }
                        Logger.LogError("server mistake, switched account have no used server,lastServerIdInt:" + lastLogedServerID);
                        DataSysLocalAccount.loginState = UserLoginState.eNewAccountHaveNoUsedServer;
                        App.Instance.GUIFrameMgr.Active(GUIFrameID.ServerSelect);
                    }
                }
                else
                {
                    (App.Instance.GameStateMgr.CurrentState as LoginState).GetServerListDone();
                }
                // The cached temporary account data is cleared only after the local account
                // updates above have read it.
                datasys.ClearCachedAccountData();
            }
            else
            {
                App.Instance.GUIFrameMgr.PushAccountLoginFrame();
                UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("cd_key_not_right"));
            }
        }
        /// <summary>
        /// The new password in tempPassword is saved for the account keyed by tempEmail only after
        /// the server confirms the change.
        /// </summary>
        public static void HandleChangePasswordRequest(PBBaseMessage messageBack)
        {
            PBChangePasswordMessage fetchServerMsg = messageBack.changePassword;
            if (fetchServerMsg.commonResponse.success)
            {
                CommonResponseHandle.Handle(fetchServerMsg.commonResponse);
                DataSysLocalAccount datasys = App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount) as DataSysLocalAccount;
                datasys.ChangeAccountPassword(datasys.tempEmail, datasys.tempPassword);
            }
            else
            {
                Logger.Log("error code:" + fetchServerMsg.commonResponse.error);
                UICommon.ShowNetErrorCode(fetchServerMsg.commonResponse.error);
            }
        }
        /// <summary>
        /// Handles the set-name reply. If no local account is found, an error is logged, but the
        /// records are still saved and the name frame is still told the operation succeeded. If the
        /// newbie guide is at step 1, it is then advanced.
        /// </summary>
        public static void HandleSetNameRequest(PBBaseMessage messageBack)
        {
            PBSetNameMessage fetchServerMsg = messageBack.setName;
            if (fetchServerMsg.commonResponse.success)
            {
                CommonResponseHandle.Handle(fetchServerMsg.commonResponse);
                DataSysLocalAccount datasys = App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount) as DataSysLocalAccount;
                PBViewUserAccount localAccount = datasys.GetLastLoginUserAccount();
                if(localAccount==null)
                {
                    Logger.LogError("no valid local user data store in local");
                }
                else
                {
                    localAccount.accountName = datasys.tempUserName;
                }
				datasys.SaveLocalRecordData();
				CreateNameFrame.GetInstance().HandleCreateNameSuccess();
                Logger.Log("set user name success");

                if (App.Instance.NewbieGuideMgr.currentNewbieStep == 1)
                {
                    App.Instance.NewbieGuideMgr.NextStep();
                }
            }
            else
			{
				// On failure, the error code goes to the name frame instead of
				// UICommon.ShowNetErrorCode.
				CreateNameFrame.GetInstance().HandleCreateNameFailed(fetchServerMsg.commonResponse.error);
                Logger.Log("error code:" + fetchServerMsg.commonResponse.error);
            }
        }

        /// <summary>
        /// The hero choice reply only needs its common response handled, and its failures are
        /// reported like the others.
        /// </summary>
        public static void HandleChooseHeroRequest(PBBaseMessage messageBack)
        {
            PBSelectHeroMessage chooseHeroMsg = messageBack.selectHero;
            if (chooseHeroMsg.commonResponse.success)
            {
                CommonResponseHandle.Handle(chooseHeroMsg.commonResponse);
            }
            else
            {
                Logger.Log("error code:" + chooseHeroMsg.commonResponse.error);
                UICommon.ShowNetErrorCode(chooseHeroMsg.commonResponse.error);
            }
        }
    }
}
