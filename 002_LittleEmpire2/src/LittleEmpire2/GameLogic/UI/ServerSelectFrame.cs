/*
 * Lets the player pick a login server and then returns to the quick login frame. ServerItem holds
 * one server's id, name and state, and ServerListCombineItem groups servers under a group id.
 * Active asks the wrapper to build the list. A selection stores the chosen id in the local account
 * data system and marks the login state as a server switch. Both selecting and closing open
 * QuickLogin before closing this frame.
 */
using System.Collections.Generic;
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;

namespace LittleEmpire2.GameLogic.UI
{
	public class ServerItem
	{
		public int Id;
		
		public string Name;
		
		public int State;

		public ServerItem(int id, string name, int state)
		{
			Id = id;
			Name = name;
			State = state;
		}
	}

	/// <summary>
	/// Servers starts empty for each instance, so entries are added after construction.
	/// </summary>
	public class ServerListCombineItem
	{
		public const int TYPE_TWIN = 0;
		public const int TYPE_TITLE = 1;
		public const int TYPE_TITLE2 = 2;

		public int GroupId;
		public List<ServerItem> Servers = new List<ServerItem>();
		
		public ServerListCombineItem(int groupId)
		{
			GroupId = groupId;
		}
	}

	internal class ServerSelectFrame : GUIFrame
	{
		public ServerSelectFrame(int depth) : base(depth)
		{
			Instance = this;
			NeedFadeInOut = false;
		}
		
		public static ServerSelectFrame Instance = null;
		
		#region GUIFrame
		internal override void RegisterHandlers(GUIMsgMgr msgMgr)
		{
			base.RegisterHandlers(msgMgr);
			msgMgr.RegisterHandler(SysUtil.StringToHash("SelectServer"), new GUIMsgMgr.GUIMsgHandler(HandleSelectServer));
			msgMgr.RegisterHandler(SysUtil.StringToHash("CloseSelectServer"), new GUIMsgMgr.GUIMsgHandler(HandleCloseSelectServer));
		}
		
		internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
		{
			base.UnRegisterHandlers(msgMgr);
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("SelectServer"), new GUIMsgMgr.GUIMsgHandler(HandleSelectServer));
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseSelectServer"), new GUIMsgMgr.GUIMsgHandler(HandleCloseSelectServer));
		}
		#endregion GUIFrame
		
		private void HandleSelectServer(GUIMsg msg)
		{
			DataSysLocalAccount dataSys = (DataSysLocalAccount)App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount);
			// The message must be a QuickParamMsg. With any other type, the as-cast yields null
			// and reading IntParam below throws.
			QuickParamMsg quickParamMsg = msg as QuickParamMsg;
			dataSys.currentLoginedServerId = quickParamMsg.IntParam;
			// Marks the login as a server switch, so the login screen, opened next, acts on
			// currentLoginedServerId.
			DataSysLocalAccount.loginState = UserLoginState.eLocalAccountSwitchServer;
			// QuickLogin is activated before this frame is deactivated, in both handlers.
			App.Instance.GUIFrameMgr.Active(GUIFrameID.QuickLogin);
			App.Instance.GUIFrameMgr.DeActive(GUIFrameID.ServerSelect, false);
		}

		
		private void HandleCloseSelectServer(GUIMsg msg)
		{
			App.Instance.GUIFrameMgr.Active(GUIFrameID.QuickLogin);
			App.Instance.GUIFrameMgr.DeActive(GUIFrameID.ServerSelect, false);
		}
		
		public override void Active()
		{
			base.Active();
			CallWapperFunction("InitServerList", null);
		}
	}
}
