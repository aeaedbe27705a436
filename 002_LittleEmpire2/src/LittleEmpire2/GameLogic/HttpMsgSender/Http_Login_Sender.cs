/*
 * Builds and sends the account-related HTTP requests: login (from typed credentials, from the last
 * stored account, or from that account with a caller-chosen server), registration completion,
 * server-list fetches for known and new users, password change, name setting and hero selection.
 * Each method fills a protobuf request, wraps it in a PBBaseMessage whose action tag matches the
 * field it sets, and queues it through HttpMgr.Instance.Request. Several methods first write
 * pending values (email, password, name, last account and server ID) into the shared
 * DataSysLocalAccount before sending. The login senders also call ChangeURLbyServerID for the
 * target server before the request is queued.
 */
namespace LittleEmpire2.GameLogic.HttpMsgSender
{
	using System;
	using System.Text;
	using com.zenmera.highlordserver.proto.rpc;
	using com.zenmera.highlordserver.proto.view;
	using LittleEmpire2.Base.NetWork;
	using LittleEmpire2.GameLogic.DataSystem;
	using LittleEmpire2.GameLogic.HttpMsgHandle;
	using LittleEmpire2.GameLogic.UI;
	using UnityEngine;

	/// <summary>
	/// Has no fields; every member is static, so calls share state only through App.Instance,
	/// DataSysUser and DataSysLocalAccount.
	/// </summary>
	internal class Http_Login_Sender
	{
		/// <summary>
		/// Sends the login request.
		/// </summary>
		public static void SendLoginRequest(string email, string password, int serverID)
		{
			// The email must match an account already stored locally, because its id goes into the
			// request; an unknown email shows a message box and nothing is sent.
			var localAccountDataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount) as DataSysLocalAccount;
			PBViewUserAccount account = localAccountDataSys.GetLocalAccountByEmail(email);
			if (account == null)
			{
				UICommon.ShowMessageBox("no local account:" + email + " server:" + serverID);
				return;
			}

			// The lines below write into reqMessage.request and reqMessage.commonRequest, so the
			// builder's result must already hold both objects.
			PBLoginMessage reqMessage = HttpMessageBuilder.Instance.BuildLoginMessage<PBLoginMessage>();

			// The last account and server are recorded as soon as the request is built, before any
			// reply arrives.
			localAccountDataSys.SetLastLoginedAccountID(account.id);
			localAccountDataSys.SetLastLoginServerID(serverID);

			// Called before the request is queued, so any URL change for this server applies to
			// this message.
			localAccountDataSys.ChangeURLbyServerID(serverID);

			reqMessage.request.email = email;
			reqMessage.request.password = password;
			reqMessage.request.id = account.id;
			reqMessage.request.serverId = serverID;
			// The invite code field carries the email, as in the other login and server-list
			// senders.
			reqMessage.request.inviteCode = email;
			reqMessage.request.deviceModel = SystemInfo.deviceModel;
			reqMessage.request.deviceId = SystemInfo.deviceUniqueIdentifier;
			// Version is a fixed literal here, whereas the server-switch login reads it from
			// PlayerPrefs.
			reqMessage.commonRequest.version = "1.0.1";
			reqMessage.commonRequest.clientType = SystemInfo.operatingSystem;
			reqMessage.commonRequest.confVersion = localAccountDataSys.GetConfVersionID();
			PBBaseMessage baseMessage = new PBBaseMessage();
			// The action tag and the populated field go together; the other senders pair _register
			// with register, _getServerList with getServerList and so on in the same way.
			baseMessage.action = PBBaseMessage.Action._login;
			baseMessage.login = reqMessage;
			HttpMgr.Instance.Request(new HttpMsg(baseMessage));
			Logger.Log("SendLoginRequest - account:" + email + "   serverid:" + serverID);
		}


