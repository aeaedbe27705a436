/*
 * Asks the player how many of a shop item to buy and reports the result. A caller sets BuyType and
 * the OnConfirm and OnCountChange callbacks, then calls ShowShopCountFrame, which stores the item
 * id and limit and activates the frame. Active positions the view and passes ShopItemId to the
 * wrapper. DeActive clears both callbacks, so each opening has to set them again. The result
 * toasts read BuyCount and ShopItemId.
 */
using System;
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.Base.Sound;

namespace LittleEmpire2.GameLogic.UI
{
    public class ShopCountFrame : GUIFrame
    {
        public delegate void CallbackOneInt(int count);
        public delegate void CallbackTwoInt(int itemId, int count);

        /// <summary>
        /// Shop entries whose itemGid equals this id get the gold-specific toast.
        /// </summary>
        private const int GOLD_ITEM_ID = 50000007;

        public static ShopCountFrame Instance;
        public ShopCountFrame.CallbackTwoInt OnConfirm;
        public ShopCountFrame.CallbackOneInt OnCountChange;
        public int ShopItemId;
        public int BuyCount;
        public int MaxCount;
		public int ExtraParam;

        public static readonly int BUY_TYPE_ITEM = 1;
        public static readonly int BUY_TYPE_GOLD = 2;
        public static readonly int BUY_TYPE_OTHER = 3;

		public int BuyType = ShopCountFrame.BUY_TYPE_ITEM;
		
        public ShopCountFrame(int level)
            : base(level)
        {
            Instance = this;
            this.CanESCClose = true;
            this.NeedMoucseFilterLayer = false;
            this.needResBarType = ENeedResBarType.eIgnore;
        }
		
        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CloseShopCountMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleCloseShopCountMsg));
        }
        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseShopCountMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleCloseShopCountMsg));
        }
        public override void Active()
        {
            base.Active();
            CallWapperFunction("RevisePosition",null);
            CallWapperFunction("InitShopItemCount", ShopItemId);
        }
        public void HandleCloseShopCountMsg(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.ShopCount, false);
            App.Instance.SoundMgr.Play(AudioResources.bubble, false, false, 1f);
        }
        public override void DeActive()
        {
            base.DeActive();
            // Cleared after the base teardown, so a later opening does not call into a previous
            // caller's handlers.
            this.OnConfirm = null;
            this.OnCountChange = null;
        }
        public void SetTotalCost(int cost)
        {
            CallWapperFunction("SetTotalCost", cost);
        }

        public void ShowBuyGoldTips()
        {
            PBItemConf _PBItemConf = App.Instance.configMgr.GetItemConf(GOLD_ITEM_ID);
            // The total is the item's gold per unit times BuyCount; for gold 100 and BuyCount 3,
            // the toast shows 300.
            int num = _PBItemConf.gold * this.BuyCount;
            UICommon.ShowToast(String.Format(App.Instance.TextMgr.GetMutiText("text_738"), num.ToString()));
			// After the toast, BuyType returns to the item default.
			BuyType = ShopCountFrame.BUY_TYPE_ITEM;
        }

        public void ShowBuyResultTips()
        {
            DataSysShop _DataSysShop = (DataSysShop)App.Instance.DataSysMgr.GetDataSys(DataSysID.Shop);
            PBStoreConf _PBShopItem = _DataSysShop.GetShopItemById(ShopItemId);

            if (_PBShopItem.itemGid == GOLD_ITEM_ID)
            {
                ShowBuyGoldTips();
                return;
            }

            // Any other item is named by casting its itemGid to GlobalType, and the toast shows
            // BuyCount and that name.
            string typeName = ((GlobalType)_PBShopItem.itemGid).GetName(0);
            UICommon.ShowToast(String.Format(App.Instance.TextMgr.GetMutiText("text_576"), this.BuyCount.ToString(), typeName));
        }
        
        /// <summary>
        /// The default limit is int.MaxValue, so this frame puts no bound on the count. Both fields
        /// are set before activation because Active reads ShopItemId.
        /// </summary>
        public void ShowShopCountFrame(int itemId, int maxCount = 2147483647)
        {
            this.ShopItemId = itemId;
            this.MaxCount = maxCount;
            App.Instance.GUIFrameMgr.Active(GUIFrameID.ShopCount);
        }
    }
}
