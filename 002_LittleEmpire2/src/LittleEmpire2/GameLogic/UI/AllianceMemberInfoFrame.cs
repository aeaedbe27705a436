/*
 * Displays one alliance member or applicant, chosen by the caller through the static
 * SelectedMember and IsApplyMode before the frame opens. Button messages arrive as hashed names
 * and are routed to handlers here. Appoint, expel, transfer and agree-apply each send an
 * HttpAllianceSender request carrying the selected member's id. Close deactivates the frame
 * through the global frame manager.
 */
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2;
using LittleEmpire2.Base;
using LittleEmpire2.Base.Sound;
using UnityEngine;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using Pathfinding;
namespace LittleEmpire2.GameLogic.UI
{
	internal class AllianceMemberInfoFrame : GUIFrame
	{
		/// <summary>
		/// Assigned in the constructor, so it points at the most recently constructed frame of this
		/// type and lets other code reach it without a frame lookup.
		/// </summary>
		public static AllianceMemberInfoFrame Instance;

		/// <summary>
		/// Every action handler below reads this member's id. It must be assigned before any of
		/// those messages arrive, because the handlers dereference it without a null check.
		/// </summary>
		public static com.zenmera.highlordserver.proto.view.PBViewUserSimple SelectedMember;

		/// <summary>
		/// Static, so a value set for one opening stays in force for later openings until it is
		/// assigned again.
		/// </summary>
		public static bool IsApplyMode;

		public AllianceMemberInfoFrame(int frameId) : base(frameId)
		{
			AllianceMemberInfoFrame.Instance = this;
		}

		/// <summary>
		/// Base registration runs first. Each button message name is hashed with
		/// SysUtil.StringToHash and bound to its handler.
		/// </summary>
		internal override void RegisterHandlers(GUIMsgMgr msgMgr)
		{
			base.RegisterHandlers(msgMgr);
			msgMgr.RegisterHandler(SysUtil.StringToHash("AllianceMemberClose"), new GUIMsgMgr.GUIMsgHandler(this.HandleAllianceMemberClose));
			msgMgr.RegisterHandler(SysUtil.StringToHash("AllianceMemberApplyFriend"), new GUIMsgMgr.GUIMsgHandler(this.HandleAllianceMemberApplyFriend));
			msgMgr.RegisterHandler(SysUtil.StringToHash("AllianceMemberEmail"), new GUIMsgMgr.GUIMsgHandler(this.HandleAllianceMemberEmail));
			msgMgr.RegisterHandler(SysUtil.StringToHash("AllianceMemberView"), new GUIMsgMgr.GUIMsgHandler(this.HandleAllianceMemberView));
			msgMgr.RegisterHandler(SysUtil.StringToHash("AllianceMemberAppoint"), new GUIMsgMgr.GUIMsgHandler(this.HandleAllianceMemberAppoint));
			msgMgr.RegisterHandler(SysUtil.StringToHash("AllianceMemberExpel"), new GUIMsgMgr.GUIMsgHandler(this.HandleAllianceMemberExpel));
			msgMgr.RegisterHandler(SysUtil.StringToHash("AllianceMemberTransfer"), new GUIMsgMgr.GUIMsgHandler(this.HandleAllianceMemberTransfer));
			msgMgr.RegisterHandler(SysUtil.StringToHash("AllianceAgreeApply"), new GUIMsgMgr.GUIMsgHandler(this.HandleAllianceAgreeApply));
		}

		/// <summary>
		/// Mirrors RegisterHandlers name for name, so a message added there needs a matching
		/// removal here.
		/// </summary>
		internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
		{
			base.UnRegisterHandlers(msgMgr);
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("AllianceMemberClose"), new GUIMsgMgr.GUIMsgHandler(this.HandleAllianceMemberClose));
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("AllianceMemberApplyFriend"), new GUIMsgMgr.GUIMsgHandler(this.HandleAllianceMemberApplyFriend));
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("AllianceMemberEmail"), new GUIMsgMgr.GUIMsgHandler(this.HandleAllianceMemberEmail));
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("AllianceMemberView"), new GUIMsgMgr.GUIMsgHandler(this.HandleAllianceMemberView));
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("AllianceMemberAppoint"), new GUIMsgMgr.GUIMsgHandler(this.HandleAllianceMemberAppoint));
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("AllianceMemberExpel"), new GUIMsgMgr.GUIMsgHandler(this.HandleAllianceMemberExpel));
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("AllianceMemberTransfer"), new GUIMsgMgr.GUIMsgHandler(this.HandleAllianceMemberTransfer));
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("AllianceAgreeApply"), new GUIMsgMgr.GUIMsgHandler(this.HandleAllianceAgreeApply));
		}

		public override void Active()
		{
			base.Active();
			// The mode is passed on every activation, so changing IsApplyMode takes effect the
			// next time the frame opens; the wrapper takes whether the player is a member.
			this.CallWapperFunction("InitMemberInfo", !AllianceMemberInfoFrame.IsApplyMode);
		}

		private void HandleAllianceMemberClose(GUIMsg msg)
		{
			// Closes by the fixed AllianceMemberInfo ID rather than this instance's FrameID.
			App.Instance.GUIFrameMgr.DeActive(GUIFrameID.AllianceMemberInfo, false);
		}

		private void HandleAllianceMemberApplyFriend(GUIMsg msg)
		{
		}

		private void HandleAllianceMemberEmail(GUIMsg msg)
		{
		}

		private void HandleAllianceMemberView(GUIMsg msg)
		{
		}

		private void HandleAllianceMemberAppoint(GUIMsg msg)
		{
			// This and the three handlers after it differ only in which request they send. Each
			// passes just the selected member's id and changes no local state.
			HttpAllianceSender.SendPBAlliancePromotionMessage(AllianceMemberInfoFrame.SelectedMember.id);
		}

		private void HandleAllianceMemberExpel(GUIMsg msg)
		{
			HttpAllianceSender.SendPBAllianceDismissMemberMessage(AllianceMemberInfoFrame.SelectedMember.id);
		}

		private void HandleAllianceMemberTransfer(GUIMsg msg)
		{
			HttpAllianceSender.SendPBAllianceChangeAllianceChiefMessage(AllianceMemberInfoFrame.SelectedMember.id);
		}

		private void HandleAllianceAgreeApply(GUIMsg msg)
		{
			HttpAllianceSender.SendPBAllianceAllowRequestMessage(AllianceMemberInfoFrame.SelectedMember.id);
		}
	}
}