		/// <summary>
		/// Sends the login request by local data_ server ID switched.
		/// </summary>
		/// <param name="serverID">The server ID.</param>
		public static void SendLoginRequestByLocalData_ServerIDSwitched(int serverID)
		{
			// Same fields as SendLoginRequestByLocalData, except that the server ID comes from the
			// caller and is saved as the last login server.
			PBLoginMessage reqMessage = HttpMessageBuilder.Instance.BuildLoginMessage<PBLoginMessage>();

			var localAccountDataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount) as DataSysLocalAccount;
			// Without stored account info the error is logged but the message is still built and
			// sent, carrying only the device and version fields set after this block.
			if (localAccountDataSys.HaveAccountInfoOnThisDevice())
			{
				PBViewUserAccount localAccount = localAccountDataSys.GetLastLoginUserAccount();
				if (localAccount == null)
				{
					Logger.LogError("no valid local user data store in local");
					return;
				}

				reqMessage.request.id = localAccount.id;
				reqMessage.request.password = localAccount.password;
				reqMessage.request.email = localAccount.email;
				reqMessage.commonRequest.confVersion = localAccountDataSys.GetConfVersionID();
				reqMessage.request.serverId = serverID; // do difference here
				reqMessage.request.inviteCode = localAccount.email;
				// Recording the new server ID and switching the URL happen only when a stored
				// account was found.
				localAccountDataSys.SetLastLoginServerID(serverID);
				localAccountDataSys.ChangeURLbyServerID(serverID);
			}
			else
			{
				Logger.LogError("no valid local user data store in local");
			}

			reqMessage.request.deviceModel = SystemInfo.deviceModel;
			reqMessage.request.deviceId = SystemInfo.deviceUniqueIdentifier;
			// Unlike the other senders, the version comes from the "BundleVersion" PlayerPrefs
			// key; if the key is unset, GetString returns its default.
			reqMessage.commonRequest.version = PlayerPrefs.GetString("BundleVersion");
			reqMessage.commonRequest.clientType = SystemInfo.operatingSystem;

