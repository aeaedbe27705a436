/*
 * Shows the enhance view for one artifact. The caller assigns the public Artifact before
 * activation, and Active passes it to the wrapper's SetData. A single close message deactivates
 * the frame by its own ID.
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
	public class ArtifactEnhanceFrame : GUIFrame
	{
		/// <summary>
		/// Must be set before the frame activates. Active reads it once, so a later change is not
		/// shown until the next activation.
		/// </summary>
		public com.zenmera.highlordserver.proto.view.PBViewHeroArtifact Artifact;

		public ArtifactEnhanceFrame(int frameId) : base(frameId)
		{
			this.isLogicFrame = true;
		}

		public override void Active()
		{
			base.Active();
			this.CallWapperFunction("SetData", this.Artifact);
		}

		internal override void RegisterHandlers(GUIMsgMgr msgMgr)
		{
			base.RegisterHandlers(msgMgr);
			msgMgr.RegisterHandler(SysUtil.StringToHash("OnArtifactEnhanceCloseBtn"), new GUIMsgMgr.GUIMsgHandler(this.OnArtifactEnhanceCloseBtn));
		}

		internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
		{
			// Handlers are removed before base removal, the reverse of registration order.
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("OnArtifactEnhanceCloseBtn"), new GUIMsgMgr.GUIMsgHandler(this.OnArtifactEnhanceCloseBtn));
			base.UnRegisterHandlers(msgMgr);
		}

		private void OnArtifactEnhanceCloseBtn(GUIMsg msg)
		{
			// Uses this instance's FrameID, so the same handler works whichever ID the frame was
			// created with.
			App.Instance.GUIFrameMgr.DeActive(this.FrameID, false);
		}
	}
}
