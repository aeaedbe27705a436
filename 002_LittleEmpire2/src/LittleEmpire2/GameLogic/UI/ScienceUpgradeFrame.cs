/*
 * Lists the research options for one building object and starts a research upgrade for the item
 * the player picks. A caller sets m_curObj before activating the frame. Active clears any earlier
 * pick and rebuilds the list from the science upgrade data system. Picking an item stores it in
 * m_selectedInfo and shows its description. The begin message then closes the frame and, if an
 * item was picked, copies it into the data system and sends the building upgrade request for
 * m_curObj.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.UI
{
	internal class ScienceUpgradeFrame : GUIFrame
	{
		public ScienceUpgradeFrame(int depth) : base(depth)
		{
			Instance = this;
		}
		
		public static ScienceUpgradeFrame Instance = null;
		
		/// <summary>
		/// Must be non-null before Active, because Refresh reads its DataID and the research
		/// request is sent for it.
		/// </summary>
		public LittleEmpire2.GameLogic.LogicObjs.LogicObj m_curObj;
		
		private ScienceUpgradeInfo m_selectedInfo;
		
		#region GUIFrame
		internal override void RegisterHandlers(GUIMsgMgr msgMgr)
		{
			base.RegisterHandlers(msgMgr);
			msgMgr.RegisterHandler(SysUtil.StringToHash("ScienceUpgradeCloseMsg"), new GUIMsgMgr.GUIMsgHandler(HandleScienceUpgradeCloseMsg));
			msgMgr.RegisterHandler(SysUtil.StringToHash("ScienceUpgradeItemInfoMsg"), new GUIMsgMgr.GUIMsgHandler(HandleScienceUpgradeItemInfoMsg));
			msgMgr.RegisterHandler(SysUtil.StringToHash("BeginResearchMsg"), new GUIMsgMgr.GUIMsgHandler(HandleBeginResearchMsg));
		}
		
		internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
		{
			base.UnRegisterHandlers(msgMgr);
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("ScienceUpgradeCloseMsg"), new GUIMsgMgr.GUIMsgHandler(HandleScienceUpgradeCloseMsg));
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("ScienceUpgradeItemInfoMsg"), new GUIMsgMgr.GUIMsgHandler(HandleScienceUpgradeItemInfoMsg));
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("BeginResearchMsg"), new GUIMsgMgr.GUIMsgHandler(HandleBeginResearchMsg));
		}
		#endregion GUIFrame

		public override void Active()
		{
			base.Active();
			this.m_selectedInfo = null;
			Refresh();
		}

		public void Refresh()
		{
			// The wrapper's list is emptied first, so repeated refreshes do not stack items.
			CallWapperFunction("ScienceUpgradeItemClear", null);
			DataSysScienceUpgrade dataSys = (DataSysScienceUpgrade)App.Instance.DataSysMgr.GetDataSys(DataSysID.ScienceUpgrade);
			// Fills dataSys.mList for this object's data id. The loop below adds one wrapper item
			// per entry, so an empty list leaves the view empty.
			dataSys.InitScienceUpgradeInfo(this.m_curObj.DataID);
			foreach (ScienceUpgradeInfo current in dataSys.mList)
			{
				CallWapperFunction("AddScienceUpgradeItem", current);
			}
		}
		
		private void HandleScienceUpgradeCloseMsg(GUIMsg msg)
		{
			App.Instance.GUIFrameMgr.DeActive(GUIFrameID.ScienceUpgrade, false);
		}
		
		private void HandleScienceUpgradeItemInfoMsg(GUIMsg msg)
		{
			ScienceUpgradeItemInfoMsg scienceUpgradeItemInfoMsg = msg as ScienceUpgradeItemInfoMsg;
			// Kept so that BeginResearch knows what to send; it stays set until another item is
			// picked or the frame is opened again.
			this.m_selectedInfo = scienceUpgradeItemInfoMsg.scienceitem;
			CallWapperFunction("UpdateScienceUpgradeDesc", scienceUpgradeItemInfoMsg.scienceitem);
		}
		
		private void HandleBeginResearchMsg(GUIMsg msg)
		{
			// The frame closes even when nothing was picked, and in that case no request goes out.
			App.Instance.GUIFrameMgr.DeActive(GUIFrameID.ScienceUpgrade, false);
			if(this.m_selectedInfo==null)
			{
				return;
			}
			DataSysScienceUpgrade dataSys = (DataSysScienceUpgrade)App.Instance.DataSysMgr.GetDataSys(DataSysID.ScienceUpgrade);
			// Set before the request is sent, so the data system already holds the chosen item
			// during the send.
			dataSys.mCurScienceUpgradeInfo = this.m_selectedInfo;
			Http_Building_Sender.BuildingUpgradeScienceRequest(this.m_curObj);
		}
	}
}