			PBBaseMessage baseMessage = new PBBaseMessage();
			baseMessage.action = PBBaseMessage.Action._login;
			baseMessage.login = reqMessage;
			HttpMgr.Instance.Request(new HttpMsg(baseMessage));
			Logger.Log("SendLoginRequestByLocalData -- id:" + reqMessage.request.id + " email:" + reqMessage.request.email);
		}


		/// <summary>
		/// Sends the login request by local data.
		/// </summary>
		public static void SendLoginRequestByLocalData()
		{
			PBLoginMessage reqMessage = HttpMessageBuilder.Instance.BuildLoginMessage<PBLoginMessage>();

			var localAccountDataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount) as DataSysLocalAccount;
			// Takes id, password, email and lastServerId from the last-logged-in account; if there
			// is none, it logs an error and sends nothing.
			PBViewUserAccount localAccount = localAccountDataSys.GetLastLoginUserAccount();
			if (localAccount == null)
			{
				Logger.LogError("no valid local user data store in local");
				return;
			}

			reqMessage.request.id = localAccount.id;
			reqMessage.request.password = localAccount.password;
			reqMessage.request.email = localAccount.email;
			reqMessage.request.serverId = localAccount.lastServerId;
			reqMessage.commonRequest.confVersion = localAccountDataSys.GetConfVersionID();
			reqMessage.request.deviceModel = SystemInfo.deviceModel;
			reqMessage.request.deviceId = SystemInfo.deviceUniqueIdentifier;
			reqMessage.commonRequest.version = "1.0.1";
			reqMessage.commonRequest.clientType = SystemInfo.operatingSystem;
			reqMessage.request.inviteCode = localAccount.email;
			// The URL is switched to the account's stored server, but unlike the other two logins
			// the last-login server ID is not rewritten.
			localAccountDataSys.ChangeURLbyServerID(localAccount.lastServerId);
			PBBaseMessage baseMessage = new PBBaseMessage();
			baseMessage.action = PBBaseMessage.Action._login;
			baseMessage.login = reqMessage;
			HttpMgr.Instance.Request(new HttpMsg(baseMessage));
			Logger.Log("SendLoginRequestByLocalData -- id:" + reqMessage.request.id + " email:" + reqMessage.request.email + " serverId:" + reqMessage.request.serverId);
		}


		/// <summary>
		/// Sends the complete register request.
		/// </summary>
		/// <param name="email">The email.</param>
		/// <param name="password">The password.</param>
		/// <param name="inviteCode">The invite code.</param>
		public static void SendCompleteRegisterRequest(
				string email, 
		    	string password,
		    	int inviteCode)
		{
			// Only email and password go into the request, together with the current session
			// token.
			PBRegisterMessage.PBRequest request = new PBRegisterMessage.PBRequest();
			request.password = password;
			request.email = email;

			PBCommonRequest cr = new PBCommonRequest();
			// The token is read from DataSysUser when the request is built.
			cr.token = DataSysUser.Token;

			PBRegisterMessage registerMsg = new PBRegisterMessage();
			registerMsg.request = request;
			registerMsg.commonRequest = cr;

			PBBaseMessage baseMessage = new PBBaseMessage();
			baseMessage.action = PBBaseMessage.Action._register;
			baseMessage.register = registerMsg;
			HttpMgr.Instance.Request(new HttpMsg(baseMessage));
			Logger.Log("SendCompleteRegisterRequest");
		}


		/// <summary>
		/// Sends the get server list request.
		/// </summary>
		public static void SendGetServerListRequest(string email, string password)
		{
			var localAccountDataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount) as DataSysLocalAccount;

			PBGetServerListMessage.PBRequest request = new PBGetServerListMessage.PBRequest();
			// A null or empty email or password is left unset in the request rather than sent as
			// an empty string.
			if (!string.IsNullOrEmpty(email))
			{
				request.email = email;
			}

			if (!string.IsNullOrEmpty(password))
			{
				request.password = password;
			}

			request.deviceModel = SystemInfo.deviceModel;
			request.deviceId = SystemInfo.deviceUniqueIdentifier;

			SetChannelRegisterInfo(request);
			// inviteCode is given the email even when it is null or empty, unlike the guarded
			// email field above.
			request.inviteCode = email;
			DataSysLocalAccount.loginedEmail = email;//获取邀请码
			// The locally kept password falls back to a fixed default when none was typed, so
			// tempPassword is never null or empty after this call.
			localAccountDataSys.tempPassword = string.IsNullOrEmpty(password) ? "123456" : password;
			PBGetServerListMessage reqGetServerList = new PBGetServerListMessage();
			reqGetServerList.request = request;

			PBCommonRequest cr = new PBCommonRequest();
			cr.version = "1.0.1";
			cr.clientType = SystemInfo.operatingSystem;
			reqGetServerList.commonRequest = cr;

			PBBaseMessage baseMessage = new PBBaseMessage();
			baseMessage.action = PBBaseMessage.Action._getServerList;
			baseMessage.getServerList = reqGetServerList;
			HttpMgr.Instance.Request(new HttpMsg(baseMessage));
			Logger.Log("SendGetServerListRequest email:" + email);
		}


		/// <summary>
		/// Sends the new user get server list request.
		/// </summary>
		public static void SendNewUserGetServerListRequest()
		{
			var localAccountDataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount) as DataSysLocalAccount;
			App.Instance.HttpMgr.ChangeServerURL((System.Environment.GetEnvironmentVariable("LE2_SERVER_URL") ?? "http://203.0.113.10:9000/").Replace("http://", string.Empty));//临时添加的针对服务器地址
			PBGetServerListMessage.PBRequest request = new PBGetServerListMessage.PBRequest();
			PBGetServerListMessage reqGetServerList = new PBGetServerListMessage();
			// Clearing loginedEmail leaves no email recorded for the new user, in contrast to
			// SendGetServerListRequest, which stores the typed one.
			DataSysLocalAccount.loginedEmail = null;
			localAccountDataSys.tempPassword = System.Guid.NewGuid().ToString("N");// a random password of its own, kept with the local account
			request.password = localAccountDataSys.tempPassword;
			// createNew is set only on this path; no email is sent, only the generated password
			// and device info.
			request.createNew = true;
			request.deviceModel = SystemInfo.deviceModel;
			request.deviceId = SystemInfo.deviceUniqueIdentifier;

			PBCommonRequest cr = new PBCommonRequest();
			cr.version = "1.0.1";
			cr.clientType = SystemInfo.operatingSystem;

			SetChannelRegisterInfo(request);
			reqGetServerList.request = request;
			reqGetServerList.commonRequest = cr;

			PBBaseMessage baseMessage = new PBBaseMessage();
			baseMessage.action = PBBaseMessage.Action._getServerList;
			baseMessage.getServerList = reqGetServerList;
			HttpMgr.Instance.Request(new HttpMsg(baseMessage));
			Logger.Log("SendNewUserGetServerListRequest");
		}

		/// <summary>
		/// Called by both server-list senders after their request fields are set; its body is
		/// empty, so the request passes through unchanged.
		/// </summary>
		private static void SetChannelRegisterInfo(PBGetServerListMessage.PBRequest req)
		{
		}

		/// <summary>
		/// Sends the change password request.
		/// </summary>
		/// <param name="oldPwd">The old password.</param>
		/// <param name="newPwd">The new password.</param>
		public static void SendChangePasswordRequest(string email, string oldPwd, string newPwd)
		{
			var localAccountDataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount) as DataSysLocalAccount;
			// The new credentials are stored in tempEmail and tempPassword before sending,
			// replacing any tempPassword left by a server-list request.
			localAccountDataSys.tempEmail = email;
			localAccountDataSys.tempPassword = newPwd;

			PBChangePasswordMessage.PBRequest request = new PBChangePasswordMessage.PBRequest();
			request.email = email;
			request.oldPassword = oldPwd;
			request.password = newPwd;

			PBCommonRequest cr = new PBCommonRequest();
			cr.token = DataSysUser.Token;

			PBChangePasswordMessage changePwdMessage = new PBChangePasswordMessage();
			changePwdMessage.request = request;
			changePwdMessage.commonRequest = cr;

			PBBaseMessage baseMessage = new PBBaseMessage();
			baseMessage.action = PBBaseMessage.Action._changePassword;
			baseMessage.changePassword = changePwdMessage;
			HttpMgr.Instance.Request(new HttpMsg(baseMessage));
			Logger.Log("SendChangePasswordRequest : " + email);
		}

		/// <summary>
		/// Sends the name of the set.
		/// </summary>
		/// <param name="name">The name.</param>
		public static void SendSetNameRequest(string name)
		{
			var localAccountDataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount) as DataSysLocalAccount;
			// The requested name is kept in tempUserName while the request is pending.
			localAccountDataSys.tempUserName = name;

			// BuildCommonMessage, not BuildLoginMessage, builds the requests sent within a
			// session, here and in SendChooseHeroRequest.
			PBSetNameMessage reqMessage = HttpMessageBuilder.Instance.BuildCommonMessage<PBSetNameMessage>();
			reqMessage.request.name = name;

			PBBaseMessage baseMessage = new PBBaseMessage();
			baseMessage.action = PBBaseMessage.Action._setName;
			baseMessage.setName = reqMessage;
			HttpMgr.Instance.Request(new HttpMsg(baseMessage));
			Logger.Log("SetUserName: " + name);
		}

		public static void SendChooseHeroRequest()
		{
			PBSelectHeroMessage reqMessage = HttpMessageBuilder.Instance.BuildCommonMessage<PBSelectHeroMessage>();
			// Always requests gid 0; the method takes no hero choice.
			reqMessage.request.gid = 0;
			PBBaseMessage baseMessage = new PBBaseMessage();
			baseMessage.action = PBBaseMessage.Action._selectHero;
			baseMessage.selectHero = reqMessage;
			HttpMgr.Instance.Request(new HttpMsg(baseMessage));
		}
	}
}
