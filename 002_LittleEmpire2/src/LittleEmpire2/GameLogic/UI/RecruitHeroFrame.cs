/*
 * Shows a hero summary for the hero id held in the static HeroId, which a caller sets before
 * activating the frame. The constructor stores the instance in the static Instance field. A
 * RecruitHeroDone message closes the frame through the frame manager.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.Conf;

namespace LittleEmpire2.GameLogic.UI
{
	internal class RecruitHeroFrame : GUIFrame
	{
		public static RecruitHeroFrame Instance;
		public RecruitHeroFrame(int depth) : base(depth)
		{
			Instance = this;
		}
		
		public static long HeroId = 0L;
		
		#region GUIFrame
		internal override void RegisterHandlers(GUIMsgMgr msgMgr)
		{
			base.RegisterHandlers(msgMgr);
			msgMgr.RegisterHandler(SysUtil.StringToHash("RecruitHeroDone"), new GUIMsgMgr.GUIMsgHandler(HandleRecruitHeroDone));
		}
		
		internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
		{
			base.UnRegisterHandlers(msgMgr);
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("RecruitHeroDone"), new GUIMsgMgr.GUIMsgHandler(HandleRecruitHeroDone));
		}
		#endregion GUIFrame

		private void HandleRecruitHeroDone(GUIMsg msg)
		{
			App.Instance.GUIFrameMgr.DeActive(GUIFrameID.RecruitHero, false);
		}

		public override void Active()
		{
			base.Active();
			// HeroId is boxed to object for the wrapper call, and a value of 0 is passed on
			// unchanged.
			CallWapperFunction("SetHeroBriefView",(object)HeroId);
		}
        
	}
}
