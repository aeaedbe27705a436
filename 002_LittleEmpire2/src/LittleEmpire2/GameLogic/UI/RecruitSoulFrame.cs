/*
 * Shows information for the soul id held in the static SoulId, which must be set before activation
 * because Active reads it. Construction stores this instance in the static Instance field. A
 * RecruitSoulDone message closes the frame through the frame manager.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.Conf;

namespace LittleEmpire2.GameLogic.UI
{
	internal class RecruitSoulFrame : GUIFrame
	{
		public static RecruitSoulFrame Instance;


		public RecruitSoulFrame(int depth) : base(depth)
		{
			Instance = this;
		}
		
		
		/// <summary>
		/// Static, so its value outlives any single opening and stays until it is set again.
		/// </summary>
		public static int SoulId;
		
		#region GUIFrame
		internal override void RegisterHandlers(GUIMsgMgr msgMgr)
		{
			base.RegisterHandlers(msgMgr);
			msgMgr.RegisterHandler(SysUtil.StringToHash("RecruitSoulDone"), new GUIMsgMgr.GUIMsgHandler(HandleRecruitSoulDone));
		}
		
		internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
		{
			base.UnRegisterHandlers(msgMgr);
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("RecruitSoulDone"), new GUIMsgMgr.GUIMsgHandler(HandleRecruitSoulDone));
		}
		#endregion GUIFrame

		private void HandleRecruitSoulDone(GUIMsg msg)
		{
			App.Instance.GUIFrameMgr.DeActive(GUIFrameID.RecruitSoul, false);
		}

		public override void Active()
		{
			base.Active();
			CallWapperFunction("SetSoulInfomation",(object) SoulId);
		}

	}
}
