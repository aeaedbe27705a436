/*
 * Hosts the artifact list screen and exposes public mode and source settings for callers to fill
 * before opening. The class itself only hooks its own close message and deactivates the frame by
 * its own ID.
 */
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2;
using UnityEngine;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgSender;
namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
	public class ArtifactFrame : GUIFrame
	{
		public bool SelectMode;

		public long TargetHeroID;

		public bool RichMode;

		public bool FromTask;

		public bool FromBuildingMenu;

		public bool FromBattleReport;

		public ArtifactFrame(int frameId) : base(frameId)
		{
			this.isLogicFrame = true;
		}

		internal override void RegisterHandlers(GUIMsgMgr msgMgr)
		{
			base.RegisterHandlers(msgMgr);
			// One hashed close message is bound after the base registration and removed before the
			// base removal.
			msgMgr.RegisterHandler(SysUtil.StringToHash("OnArtifactCloseBtn"), new GUIMsgMgr.GUIMsgHandler(this.OnArtifactCloseBtn));
		}

		internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
		{
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("OnArtifactCloseBtn"), new GUIMsgMgr.GUIMsgHandler(this.OnArtifactCloseBtn));
			base.UnRegisterHandlers(msgMgr);
		}

		private void OnArtifactCloseBtn(GUIMsg msg)
		{
			// Deactivates by this instance's FrameID rather than a fixed ID.
			App.Instance.GUIFrameMgr.DeActive(this.FrameID, false);
		}
	}
}
