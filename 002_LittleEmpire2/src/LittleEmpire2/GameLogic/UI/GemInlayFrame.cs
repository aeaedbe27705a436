/*
 * Hosts the gem inlay window for the equipment held in the static curEquip. Activation copies
 * curEquip and this frame's id into GemChooseFrame's statics, so the chooser knows which item and
 * filter apply. A GemInlay message records the chosen slot and opens the chooser. An UnloadGem
 * message sends an uninlay request for a slot, or shows a toast if that slot holds no gem.
 */
using UnityEngine;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.Operation;

using LittleEmpire2.Base.Util;
using LittleEmpire2.Base;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.UI
{
	class GemInlayFrame : GUIFrame
	{
		public GemInlayFrame(int frameId)
			: base(frameId)
		{
			instance = this;
			show_hero = true;
		}
		public static GemInlayFrame instance = null;
		public static long curEquipId = 0;
		internal override void RegisterHandlers(GUIMsgMgr ingmsg)
		{
			base.RegisterHandlers(ingmsg);

			ingmsg.RegisterHandler(SysUtil.StringToHash("CloseGemInlay"), HandleCloseGemInlay);
			ingmsg.RegisterHandler(SysUtil.StringToHash("GemInlay"), HandleGemInlay);
			ingmsg.RegisterHandler(SysUtil.StringToHash("UnloadGem"), HandleUnloadGem);
		}
		internal override void UnRegisterHandlers(GUIMsgMgr ingmsg)
		{
			base.UnRegisterHandlers(ingmsg);

			ingmsg.UnRegisterHandler(SysUtil.StringToHash("CloseGemInlay"), HandleCloseGemInlay);
			ingmsg.UnRegisterHandler(SysUtil.StringToHash("GemInlay"), HandleGemInlay);
			ingmsg.UnRegisterHandler(SysUtil.StringToHash("UnloadGem"), HandleUnloadGem);
		}
		public override void Active()
		{
			base.Active();
			GemChooseFrame.curEquip = curEquip;
			// GemChooseFrame receives this frame's id as its filter type.
			GemChooseFrame.filterType = GUIFrameID.GemInlay;
			CallWapperFunction("InitUI", curEquip);
		}
		public static com.zenmera.highlordserver.proto.view.PBViewEquip curEquip;
		/// <summary>
		/// This is the slot chosen for inlaying. It is set by a GemInlay message or by
		/// InlayGemWithSlot.
		/// </summary>
		public static int curSlot;
		private void HandleCloseGemInlay(GUIMsg ingmsg)
		{
			App.Instance.GUIFrameMgr.DeActive(GUIFrameID.GemInlay, false);
		}

		private void HandleGemInlay(GUIMsg msg)
		{
			var renmsg = msg as QuickParamMsg;
			// The slot index arrives in the message's IntParam.
			curSlot = renmsg.IntParam;
			GemChooseFrame.selectIndex = curSlot;
			App.Instance.GUIFrameMgr.Active(GUIFrameID.GemChoose);
		}

		/// <summary>
		/// Unlike HandleGemInlay, this does not copy the slot into GemChooseFrame.selectIndex, so
		/// the chooser keeps whatever index it already had.
		/// </summary>
		public void InlayGemWithSlot(int slot)
		{
			curSlot = slot;
			App.Instance.GUIFrameMgr.Active(GUIFrameID.GemChoose);
		}

		private void HandleUnloadGem(GUIMsg msg)
		{
			var renmsg = msg as QuickParamMsg;
			Logger.Log(renmsg.IntParam+"  "+curEquip.slot2Gid);
			// A gem id of 0 marks an empty slot. For example, IntParam 2 with slot2Gid 0 shows the
			// toast and sends nothing. An IntParam outside 0..3 matches no clause and goes
			// straight to the request.
			if (renmsg.IntParam == 0 && 0 == curEquip.slot0Gid || renmsg.IntParam == 1 && 0 == curEquip.slot1Gid ||
				renmsg.IntParam == 2 && 0 == curEquip.slot2Gid || renmsg.IntParam == 3 && 0 == curEquip.slot3Gid)
			{
				UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_318"));
				return;
			}

			// The request names the equipment by its id and the slot by the raw IntParam.
			HttpItemSender.SendGemUnInlayRequset(curEquip.id, renmsg.IntParam);
		}
	}
}
