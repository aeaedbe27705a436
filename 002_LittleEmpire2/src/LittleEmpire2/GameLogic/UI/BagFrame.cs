/*
 * Runs the player's bag. On activation the item data system rebuilds its bag list, and that list
 * is handed to the wrapper. Button handlers close the bag, open the sell confirmation or shop, or
 * send a resort request. Static BagUseItem records the item, picks a result text by the item
 * config's type, and sends one use request unless an early return stops it.
 */
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI.LogicFrame;
namespace LittleEmpire2.GameLogic.UI
{
	internal class BagFrame : GUIFrame
	{
		public static BagFrame Instance;

		/// <summary>
		/// Set by BagUseItem on every call, including calls that return early, so it always holds
		/// the last item the player tried to use.
		/// </summary>
		public static PBViewItem UsingItem;

		/// <summary>
		/// Holds the text chosen for the item's type, assigned before the use request is sent.
		/// Calls that return early leave the previous text in place.
		/// </summary>
		public static string UseItemTip;

		public BagFrame(int frameId) : base(frameId)
		{
			BagFrame.Instance = this;
			this.isLogicFrame = true;
			this.needResBarType = ENeedResBarType.eNeed;
		}

		internal override void RegisterHandlers(GUIMsgMgr msgMgr)
		{
			base.RegisterHandlers(msgMgr);
			msgMgr.RegisterHandler(SysUtil.StringToHash("CloseBag"), new GUIMsgMgr.GUIMsgHandler(this.HandleCloseBag));
			msgMgr.RegisterHandler(SysUtil.StringToHash("SellBagItem"), new GUIMsgMgr.GUIMsgHandler(this.HandleSellBagItem));
			msgMgr.RegisterHandler(SysUtil.StringToHash("SortBag"), new GUIMsgMgr.GUIMsgHandler(this.HandleSortBag));
			msgMgr.RegisterHandler(SysUtil.StringToHash("BagToShop"), new GUIMsgMgr.GUIMsgHandler(this.HandleBagToShop));
		}

		internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
		{
			base.UnRegisterHandlers(msgMgr);
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseBag"), new GUIMsgMgr.GUIMsgHandler(this.HandleCloseBag));
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("SellBagItem"), new GUIMsgMgr.GUIMsgHandler(this.HandleSellBagItem));
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("SortBag"), new GUIMsgMgr.GUIMsgHandler(this.HandleSortBag));
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("BagToShop"), new GUIMsgMgr.GUIMsgHandler(this.HandleBagToShop));
		}

		public override void Active()
		{
			// The bag list is rebuilt before base activation and before GetItemList is passed on,
			// so the wrapper never receives a stale list.
			DataSysItem dataSysItem = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
			dataSysItem.ReBuildBagList();
			base.Active();
			this.CallWapperFunction("RefreshBag", dataSysItem.GetItemList());
		}

		private void HandleCloseBag(GUIMsg msg)
		{
			App.Instance.GUIFrameMgr.DeActive(GUIFrameID.Bag, false);
			// Passing null to ShowText clears any tooltip left open over the bag; the sell and
			// shop handlers do the same.
			UITooltip.ShowText(null);
		}

		private void HandleSellBagItem(GUIMsg msg)
		{
			App.Instance.GUIFrameMgr.Active(GUIFrameID.ItemConfirm);
			UITooltip.ShowText(null);
		}

		private void HandleSortBag(GUIMsg msg)
		{
			// The message must be a QuickParamMsg. The as-cast gives null for other types, and
			// reading IntParam would then throw. The integer goes straight into the resort
			// request.
			QuickParamMsg quickParamMsg = msg as QuickParamMsg;
			HttpItemSender.SendBagResortRequset(quickParamMsg.IntParam);
		}

		public static void BagUseItem(PBViewItem item)
		{
			BagFrame.UsingItem = item;
			// Config is looked up by the item's gid, not its instance id; the instance id is what
			// the use request carries.
			PBItemConf itemConf = App.Instance.configMgr.GetItemConf(BagFrame.UsingItem.gid);
			// Type 14 hands the config gid to the hero list and returns, so no use request is sent
			// and UseItemTip is not changed.
			if (itemConf.type == 14)
			{
				HeroListFrame.instance.ShowExpForHeros(itemConf.gid);
				return;
			}
			// Types 1 to 4 each format one config field into their text: sp, power, gold and mojo
			// respectively.
			if (itemConf.type == 1)
			{
				BagFrame.UseItemTip = string.Format(App.Instance.TextMgr.GetMutiText("text_527"), itemConf.sp);
			}
			else if (itemConf.type == 2)
			{
				BagFrame.UseItemTip = string.Format(App.Instance.TextMgr.GetMutiText("text_528"), itemConf.power);
			}
			else if (itemConf.type == 3)
			{
				BagFrame.UseItemTip = string.Format(App.Instance.TextMgr.GetMutiText("text_529"), itemConf.gold);
			}
			else if (itemConf.type == 4)
			{
				BagFrame.UseItemTip = string.Format(App.Instance.TextMgr.GetMutiText("text_530"), itemConf.mojo);
			}
			else if (itemConf.type == 5)
			{
				DataSysUser dataSysUser = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
				// Type 5 needs the item named by boxGid in the user's inventory. If it is missing,
				// a toast names it and the method returns without sending.
				if (dataSysUser.GetItem(itemConf.boxGid) == null)
				{
					PBItemConf itemConf2 = App.Instance.configMgr.GetItemConf(itemConf.boxGid);
					UICommon.ShowToast(string.Format(App.Instance.TextMgr.GetMutiText("text_531"), App.Instance.TextMgr.GetMutiText(itemConf2.nameId)));
					return;
				}
				BagFrame.UseItemTip = App.Instance.TextMgr.GetMutiText("use_item_get_new_item");
			}
			else if (itemConf.type == 6)
			{
				DataSysUser dataSysUser2 = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
				// Type 6 does the same check, using boxKey and a different toast text.
				if (dataSysUser2.GetItem(itemConf.boxKey) == null)
				{
					PBItemConf itemConf3 = App.Instance.configMgr.GetItemConf(itemConf.boxKey);
					UICommon.ShowToast(string.Format(App.Instance.TextMgr.GetMutiText("text_532"), App.Instance.TextMgr.GetMutiText(itemConf3.nameId)));
					return;
				}
				BagFrame.UseItemTip = App.Instance.TextMgr.GetMutiText("use_item_get_new_item");
			}
			else if (itemConf.type == 8)
			{
				BagFrame.UseItemTip = App.Instance.TextMgr.GetMutiText("text_674");
			}
			else
			{
				// Any type not matched above, including 7, gets the generic success text.
				BagFrame.UseItemTip = App.Instance.TextMgr.GetMutiText("item_use_success");
			}
			// Reached by every branch that did not return early. It always uses exactly one of the
			// item, with 0L as the final argument.
			HttpItemSender.SendPBItemUseMessage(BagFrame.UsingItem.id, 1, 0L);
		}

		private void HandleBagToShop(GUIMsg msg)
		{
			UITooltip.ShowText(null);
			App.Instance.GUIFrameMgr.Active(GUIFrameID.Shop);
		}

		private static void ItemUseDialogConfirm(bool confirmed)
		{
			// The request goes out only when the dialog was confirmed and an item is recorded. The
			// common dialog closes in every case.
			if (confirmed && BagFrame.UsingItem != null)
			{
				HttpItemSender.SendPBItemUseMessage(BagFrame.UsingItem.id, 1, 0L);
			}
			App.Instance.GUIFrameMgr.DeActive(GUIFrameID.CommonDialog, false);
		}
	}
}
