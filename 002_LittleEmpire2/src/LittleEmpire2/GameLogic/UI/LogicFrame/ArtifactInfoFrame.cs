/*
 * Shows one artifact's details. On activation, the caller-set Artifact and TargetHeroID go to the
 * wrapper, followed by either preview mode or rich mode. If the running newbie guide is pointing
 * at the confirm button, the guide is then advanced one step. A single close message deactivates
 * the frame.
 */
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;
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
	public class ArtifactInfoFrame : GUIFrame
	{
		public com.zenmera.highlordserver.proto.view.PBViewHeroArtifact Artifact;

		public long TargetHeroID;

		public bool RichMode;

		public bool PreviewMode;

		public bool needRefresh;

		public ArtifactInfoFrame(int frameId) : base(frameId)
		{
			this.isLogicFrame = true;
		}

		public override void Active()
		{
			base.Active();
			// Data and target hero are sent before either mode call, so the wrapper already has
			// the artifact when its mode is applied.
			this.CallWapperFunction("SetData", this.Artifact);
			this.CallWapperFunction("SetTargetHeroID", this.TargetHeroID);
			// Preview takes precedence: when PreviewMode is true, RichMode is not passed at all,
			// and the preview call always carries true.
			if (this.PreviewMode)
			{
				this.CallWapperFunction("SetPreview", this.PreviewMode);
			}
			else
			{
				this.CallWapperFunction("SetRichMode", this.RichMode);
			}
			// The null check short-circuits, so ObjPath is read only while a guide is running. The
			// step advances only when its arrow targets "ConfirmButton".
			if (App.Instance.NewbieGuideMgr.currentNewbieGuide != null && App.Instance.NewbieGuideMgr.currentNewbieGuide.mArrowDesc.ObjPath == "ConfirmButton")
			{
				App.Instance.NewbieGuideMgr.NextStep();
			}
		}

		internal override void RegisterHandlers(GUIMsgMgr msgMgr)
		{
			base.RegisterHandlers(msgMgr);
			msgMgr.RegisterHandler(SysUtil.StringToHash("OnArtifactInfoCloseBtn"), new GUIMsgMgr.GUIMsgHandler(this.OnArtifactCloseBtn));
		}

		internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
		{
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("OnArtifactInfoCloseBtn"), new GUIMsgMgr.GUIMsgHandler(this.OnArtifactCloseBtn));
			base.UnRegisterHandlers(msgMgr);
		}

		private void OnArtifactCloseBtn(GUIMsg msg)
		{
			App.Instance.GUIFrameMgr.DeActive(this.FrameID, false);
		}
	}
}
