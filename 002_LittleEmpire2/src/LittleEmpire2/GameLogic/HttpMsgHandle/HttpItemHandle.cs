/*
 * Handles the server's replies to item, equipment and gem requests. Each handler takes the
 * sub-message for its request from the PBBaseMessage and branches on commonResponse.success. On
 * success it first passes the common response to CommonResponseHandle.Handle. Most handlers then
 * rebuild the bag list in DataSysItem and send fresh data to the GUI frames that are open, by
 * calling a named wrapper function through CallWapperFunction. Static frame fields such as
 * GemChooseFrame.curEquip, EquipUpgradeFrame.instance.curEquip and BagFrame.UseItemTip tell a
 * handler which equipment or message the reply is about. On failure most handlers log the error
 * code and show it with UICommon.ShowNetErrorCode.
 */
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.DataSystem;
using com.zenmera.highlordserver.proto.rpc;
using LittleEmpire2.GameLogic.UI;

using LittleEmpire2.GameLogic.HttpMsgSender;
using com.zenmera.highlordserver.proto.config;

namespace LittleEmpire2.GameLogic.HttpMsgHandle
{
	class HttpItemHandle
	{
		/// <summary>
		/// Handles the bag re-sort reply. It rebuilds DataSysItem's bag list and sends the rebuilt
		/// item list to the bag frame's "RefreshBag" function. The bag frame is updated whether or
		/// not it is active.
		/// </summary>
		public static void HandleBagResortResponse(PBBaseMessage messageBack)
		{
			PBResortBagMessage resortBagMessage = messageBack.resortBag;

			if (resortBagMessage.commonResponse.success)
			{
				// Every success branch in this class has the same order: first the common response
				// is handled, and only then is the bag rebuilt or a frame updated.
				CommonResponseHandle.Handle(resortBagMessage.commonResponse);
				DataSysItem dsitem = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
				dsitem.ReBuildBagList();
				BagFrame frame =App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.Bag) as BagFrame;
				frame.CallWapperFunction("RefreshBag", dsitem.GetItemList());
			}
			else
			{
				Logger.Log("error code:" + resortBagMessage.commonResponse.error);
				UICommon.ShowNetErrorCode(resortBagMessage.commonResponse.error);
			}
		}

