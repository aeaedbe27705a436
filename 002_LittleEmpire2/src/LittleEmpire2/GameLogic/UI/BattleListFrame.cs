/*
 * Runs the arena frame's three tabs: the opponent list (0), the top ranking (1) and the battle
 * shop (2), in response to GUI messages registered by hashed name. A tab switch sets CurrentTab
 * and calls Refresh, which reads the battle-list and user data systems and passes rows to wrapper
 * functions named by string. Challenging an opponent either starts an arena battle or, when the
 * user's power is too low, opens a dialog whose buy and use buttons call BuyStamina and UserItem.
 * The rank and score seen at the last refresh are kept in fields, so a later tab-0 refresh can
 * toast how they changed.
 */
using System;
using UnityEngine;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.GameState;

namespace LittleEmpire2.GameLogic.UI
{
    class BattleListFrame : GUIFrame
    {
        /// <summary>
        /// Item id used for the item config, the store config, the shop price and the owned count
        /// when power runs out.
        /// </summary>
        const int PowerItemId = 50000004;
        const int BattleListFrameId = 33;

        /// <summary>
        /// Set by the constructor, so it holds the most recently constructed frame.
        /// </summary>
        public static BattleListFrame Instance;
        /// <summary>
        /// 0 is the opponent list, 1 the top list and 2 the shop; Refresh branches on it, and any
        /// other value only runs SetCost.
        /// </summary>
        public int CurrentTab = 0;
        public int FocusIndex;
        /// <summary>
        /// When true, the next tab-0 Refresh that sees no rank gain toasts a win or a loss and then
        /// clears the flag.
        /// </summary>
        public bool ArenaResultPending = false;
        /// <summary>
        /// Starts true so the first switch to the top list asks the server; later switches reuse
        /// the cached TopListDict.
        /// </summary>
        bool needRequestTopList = true;
        public string ArenaMessage = string.Empty;
        public bool LastBattleWon = true;

        /// <summary>
        /// -1 means not yet recorded; the first tab-0 Refresh fills these from the user's arena
        /// data.
        /// </summary>
        public int LastRank = -1;
        public long LastScore = -1;
        public int SelectedIndex = -1;

        public BattleListFrame(int id)
            : base(id)
        {
            Instance = this;
            IsExclusive = true;
            needResBarType = ENeedResBarType.eNeed;
        }

