/*
 * Shows the arena shop. Each activation rebuilds the item list through the wrapper. A separate
 * public method refreshes only the exchange purchase view, and the single close message hides the
 * frame and plays a sound.
 */
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2;
using LittleEmpire2.Base.Sound;
using UnityEngine;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.UI.LogicFrame;
namespace LittleEmpire2.GameLogic.UI
{
	internal class ArenaShopFrame : GUIFrame
	{
		public static ArenaShopFrame Instance;

		/// <summary>
		/// Starts at -1, outside any valid list index, until something assigns it.
		/// </summary>
		public int SelectedIndex = -1;

		public ArenaShopFrame(int frameId) : base(frameId)
		{
			ArenaShopFrame.Instance = this;
			this.isLogicFrame = true;
		}

		static ArenaShopFrame()
		{
		}

		internal override void RegisterHandlers(GUIMsgMgr msgMgr)
		{
			base.RegisterHandlers(msgMgr);
			msgMgr.RegisterHandler(SysUtil.StringToHash("CloseArenaShopMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleCloseArenaShopMsg));
		}

		internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
		{
			base.UnRegisterHandlers(msgMgr);
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseArenaShopMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleCloseArenaShopMsg));
		}

		private void HandleCloseArenaShopMsg(GUIMsg msg)
		{
			// The frame is deactivated before the bubble sound plays once, without looping.
			App.Instance.GUIFrameMgr.DeActive(GUIFrameID.ArenaShop, false);
			App.Instance.SoundMgr.Play(AudioResources.bubble, false, false, 1f);
		}

		public override void Active()
		{
			base.Active();
			// Every activation rebuilds the shop item list, so reopening the frame always shows
			// fresh entries.
			this.Refresh();
		}

		public void RefreshBattleShopExchange()
		{
			// Public entry for other code: it calls a different wrapper function than Refresh and
			// leaves the full list alone.
			this.CallWapperFunction("RefreshBuyBattleShopItem", null);
		}

		public void Refresh()
		{
			this.CallWapperFunction("InitShopItemList", null);
		}
	}
}