		/// <summary>
		/// Handles the sell reply exactly like the re-sort reply: bag rebuild, then "RefreshBag".
		/// Note that the local variable named resortBagMessage holds the itemSell sub-message.
		/// </summary>
		public static void HandleSellBagItemResponse(PBBaseMessage messageBack)
		{
			PBItemSellMessage resortBagMessage = messageBack.itemSell;

			if (resortBagMessage.commonResponse.success)
			{
				CommonResponseHandle.Handle(resortBagMessage.commonResponse);
				DataSysItem dsitem = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
				dsitem.ReBuildBagList();
				BagFrame frame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.Bag) as BagFrame;
				frame.CallWapperFunction("RefreshBag", dsitem.GetItemList());

			}
			else
			{
				Logger.Log("error code:" + resortBagMessage.commonResponse.error);
				UICommon.ShowNetErrorCode(resortBagMessage.commonResponse.error);
			}
		}

		/// <summary>
		/// The fragment synthesis reply does not rebuild the bag. On success it only notifies
		/// EquipFragmentFrame.instance. On failure it logs a fixed text and shows no error code to
		/// the player.
		/// </summary>
		public static void HandleEquipFragmentSynthesisResponse(PBBaseMessage messageBack)
		{
			PBSynthesisEquipMessage synthesisEquipMsg = messageBack.synthesisEquip;
			if (synthesisEquipMsg.commonResponse.success)
			{
				CommonResponseHandle.Handle(synthesisEquipMsg.commonResponse);
				EquipFragmentFrame.instance.EquipFragmentSynthesisSuccess();
			}
			else
			{
				Logger.Log("EquipFragmentSynthesisResponse Error");
			}
		}

		/// <summary>
		/// After an enhance, the bag is rebuilt first. The updated equip then goes to the upgrade,
		/// choose and equip frames, and the hero frames are refreshed.
		/// </summary>
		public static void HandleEquipEnhanceResponse(PBBaseMessage messageBack)
		{
			PBEquipEnhanceMessage EquipEnhanceMsg = messageBack.equipEnhance;

			if (EquipEnhanceMsg.commonResponse.success)
			{
				CommonResponseHandle.Handle(EquipEnhanceMsg.commonResponse);
				DataSysItem dsitem = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
				dsitem.ReBuildBagList();

				// The choose and equip frames are updated only inside this block, because the
				// equip they receive comes from the upgrade frame's curEquip. If EquipUpgrade is
				// not active, those frames are left unchanged.
				if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.EquipUpgrade))
				{
					// The enhanced equip (the frame's curEquip, which the request was sent for) is
					// re-fetched after the rebuild so the frames get the enhanced copy and not the
					// stale object.
					EquipUpgradeFrame.viewEquip = dsitem.GetEquip(EquipUpgradeFrame.instance.curEquip.id);
					EquipUpgradeFrame frame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.EquipUpgrade) as EquipUpgradeFrame;
					frame.CallWapperFunction("OnUpgradeFromServer", EquipUpgradeFrame.viewEquip);
					if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.EquipChoose))
					{
						EquipChooseFrame frameChoose = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.EquipChoose) as EquipChooseFrame;
						frameChoose.CallWapperFunction("UpdateItem", EquipUpgradeFrame.viewEquip);
					}
                    if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.Equip))
                    {
                        EquipFrame frameEquip = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.Equip) as EquipFrame;
                        frameEquip.CallWapperFunction("UpdateItem", EquipUpgradeFrame.viewEquip);
                    }
				}

				// The hero information and hero-to-battle refreshes are checked separately from
				// the upgrade frame, so each one runs whenever its own frame is active.
				if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.HeroInformation))
				{
					HeroInformationFrame.instance.Refresh();
				}
				if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.HeroToBattle))
				{
					HeroToBattleFrame.strThis.Refresh();
				}

			}
			else
			{
				Logger.Log("error code:" + EquipEnhanceMsg.commonResponse.error);
				UICommon.ShowNetErrorCode(EquipEnhanceMsg.commonResponse.error);
			}
		}

		/// <summary>
		/// The decompose reply looks up the EquipDecompose frame without checking whether it is
		/// active. It calls "ReInitUI" with a null argument once the bag has been rebuilt.
		/// </summary>
		public static void HandleEquipDecomposeResponse(PBBaseMessage messageBack)
		{
			PBEquipDecomposeMessage resortBagMessage = messageBack.equipDecompose;

			if (resortBagMessage.commonResponse.success)
			{
				CommonResponseHandle.Handle(resortBagMessage.commonResponse);
				DataSysItem dsitem = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
				dsitem.ReBuildBagList();

				EquipDecomposeFrame frame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.EquipDecompose) as EquipDecomposeFrame;
				frame.CallWapperFunction("ReInitUI",null);

			}
			else
			{
				Logger.Log("error code:" + resortBagMessage.commonResponse.error);
				UICommon.ShowNetErrorCode(resortBagMessage.commonResponse.error);
			}
		}

		/// <summary>
		/// When the gem frame is open, a successful gem synthesis updates it twice: first directly
		/// through SynthesisSuccess, then through the wrapper function "OnSynthesisSuccess".
		/// </summary>
		public static void HandleGemSynthesisResponse(PBBaseMessage messageBack)
		{
			PBGemSynthesisMessage gemSynthesisMsg = messageBack.gemSynthesis;

			if (gemSynthesisMsg.commonResponse.success)
			{
				CommonResponseHandle.Handle(gemSynthesisMsg.commonResponse);
				DataSysItem dsitem = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
				dsitem.ReBuildBagList();
				if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.Gem))
				{
					GemFrame.instance.SynthesisSuccess();

					GemFrame.instance.CallWapperFunction("OnSynthesisSuccess", null);
				}
				else
				{
					// When the gem frame is not active, its wrapper is only flagged with
					// NeedReloadData, so the data is reloaded later instead of being pushed now.
					GemFrame.instance.RootObject.GetComponent<GemFrameWrapper>().NeedReloadData();
				}
			}
			else
			{
				Logger.Log("error code:" + gemSynthesisMsg.commonResponse.error);
				UICommon.ShowNetErrorCode(gemSynthesisMsg.commonResponse.error);
			}
		}

		/// <summary>
		/// The inlay reply re-fetches the chosen equip by id before doing anything else, so every
		/// frame below receives the copy that holds the new gem. The bag is rebuilt only after the
		/// originating frame has been updated.
		/// </summary>
		public static void HandleGemInlayResponse(PBBaseMessage messageBack)
		{
			PBGemInlayMessage gemInlayMsg = messageBack.gemInlay;

			if (gemInlayMsg.commonResponse.success)
			{
				CommonResponseHandle.Handle(gemInlayMsg.commonResponse);

				DataSysItem dsitem = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
				// GetEquip is looked up by the id of the previous GemChooseFrame.curEquip object,
				// and the result replaces it. The inlay and un-inlay replies use the same lookup.
				GemChooseFrame.curEquip = dsitem.GetEquip(GemChooseFrame.curEquip.id);

				// filterType is a GUIFrameID that selects which frame is updated. For example,
				// EquipInlay re-fetches EquipInlayFrame.viewEquip and calls "OnInlaySuccess",
				// while GemInlay copies curEquip into GemInlayFrame and calls "InitUI". Any other
				// value updates none of the three frames.
				switch (GemChooseFrame.filterType)
				{
					case GUIFrameID.EquipInlay:
						EquipInlayFrame.viewEquip = dsitem.GetEquip(EquipInlayFrame.viewEquip.id);
						EquipInlayFrame frame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.EquipInlay) as EquipInlayFrame;
						frame.CallWapperFunction("OnInlaySuccess", GemChooseFrame.curEquip);
						break;
					case GUIFrameID.EquipInformation:
						EquipInformationFrame.viewEquip = dsitem.GetEquip(EquipInformationFrame.viewEquip.id);
						EquipInformationFrame frame1 = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.EquipInformation) as EquipInformationFrame;
						frame1.CallWapperFunction("InitUI", GemChooseFrame.curEquip);
						break;
					case GUIFrameID.GemInlay:
						GemInlayFrame.curEquip = GemChooseFrame.curEquip;
						App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.GemInlay).CallWapperFunction("InitUI", GemChooseFrame.curEquip);
						break;
				}
				dsitem.ReBuildBagList();
				if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.EquipChoose))
				{
					EquipChooseFrame frame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.EquipChoose) as EquipChooseFrame;
					frame.CallWapperFunction("UpdateItem", GemChooseFrame.curEquip);
				}
                if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.Equip))
                {
                    EquipFrame frame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.Equip) as EquipFrame;
                    frame.CallWapperFunction("UpdateItem", GemChooseFrame.curEquip);
                }
				if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.HeroToBattle))
				{
					HeroToBattleFrame.strThis.Refresh();
				}
			}
			else
			{
				Logger.Log("error code:" + gemInlayMsg.commonResponse.error);
				UICommon.ShowNetErrorCode(gemInlayMsg.commonResponse.error);
			}
		}

		/// <summary>
		/// The un-inlay reply follows the same steps as the inlay reply, with three differences. It
		/// closes the GemChoose frame first, it calls "OnUnInlaySuccess" for EquipInlay, and it
		/// does not update EquipChoose.
		/// </summary>
		public static void HandleGemUnInlayResponse(PBBaseMessage messageBack)
		{
			PBGemUnInlayMessage gemUnInlayMsg = messageBack.gemUnInlay;

			if (gemUnInlayMsg.commonResponse.success)
			{

				CommonResponseHandle.Handle(gemUnInlayMsg.commonResponse);
				// GemChoose is deactivated before curEquip is re-fetched. The static
				// GemChooseFrame.curEquip and filterType are still read after the deactivation.
				App.Instance.GUIFrameMgr.DeActive(GUIFrameID.GemChoose, false);
				DataSysItem dsitem = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
				GemChooseFrame.curEquip = dsitem.GetEquip(GemChooseFrame.curEquip.id);

				switch (GemChooseFrame.filterType)
				{
					case GUIFrameID.EquipInlay:
						EquipInlayFrame.viewEquip = dsitem.GetEquip(EquipInlayFrame.viewEquip.id);
						EquipInlayFrame frame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.EquipInlay) as EquipInlayFrame;
						frame.CallWapperFunction("OnUnInlaySuccess", GemChooseFrame.curEquip);
						break;
					case GUIFrameID.EquipInformation:
						EquipInformationFrame.viewEquip = dsitem.GetEquip(EquipInformationFrame.viewEquip.id);
						EquipInformationFrame frame1 = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.EquipInformation) as EquipInformationFrame;
						frame1.CallWapperFunction("InitUI",GemChooseFrame.curEquip);
						break;
					case GUIFrameID.GemInlay:
						GemInlayFrame.curEquip = GemChooseFrame.curEquip;
						App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.GemInlay).CallWapperFunction("InitUI", GemChooseFrame.curEquip);
						break;
				}
				dsitem.ReBuildBagList();
                if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.Equip))
                {
                    EquipFrame frame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.Equip) as EquipFrame;
                    frame.CallWapperFunction("UpdateItem", GemChooseFrame.curEquip);
                }
				if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.HeroToBattle))
				{
					HeroToBattleFrame.strThis.Refresh();
				}
				dsitem.ReBuildBagList();
			}
			else
			{
				Logger.Log("error code:" + gemUnInlayMsg.commonResponse.error);
				UICommon.ShowNetErrorCode(gemUnInlayMsg.commonResponse.error);
			}
		}

		/// <summary>
		/// Handles the buy reply. If the shop is open, it redraws the current category and shows
		/// the result tips. Otherwise, a gold purchase shows its own tips and stops, and any other
		/// purchase shows a message box and then refreshes the counts in whichever dialogs are
		/// open.
		/// </summary>
		public static void HandleBuyItemResponse(PBBaseMessage messageBack)
		{
			Logger.Log("HandleBuyItemResponse");
			PBItemBuyMessage itemBuyMessageBask = messageBack.itemBuy;
			if (itemBuyMessageBask.commonResponse.success)
			{
				CommonResponseHandle.Handle(itemBuyMessageBask.commonResponse);
				if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.Shop))
				{
					ShopFrame.Instance.Refresh(ShopFrame.Instance.CurCategory);
					ShopCountFrame.Instance.ShowBuyResultTips();
				}
				else
				{
					// A gold purchase returns at this point, so none of the dialog count updates
					// below run for it.
					if (ShopCountFrame.Instance.BuyType == ShopCountFrame.BUY_TYPE_GOLD)
					{
						ShopCountFrame.Instance.ShowBuyGoldTips();
						return;
					}
                    //双倍经验
                    UICommon.ShowMessageBox(App.Instance.TextMgr.GetMutiText("text_820"));
					if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.CommonDialog))
					{
						DataSysItem itemsystem = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
						// The count of unused items of id HttpItemSender.ExpRead is sent to the
						// dialog's "SetValue2" as a string.
						CommonDialogFrame.instance.CallWapperFunction("SetValue2", itemsystem.GetUnUsedItemCount(HttpItemSender.ExpRead).ToString());
					}
					if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.CommonDialog))
					{
						DataSysItem itemsystem = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
						CommonDialogFrame.instance.CallWapperFunction("SetValue2", itemsystem.GetUnUsedItemCount(HttpItemSender.ExpRead).ToString());
					}
					if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.CommonDialog))
					{
						DataSysShop dsShop = App.Instance.DataSysMgr.GetDataSys(DataSysID.Shop) as DataSysShop;
						// For item 50000004, the value from CalSingleShopItemMojo goes to
						// "SetValue1" and the number of unused items of that id goes to
						// "SetValue2".
						int powerMojo = dsShop.CalSingleShopItemMojo(50000004);//50000004 体力
						DataSysItem itemsystem = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
						CommonDialogFrame.instance.CallWapperFunction("SetValue2",itemsystem.GetUnUsedItemCount(50000004).ToString());
						CommonDialogFrame.instance.CallWapperFunction("SetValue1", powerMojo.ToString());
					}
					if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.ItemConfirm))
					{
						DataSysItem itemsystem = (DataSysItem)App.Instance.DataSysMgr.GetDataSys(DataSysID.Item);
						CommonDialogFrame.instance.CallWapperFunction("SetValue2", itemsystem.GetUnUsedItemCount(HttpItemSender.ExpRead).ToString());
					}
						
				}
			}
			else
			{
				Logger.Log("error code:" + itemBuyMessageBask.commonResponse.error);
				UICommon.ShowNetErrorCode(itemBuyMessageBask.commonResponse.error);
			}
		}

		/// <summary>
		/// Handles the item use reply. Any rewards or tip are shown first; while the bag or the
		/// confirm frame is open, the pending tip is then cleared and the bag is rebuilt and pushed
		/// to the bag frame through "UpdateBag".
		/// </summary>
		public static void HandlePBItemUseMessage(PBBaseMessage messageBack)
		{
			PBItemUseMessage itemPBItemUseMessageBask = messageBack.itemUse;
			if (itemPBItemUseMessageBask.commonResponse.success)
			{
				CommonResponseHandle.Handle(itemPBItemUseMessageBask.commonResponse);
				if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.Bag) || App.Instance.GUIFrameMgr.IsActive(GUIFrameID.ItemConfirm))
				{
					if (!string.IsNullOrEmpty(BagFrame.UseItemTip))
					{
						// If the use produced rewards, the reward list is given to the
						// ReceiveReward frame's m_rewards before that frame is activated.
						// Otherwise the pending tip is shown as a toast.
						if (itemPBItemUseMessageBask.response.generateRewards.Count > 0)
						{
							UI.LogicFrame.ReceiveRewardFrame frame = (UI.LogicFrame.ReceiveRewardFrame)App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.ReceiveReward);
							frame.m_rewards = itemPBItemUseMessageBask.response.generateRewards;
							App.Instance.GUIFrameMgr.Active(GUIFrameID.ReceiveReward);
						}
						else
						{
							UICommon.ShowToast(BagFrame.UseItemTip);
						}
					}
					// UseItemTip is cleared only in this branch. The branch below shows the tip
					// but leaves it set.
					BagFrame.UseItemTip = string.Empty;
					DataSysItem itemsystem = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
					itemsystem.ReBuildBagList();
					// The bag has already been rebuilt even when only ItemConfirm is open, but the
					// "UpdateBag" call is made only while the bag frame is active.
					if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.Bag))
					{
						BagFrame frame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.Bag) as BagFrame;
						frame.CallWapperFunction("UpdateBag", itemsystem.GetItemList());
					}
				}
				else
				{
					if (!string.IsNullOrEmpty(BagFrame.UseItemTip))
					{
						UICommon.ShowToast(BagFrame.UseItemTip);
					}
				}
				// Whenever CommonDialog is active, this also shows the "text_528" text, formatted
				// with the power field from the config of item 50000004.
				if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.CommonDialog))
				{
					PBItemConf itemConfig = App.Instance.configMgr.GetItemConf(50000004);//50000004 体力
					UICommon.ShowToast(string.Format(App.Instance.TextMgr.GetMutiText("text_528"), itemConfig.power));
				}
			}
			else
			{
				Logger.Log("error code:" + itemPBItemUseMessageBask.commonResponse.error);
				UICommon.ShowNetErrorCode(itemPBItemUseMessageBask.commonResponse.error);
			}
		}
      

	}



}