        /// <summary>
        /// Each name is hashed with SysUtil.StringToHash; UnRegisterHandlers must pass the same
        /// hash and delegate for a handler to be removed.
        /// </summary>
        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseBattleListMsg"), HandleCloseBattleListMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("PvpMsg"), HandlePvpMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("TopListMsg"), HandleTopListMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("ShopMsg"), HandleShopMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("PvpWithOtherMsg"), HandlePvpWithOtherMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("ViewHerosMsg"), HandleViewHerosMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("BattleListInfoMsg"), HandleBattleListInfoMsg);

        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseBattleListMsg"), HandleCloseBattleListMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("PvpMsg"), HandlePvpMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("TopListMsg"), HandleTopListMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ShopMsg"), HandleShopMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("PvpWithOtherMsg"), HandlePvpWithOtherMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ViewHerosMsg"), HandleViewHerosMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("BattleListInfoMsg"), HandleBattleListInfoMsg);

        }
        void HandleBattleListInfoMsg(GUIMsg msg)
        {
            // The text stores line breaks as a backslash followed by n, which is turned into a
            // real newline before display.
            string desc = App.Instance.TextMgr.GetMutiText("text_756").Replace("\\n", "\n");
            DescriptionDialogFrame.Instance.ShowDescriptionDialog(desc, string.Empty);
        }
        void HandlePvpWithOtherMsg(GUIMsg msg)
        {
            DataSysUser user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            // A power of 1 or less counts as no challenges left, so the battle is not started.
            if ((user.user.power <= 1)) 
            {
                // 没有挑战次数，提示购买或使用道具获得次数
                PBItemConf itemconf = App.Instance.configMgr.GetItemConf(PowerItemId);
                PBStoreConf storeconf = App.Instance.configMgr.GetStoreItemConf(PowerItemId, 0);
                string desc = App.Instance.TextMgr.GetMutiText("text_516");

                // Fills the {0} placeholder with the power value from the item config.
                desc = desc.Replace("{0}", itemconf.power.ToString());

                DataSysItem ds = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
                DataSysUser du = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
                DataSysShop dsh = App.Instance.DataSysMgr.GetDataSys(DataSysID.Shop) as DataSysShop;
                int priceToBuy = dsh.CalSingleShopItemMojo(PowerItemId);
                string butDesc = App.Instance.TextMgr.GetMutiText("text_452");
                string useDesc = App.Instance.TextMgr.GetMutiText("text_453");
                // BuyStamina and UserItem are passed as the dialog's two button callbacks, after
                // the price and owned-count strings.
                UICommon.ShowCommonDlg(desc, false, "icon_mojo", itemconf.icon, priceToBuy.ToString(), ds.GetItemCount(PowerItemId).ToString(), butDesc, useDesc, string.Empty, null, BuyStamina, UserItem);
            }
            else 
            {
                App.Instance.GUIFrameMgr.PushStoreFrame();
                App.Instance.GUIFrameMgr.DeActive(BattleListFrameId, true);
                // The opponent must be stored in the static field before EnterBattle is called, so
                // the arena battle finds it there.
                DataSysBattleList.opponentBattleData = (msg as PvpWithOtherMsg).BattleItemInfo.opponent;
                Battle3DState.EnterBattle(Battle3DState.EBattleType.eArena, false, false);
            }
        }

        public void BuyStamina()
        {
            DataSysUser user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            PBStoreConf storeconf = App.Instance.configMgr.GetStoreItemConf(PowerItemId, 0);
            DataSysShop dsh = App.Instance.DataSysMgr.GetDataSys(DataSysID.Shop) as DataSysShop;
            int priceToBuy = dsh.CalSingleShopItemMojo(PowerItemId);
            // Only mojo strictly greater than the price reaches the purchase check; otherwise the
            // shop frame handles the shortfall.
            if (user.user.mojo <= priceToBuy)
            {
                ShopFrame.Instance.DealInsufficientMojo(null);
            }
            else 
            {
                // A buy limit of zero or less from the shop frame blocks the request and only
                // shows a toast.
                if(ShopFrame.Instance.GetMaxBuyNumber(PowerItemId) <= 0) 
                {
                    UICommon.ShowToast("can not buy more today!!!");
                }
                else
                    HttpMsgSender.HttpItemSender.SendBuyItemRequset(PowerItemId, 0, 1);
            }

        }

        public void UserItem()
        {
            DataSysUser user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            // 获得体力道具
            PBViewItem viewitem = user.GetItem(PowerItemId);
            // A missing entry or a zero count shows a toast and leaves the dialog open; otherwise
            // one item is used and the common dialog is closed.
            if (viewitem == null || viewitem.count <= 0) 
            {
                UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_655"));
            }
            else 
            {
                HttpMsgSender.HttpItemSender.SendPBItemUseMessage(viewitem.id, 1, 0L);
                App.Instance.GUIFrameMgr.DeActive(GUIFrameID.CommonDialog, false);
            }

        }
                   
        
        void HandleViewHerosMsg(GUIMsg msg)
        {
            ViewHerosMsg vhmsg = msg as ViewHerosMsg;

            // Requests the army layout of the ranked player, using the id from the clicked
            // top-list row.
            HttpMsgSender.Http_HeroManagemnet_Sender.VisitArmyLayout(vhmsg.topListItemInfo.rankItem.id);
        }

        void HandlePvpMsg(GUIMsg GUIMsg)
        {
            // The frame is already on the battle tab, so nothing is rebuilt.
            if (CurrentTab == 0)
            {
                return;
            }
            CurrentTab = 0;
            Refresh();
        }
        void HandleShopMsg(GUIMsg GUIMsg)
        {
            // The shop tab has no early return, so every shop message rebuilds the list.
            CurrentTab = 2;
            Refresh();
        }
        void HandleTopListMsg(GUIMsg GUIMsg)
        {
            if (CurrentTab == 1)
            {
                return;
            }
            CurrentTab = 1;
            if (needRequestTopList)
            {
                // Only the request is sent in this branch; the tab is not refreshed here.
                HttpMsgSender.HttpPvpSender.SendGetPVPTopRankRequset();
                needRequestTopList = false;
            }
            else
            {
                Refresh();
            }

        }

        void HandleCloseBattleListMsg(GUIMsg GUIMsg)
        {
            Logger.Log("HandleCloseBattleListMsg");
            App.Instance.GUIFrameMgr.DeActive(BattleListFrameId, false);
            App.Instance.SoundMgr.Play(LittleEmpire2.Base.Sound.AudioResources.bubble, false, false, 1f);
        }

        public override void Active()
        {
            base.Active();
            // Reopening the frame always lands on the opponent list, whatever tab was left last
            // time.
            CurrentTab = 0;
            Refresh();
        }

        /// <summary>
        /// Only asks the wrapper to refresh the shop purchase state; CurrentTab is left unchanged.
        /// </summary>
        public void RefreshBattleShopExchange()
        {
            CallWapperFunction("RefreshBuyBattleShopItem", null);
        }

        public void Refresh()
        {
            // Runs for every tab before the tab-specific rebuild.
            CallWapperFunction("SetCost", null);

            DataSysBattleList dsbl = App.Instance.DataSysMgr.GetDataSys(DataSysID.BattleList) as DataSysBattleList;
            if (CurrentTab == 0)
            {
                DataSysUser du = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
                // Stays 0 when the user has no arena data.
                int rank = 0;
                
                if (du.user.arena != null) 
                {
                    rank = du.user.arena.rank;
                }
                CallWapperFunction("SetSelfInfo", null);
                CallWapperFunction("ClearBattleList", null);

                int i = 0;
                foreach (long l in dsbl.BattleDict.Keys)
                {
                    // teamIndex is the row's position in dictionary enumeration order, starting at
                    // 0.
                    dsbl.BattleDict[l].teamIndex = i;
                    CallWapperFunction("AddBattleItem", dsbl.BattleDict[l]);
                    ++i;
                }
                CallWapperFunction("ResetBattleItem", null);
                Transform tm = RootObject.transform.FindChild(@"Panel/Contents/PvpBoard");
                int n_foc_count = 0;
                // The scroll offset is 130 per row: FocusIndex 3 gives row 2 and y 260, FocusIndex
                // 8 gives row 6 and y 780, and FocusIndex 0 gives -1, which is clamped to 0.
                if (FocusIndex == 8) 
                {
                    n_foc_count = FocusIndex - 2;
                }
                else
                {
                    n_foc_count = FocusIndex - 1;
                }
                if (n_foc_count < 0)
                {
                    n_foc_count = 0;
                }
                SpringPanel.Begin(tm.gameObject, new Vector3(0, n_foc_count * 130, 0), 10);
                
                // 确定战斗数值
                if (du.user.arena != null && LastScore == -1)
                {
                    LastScore = du.user.arena.score;
                }
                if (LastRank == -1) 
                {
                    LastRank = rank;
                }
                // A smaller rank number is a better place. With LastRank 50 and rank 42, the toast
                // shows rank 42 and the score gain, for example 1200 minus 1150 is 50. Both values
                // are then stored and the pending flag is cleared.
                if(rank < LastRank) 
                {
                    string text = App.Instance.TextMgr.GetMutiText("text_443");
                    text = text.Replace("{0}", rank.ToString());
                    text = text.Replace("{1}", (du.user.arena.score - LastScore).ToString());
                    UICommon.ShowToast(text);
                    
                    LastRank = rank;
                    LastScore = du.user.arena.score;
                    ArenaResultPending = false;
                }
                else if (ArenaResultPending) 
                {
                    // Reached when the rank did not improve. A win still toasts the score
                    // difference and stores the new score; a loss toasts without changing
                    // LastScore.
                    if (LastBattleWon)
                    {
                        string text = App.Instance.TextMgr.GetMutiText("text_611");
                        text = text.Replace("{0}", (du.user.arena.score - LastScore).ToString());
                        UICommon.ShowToast(text);
                        LastScore = du.user.arena.score;
                    }
                    else
                    {
                        string text = App.Instance.TextMgr.GetMutiText("text_438");
                        UICommon.ShowToast(text);
                    }
                    // LastRank is updated even when the rank got worse, so a later gain is
                    // measured from this point.
                    LastRank = rank;
                    ArenaResultPending = false;
                }
            }
            else if (CurrentTab == 1)
            {
                CallWapperFunction("ClearTopList", null);
                foreach (long l in dsbl.TopListDict.Keys)
                {
                    CallWapperFunction("AddTopItem", dsbl.TopListDict[l]);
                }
                CallWapperFunction("ResetTopItem", null);
                // Also cleared here, so later switches reuse the cached top list.
                needRequestTopList = false;
                
            }
            else if (CurrentTab == 2) 
            {
                // The shop list is built entirely on the wrapper side.
                CallWapperFunction("InitShopItemList", null);        
            }
        }
    }
}
