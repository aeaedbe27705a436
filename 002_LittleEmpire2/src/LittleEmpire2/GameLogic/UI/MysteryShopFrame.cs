/*
 * Runs the mystery shop screen. It shows or reinitializes the shop view, asks the server for an
 * automatic refresh when the shop data sets a flag, and handles the close and refresh clicks.
 * Showing and refreshing the view go through the InitMysteryShop wrapper call, either through
 * Active or directly when the frame is already open. A refresh click sends its request at once
 * while the user has refresh count or the configured refresh item. Otherwise the request goes out
 * only after the player confirms a mojo cost and ShopFrame reports enough mojo.
 */
using UnityEngine;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic;
using LittleEmpire2.Base.Sound;

namespace LittleEmpire2.GameLogic.UI
{
    class MysteryShopFrame : GUIFrame
    {
        public static MysteryShopFrame mThis = null;

		public int mediaDesUniqueID;
        public MysteryShopFrame(int tabId)
            : base(tabId)
        {
            mThis = this;
			canvasGroupEnable = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("MysterShopClose"), HandleMysteryCloseMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("MysterShopRefresh"), HandleClickRefreshMsg);
        }
        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("MysterShopClose"), HandleMysteryCloseMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("MysterShopRefresh"), HandleClickRefreshMsg);
        }

		/// <summary>
		/// Auto refreshs the mystery shop frame.
		/// 如果神秘出现刷新，则自动从服务器获取信息刷新
		/// </summary>
		public void AutoRefreshMysteryShopFrame()
		{
			if(App.Instance.GUIFrameMgr.IsActive(GUIFrameID.MysteryShop))
			{
				CallWapperFunction("InitMysteryShop", null);
			}
		}

		/// <summary>
		/// 内城点击进入神秘商店
		/// </summary>
        public void ShowMysteryShopFrame()
        {
			
			DataSysShop shopDSys = (DataSysShop)App.Instance.DataSysMgr.GetDataSys(DataSysID.Shop);
			// The auto-refresh request is sent whichever branch follows. Both branches then
			// initialize the view, directly or through Active.
			if (shopDSys.refreshTimesChange)//每日登陆后的第一次进入商店的时候会自动刷新一次玩家的小商铺
			{
				HttpShopSender.MysterShopAutoRefreshRequest();
			}
			if(App.Instance.GUIFrameMgr.IsActive(GUIFrameID.MysteryShop))
			{
				CallWapperFunction("InitMysteryShop", null);
			}
			else
			{
				App.Instance.GUIFrameMgr.Active(GUIFrameID.MysteryShop);
			}
        }
		
		private void HandleMysteryCloseMsg(GUIMsg msg)
        {
            // Closes through the frame manager, then plays the close sound.
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.MysteryShop, false);
			App.Instance.SoundMgr.Play(AudioResources.bubble);
        }

        public override void Active()
        {
            base.Active();
			CallWapperFunction("InitMysteryShop", null);
        }

        /// <summary>
        /// 处理刷新神秘商店的点击事件
        /// </summary>
        /// <param name="msg"></param>
        private void HandleClickRefreshMsg(GUIMsg msg)
        {
            DataSysUser mDataUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;//获取刷新次数
			DataSysItem mDataItem = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
			int refreshCountItemCount = mDataItem.GetItemCount(App.Instance.configMgr._gameConfig.globalConf.mysteryItemGid);
			// Either source is enough. A refreshCount of 0 with one refresh item still sends the
			// request, and the cost dialog appears only when both are 0.
			if(mDataUser.user.mysteryItem.refreshCount > 0 || refreshCountItemCount > 0)//如有刷新次数
			{
				HttpShopSender.MysteryShopRefreshRequest();
			}
			else//无刷新次数
			{
				int mojoCost = App.Instance.configMgr._gameConfig.globalConf.mysteryMojoCount;
				// The dialog text formats mojoCost into text_659. The request is sent only if the
				// player confirms and HasEnoughMojo returns true.
				UICommon.ShowCommonDlg(string.Format(App.Instance.TextMgr.GetMutiText("text_659"), mojoCost), delegate(bool comfirm)
				                       {
					if (comfirm)//确认
					{				
						if (ShopFrame.Instance.HasEnoughMojo(mojoCost, null))
						{
							HttpShopSender.MysteryShopRefreshRequest();
						}
					}
				}, true);				
			}          
        }

		/// <summary>
		/// 单个cell购买完成后刷新
		/// </summary>
		public void RefreshSingleItemStatus()
		{
			CallWapperFunction("InitMysteryShop", null);
		}
    }
}
