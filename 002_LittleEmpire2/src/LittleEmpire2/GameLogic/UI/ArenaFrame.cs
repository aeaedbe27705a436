/*
 * Runs the arena hub screen. Active asks the wrapper to redraw it, and the hashed button messages
 * registered here either close the arena, open the battle list with a rank request, hand off to
 * the Challenge frame, or leave for the 3D embattle state. Registration and removal cover the same
 * five messages.
 */
using UnityEngine;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI.LogicFrame;
namespace LittleEmpire2.GameLogic.UI
{
	internal class ArenaFrame : GUIFrame
	{
		/// <summary>
		/// Set by the constructor to the latest instance, so other code can reach this frame
		/// directly.
		/// </summary>
		public static ArenaFrame Instance;

		public ArenaFrame(int frameId) : base(frameId)
		{
			ArenaFrame.Instance = this;
		}

		/// <summary>
		/// Binds five hashed button names to handlers after the base registration.
		/// </summary>
		internal override void RegisterHandlers(GUIMsgMgr msgMgr)
		{
			base.RegisterHandlers(msgMgr);
			msgMgr.RegisterHandler(SysUtil.StringToHash("CloseArenaMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleCloseArenaMsg));
			msgMgr.RegisterHandler(SysUtil.StringToHash("TopListMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleTopListMsg));
			msgMgr.RegisterHandler(SysUtil.StringToHash("TitleListMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleTitleListMsg));
			msgMgr.RegisterHandler(SysUtil.StringToHash("ToBattleMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleToBattleMsg));
			msgMgr.RegisterHandler(SysUtil.StringToHash("BuildingArmyMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleBuildingArmyMsg));
		}

		public override void Active()
		{
			base.Active();
			this.CallWapperFunction("UpdateArenaFrame", null);
		}

		/// <summary>
		/// Removes the same five pairs that RegisterHandlers adds. A message added there needs a
		/// line here too.
		/// </summary>
		internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
		{
			base.UnRegisterHandlers(msgMgr);
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseArenaMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleCloseArenaMsg));
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("TopListMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleTopListMsg));
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("TitleListMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleTitleListMsg));
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("ToBattleMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleToBattleMsg));
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("BuildingArmyMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleBuildingArmyMsg));
		}

		private void HandleCloseArenaMsg(GUIMsg msg)
		{
			App.Instance.GUIFrameMgr.DeActive(GUIFrameID.Arena, false);
		}

		private void HandleTopListMsg(GUIMsg msg)
		{
		}

		private void HandleTitleListMsg(GUIMsg msg)
		{
			// The BattleList frame is activated before the region rank request is sent, so the
			// frame is already open when the request goes out.
			GUIFrame frame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.BattleList);
			BattleListFrame battleListFrame = frame as BattleListFrame;
			App.Instance.GUIFrameMgr.Active(GUIFrameID.BattleList);
			HttpPvpSender.SendGetPVPRegionRankRequset();
		}

		private void HandleToBattleMsg(GUIMsg msg)
		{
			// The arena closes first and then Challenge opens, so the two screens swap rather than
			// stack.
			App.Instance.GUIFrameMgr.DeActive(GUIFrameID.Arena, false);
			App.Instance.GUIFrameMgr.Active(GUIFrameID.Challenge);
		}

		private void HandleBuildingArmyMsg(GUIMsg msg)
		{
			// The arena frame is shut before Battle3DState switches to the eEmbattle battle type
			// with both flags false.
			App.Instance.GUIFrameMgr.DeActive(GUIFrameID.Arena, false);
			Battle3DState.EnterBattle(Battle3DState.EBattleType.eEmbattle, false, false);
		}
	}
}
