/*
 * Runs the shop window. It switches between item, gift and charge tabs, works out how many of an
 * item may still be bought, and drives ShopCountFrame for the quantity step. A buy message checks
 * the remaining limit, wires ShopCountFrame's callbacks to this frame and opens it. Count changes
 * recompute the mojo cost, and confirming checks mojo before sending the buy request. CurCategory
 * survives closing, so reopening the shop shows the last tab. A lack of gold opens a count frame
 * for the gold item instead.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base.Sound;

namespace LittleEmpire2.GameLogic.UI
{
    internal class ShopFrame:GUIFrame
    {
		private const int CATEGORY_ITEM = 0;
		private const int CATEGORY_GIFT = 1;
		private const int CATEGORY_CHARGE = 2;

		public static ShopFrame Instance;

		/// <summary>
		/// Starts at 0, the item tab, and Active refreshes with it.
		/// </summary>
		public int CurCategory;
		
		/// <summary>
		/// Remembers which item the open count frame is about. OnBuyNumberChange and OnConfirmBuy
		/// read it instead of taking an id.
		/// </summary>
		private int m_buyItemId;
		
        public int CurPrice;
		public ShopFrame(int level) : base(level)
		{
			Instance = this;	
            this.CanESCClose = true;
            this.needResBarType = ENeedResBarType.eNeed;
		}
		
        /// <summary>
        /// A daily quantity of 0 means no daily cap, and the global shopMaxBuyCount applies.
        /// Otherwise the result is what is left today: dailyQuantity 5 with a record showing
        /// dailyCount 3 gives 2, and with no buy record yet it gives the full 5. The result reaches
        /// 0 or below once the day's count meets the quantity, and callers treat that as sold out.
        /// </summary>
        public int GetMaxBuyNumber(int itemId)
        {
            DataSysShop _DataSysShop = (DataSysShop)App.Instance.DataSysMgr.GetDataSys(DataSysID.Shop);
            PBStoreConf _PBShopItem = _DataSysShop.GetShopItemById(itemId);
            PBViewUserBuyRecord _DataSysShopItem = _DataSysShop.GetBuyRecord(itemId);
            if (_PBShopItem.dailyQuantity == 0)
            {
                return App.Instance.configMgr._gameConfig.globalConf.shopMaxBuyCount;
            }
            else
            {
                if (_DataSysShopItem == null)
                {
                    return _PBShopItem.dailyQuantity;
                }
                else
                {
                    return _PBShopItem.dailyQuantity - _DataSysShopItem.dailyCount;
                }
            }
        }
		
        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CloseShopMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleCloseShopMsg));
            msgMgr.RegisterHandler(SysUtil.StringToHash("ShopChargeMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleShopChargeMsg));
            msgMgr.RegisterHandler(SysUtil.StringToHash("ShopGiftMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleShopGiftMsg));
            msgMgr.RegisterHandler(SysUtil.StringToHash("ShopItemMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleShopItemMsg));
            msgMgr.RegisterHandler(SysUtil.StringToHash("BuyShopItemMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleShopBuyMsg));
        }
        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseShopMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleCloseShopMsg));
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("ShopChargeMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleShopChargeMsg));
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("ShopGiftMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleShopGiftMsg));
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("ShopItemMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleShopItemMsg));
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("BuyShopItemMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleShopBuyMsg));
        }

        public override void Active()
        {
            base.Active();
            Refresh(this.CurCategory, 0);
        }

        #region ---------------消息处理

        private void HandleShopChargeMsg(GUIMsg msg)
        {
            // Clicking the tab already shown returns before any refresh runs; the gift and item
            // tabs work the same way.
            if (this.CurCategory == CATEGORY_CHARGE)
            {
                return;
            }
            Refresh(CATEGORY_CHARGE, 0);
            Logger.Log("HandleShopChargeMsg");
        }

        private void HandleShopGiftMsg(GUIMsg msg)
        {
            if (this.CurCategory == CATEGORY_GIFT)
            {
                return;
            }
            Refresh(CATEGORY_GIFT, 0);
            Logger.Log("HandleShopGiftMsg");
        }

        private void HandleShopItemMsg(GUIMsg msg)
        {
            if (this.CurCategory == CATEGORY_ITEM)
            {
                return;
            }
            Refresh(CATEGORY_ITEM, 0);
            Logger.Log("HandleShopItemMsg");
        }

		
        public bool HasEnoughMojo(int cost,string tips = null)
        {
            DataSysUser _DataSysUser =(DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
            // Equality counts as enough. A shortfall shows a toast and returns false.
            if (_DataSysUser.user.mojo >= cost)
            {
                return true;
            }
            DealInsufficientMojo(tips);
            return false;
        }

		public bool HasEnoughGold(int cost,string tips)
        {
            DataSysUser _DataSysUser =(DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
            if (_DataSysUser.user.gold >= cost)
            {
                return true;
            }
            DealInsufficientGold(tips);
            return false;
        }

        public void DealInsufficientMojo(string tips = null)
        {
            UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_431"));
        }

        public void DealInsufficientGold(string tips = "")
        {
            // The same id as ShopCountFrame's GOLD_ITEM_ID, so the count frame's result toast
            // takes its gold branch.
            int num = 50000007;
            int maxBuyNumber = GetMaxBuyNumber(num);
            if (maxBuyNumber > 0)
            {
                // Opens the count frame with BUY_TYPE_GOLD and the remaining limit as its maximum.
                // Price -1 is stored in CurPrice.
                ShowCountFrame(ShopCountFrame.BUY_TYPE_GOLD, num, -1, maxBuyNumber);
            }
            else
            {
                UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_736"));
            }
        }

		private void ShowCountFrame(int buyType, int itemId, int price, int maxCount)
        {
            // All fields and callbacks are set before ShowShopCountFrame activates the count
            // frame, because that frame's DeActive clears the callbacks each time.
            ShopCountFrame.Instance.BuyType = buyType;
            ShopCountFrame.Instance.OnConfirm = new ShopCountFrame.CallbackTwoInt(OnConfirmBuy);
            ShopCountFrame.Instance.OnCountChange = new ShopCountFrame.CallbackOneInt(OnBuyNumberChange);
            this.m_buyItemId = itemId;
            this.CurPrice = price;
            ShopCountFrame.Instance.ShowShopCountFrame(itemId, maxCount);
        }

        private void HandleShopBuyMsg(GUIMsg msg)
        {
            // A direct cast, so a message of another type throws here. field_rid is used as the
            // shop item id, and gold is passed on as the price.
            BuyShopItemMsg _BuyShopItemMsg = (BuyShopItemMsg)msg;
            int maxBuyNumber = GetMaxBuyNumber(_BuyShopItemMsg.field_rid);

            if (maxBuyNumber > 0)
            {
                ShowCountFrame(ShopCountFrame.BUY_TYPE_ITEM, _BuyShopItemMsg.field_rid, _BuyShopItemMsg.gold, maxBuyNumber);
            }
            else
            {
                //此道具已售完
                UICommon.ShowMessageBox(App.Instance.TextMgr.GetMutiText("text_577"));
            }
        }
        private void OnBuyNumberChange(int count)
        {
            DataSysShop _DataSysShop = (DataSysShop)App.Instance.DataSysMgr.GetDataSys(DataSysID.Shop);
            // The total mojo for count units comes from the shop data system and is shown in the
            // count frame; each change also plays a click.
            int cost = _DataSysShop.CalMultiShopItemMojo(this.m_buyItemId, count);
            ShopCountFrame.Instance.SetTotalCost(cost);
            App.Instance.SoundMgr.Play(AudioResources.clickbutton, false, false, 1f);
        }
        private void OnConfirmBuy(int count, int cost)
        {
            DataSysUser _DataSysUser =(DataSysUser) App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
            // The second callback argument is treated as the mojo cost. If mojo is short, only the
            // toast appears and no request is sent.
            if (this.HasEnoughMojo(cost, null))
            {
                HttpItemSender.SendBuyItemRequset(this.m_buyItemId, 0, count);
                App.Instance.SoundMgr.Play(AudioResources.clickbutton, false, false, 1f);
            }
        }

        private void HandleCloseShopMsg(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.Shop, false);
            App.Instance.SoundMgr.Play(AudioResources.bubble, false, false, 1f);
        }

        #endregion

        public void Refresh(int category, int index = 0)
        {
            // Stored before the wrapper call, so the tab handlers' early return sees the new tab
            // next time.
            this.CurCategory = category;
            // Needs RootObject to carry a ShopFrameWrapper; CurPrice is reset after each tab
            // refresh.
            this.RootObject.GetComponent<ShopFrameWrapper>().RefreshCategory(category, index);
            this.CurPrice = 0;
        }

    }
}
