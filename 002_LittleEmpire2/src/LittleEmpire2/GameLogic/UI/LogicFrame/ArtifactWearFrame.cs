/*
 * Lets the player pick an artifact to equip on a hero. The caller sets TargetHeroID before
 * activation, and Active passes it to the wrapper. A single close message logs and deactivates the
 * frame by its own ID.
 */
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgSender;
namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
	public class ArtifactWearFrame : GUIFrame
	{
		public long TargetHeroID;

		public ArtifactWearFrame(int frameId) : base(frameId)
		{
			this.isLogicFrame = true;
		}

		internal override void RegisterHandlers(GUIMsgMgr msgMgr)
		{
			base.RegisterHandlers(msgMgr);
			msgMgr.RegisterHandler(SysUtil.StringToHash("OnArtifactWearCloseBtn"), new GUIMsgMgr.GUIMsgHandler(this.OnArtifactCloseBtn));
		}

		internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
		{
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("OnArtifactWearCloseBtn"), new GUIMsgMgr.GUIMsgHandler(this.OnArtifactCloseBtn));
			base.UnRegisterHandlers(msgMgr);
		}

		private void OnArtifactCloseBtn(GUIMsg msg)
		{
			// The log line is written before the frame is deactivated.
			Logger.Log("On artifact close btn in artifact wear UI.");
			App.Instance.GUIFrameMgr.DeActive(this.FrameID, false);
		}

		public override void Active()
		{
			base.Active();
			// Read once per activation, so TargetHeroID must be assigned before the frame opens.
			this.CallWapperFunction("SetTargetHeroID", this.TargetHeroID);
		}
	}
}
