/*
 * Holds the shop's item list built from the game config and prices purchases from it.
 * InitDataSysShopInfo wraps each configured store item and sorts the list by show order, then by
 * gid. GetShopItemById looks entries up by item gid, and the price methods combine an item's base
 * buy price, the entry's addPrice and the user's daily purchase count from the user data system.
 * Update fires once, when mIsInitialized is false and the mTime countdown has reached -1 or below,
 * and asks the server for a mystery-shop auto refresh if that window is open.
 */
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2.Base.ResMgr;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
namespace LittleEmpire2.GameLogic.DataSystem
{
    public class ShopItemInfo
    {
        public PBStoreConf mShopItemInfo;

        /// <summary>
        /// 当前购买价格
        /// </summary>
        public int mCurPrice;
    }

    public class DataSysShop : DataSys
    {
        public bool mIsInitialized = false;

        public List<ShopItemInfo> mShopItemInfoList = new List<ShopItemInfo>();

        /// <summary>
        /// Starts at -100, so with mIsInitialized false the first Update already counts as expired.
        /// Setting a positive value together with mIsInitialized = false delays the trigger by that
        /// much elapsed time plus one.
        /// </summary>
        public float mTime = -100;

        /// <summary>
        /// Set when the day's refresh count has changed; the mystery shop then asks for an
        /// automatic refresh when it is opened.
        /// </summary>
        public bool refreshTimesChange;

        public DataSysShop(int pInID)
            : base(pInID)
        { }

        /// <summary>
        /// 获取购买记录
        /// </summary>
        /// <param name="pGoodsId"></param>
        /// <returns></returns>
        public PBViewUserBuyRecord GetBuyRecord(int pGoodsId)
        {
            // Scans the user's purchase records and returns the first whose gid matches, or null
            // when the item was never bought.
            DataSysUser tSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            List<PBViewUserBuyRecord> tRecord = tSys.user.buyRecord;
            foreach (PBViewUserBuyRecord tTemp in tRecord)
            {
                if (tTemp.gid == pGoodsId)
                {
                    return tTemp;
                }
            }
            return null;
        }
        /// <summary>
        /// 根据ID，星级查找物品价格
        /// </summary>
        /// <param name="pItemId"></param>
        /// <param name="pLevel"></param>
        /// <returns></returns>
        public int GetItemPriceByGid(int pItemId, int pLevel)
        {
            // The id's GlobalType picks which config table holds the base price. Gems are priced
            // per level, indexed by pLevel in the gem's levels list, and any other type returns
            // int.MaxValue.
            if ((((GlobalType)pItemId).IsItem()))
            {
                PBItemConf tItemConf = App.Instance.configMgr.GetItemConf(pItemId);
                return tItemConf.buyPrice;
            }
            else if ((((GlobalType)pItemId).IsEquip()))
            {
                PBEquipConf tEquipConf = App.Instance.configMgr.GetEquipConf(pItemId);
                return tEquipConf.buyPrice;
            }
            else if ((((GlobalType)pItemId).IsArtifact()))
            {
                PBArtifactConf tArtifactConf = App.Instance.configMgr.GetArtifactConf(pItemId);

                return tArtifactConf.buyPrice;
            }
            else if ((((GlobalType)pItemId).IsGem()))
            {
                PBGemConf tGemConf = App.Instance.configMgr.GetGemConf(pItemId);
                PBGemLevelConf tGemLevelConf = tGemConf.levels[pLevel];
                return tGemLevelConf.buyPrice;
            }
            else
                return int.MaxValue;
        }
        /// <summary>
        /// 计算物品价格
        /// </summary>
        /// <param name="pItemId">物品Id</param>
        /// <returns></returns>
        public int CalSingleShopItemMojo(int pItemId)
        {
            PBViewUserBuyRecord tRecord = GetBuyRecord(pItemId);
            // Price of the next single purchase is base + addPrice × (today's count + 1). Example:
            // base 100, addPrice 10, bought twice today gives 100 + 10×3 = 130.
            int tCount = tRecord != null ? tRecord.dailyCount : 0;
            DataSysShop tSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Shop) as DataSysShop;
            PBStoreConf tConf = tSys.GetShopItemById(pItemId);
            int tPrice = GetItemPriceByGid(tConf.itemGid, tConf.goodsLevel);
            int tAddPrice = tConf.addPrice;
            int tTotalPrice = tPrice + tAddPrice * (tCount + 1);
            return tTotalPrice;
        }
        /// <summary>
        /// 计算批量宝石花费
        /// </summary>
        /// <param name="pItemId"></param>
        /// <param name="pNum"></param>
        /// <returns></returns>
        public int CalMultiShopItemMojo(int pItemId, int pNum)
        {
            PBViewUserBuyRecord tRecord = GetBuyRecord(pItemId);
            int tCount = tRecord != null ? tRecord.dailyCount : 0;
            DataSysShop tSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Shop) as DataSysShop;
            PBStoreConf tConf = tSys.GetShopItemById(pItemId);
            int tPrice = GetItemPriceByGid(tConf.itemGid, tConf.goodsLevel);
            int tAddPrice = tConf.addPrice;
            // Sums the next pNum purchases, each one addPrice dearer than the last: n×(base+add) +
            // add×n×(n+2c−1)/2. Example: base 100, add 10, c = 2, n = 3 gives 330 + 90 = 420,
            // which matches 130 + 140 + 150; with n = 1 the result equals CalSingleShopItemMojo.
            float tTotalPrice = 1.0f * pNum * (tPrice + tAddPrice) + 1.0f * (pNum * (pNum + 2 * tCount - 1)) * tAddPrice / 2.0f;
            // n×(n+2c−1) is always even, so the exact total is a whole number; Ceil only absorbs
            // float rounding.
            return (int)Mathf.Ceil(tTotalPrice);
        }

        /// <summary>
        /// 根据道具ID查找商店道具数据
        /// </summary>
        /// <param name="pItemId"></param>
        /// <returns></returns>
        public PBStoreConf GetShopItemById(int pItemId)
        {
            // Matches on itemGid, not on the entry's own gid, and returns the first match or null.
            for(int i = 0; i < mShopItemInfoList.Count; i ++)
            {
                if (mShopItemInfoList[i].mShopItemInfo.itemGid == pItemId)
                    return mShopItemInfoList[i].mShopItemInfo;
            }
            return null;
        }
        /// <summary>
        /// 初始化商店物品信息集合
        /// </summary>
        public void InitDataSysShopInfo()
        {   
            // Rebuilds from scratch, so calling it again replaces the list instead of adding
            // duplicates.
            mShopItemInfoList.Clear();
            foreach(PBStoreConf conf in App.Instance.configMgr._gameConfig.storeItems)
            {
                ShopItemInfo tInfo = new ShopItemInfo();
                tInfo.mShopItemInfo = conf;
                mShopItemInfoList.Add(tInfo);
            }
            SortShopItems();
        }
        /// <summary>
        /// 排序商店道具
        /// </summary>
        public void SortShopItems()
        {
            List<ShopItemInfo> tInfoList = mShopItemInfoList;
            // Sorts ascending by showOrder, with ties broken by gid; the comparer returns 0 only
            // for equal gids.
            tInfoList.Sort((left, right) =>
            {
                if (left.mShopItemInfo.showOrder > right.mShopItemInfo.showOrder) return 1;
                else if (left.mShopItemInfo.showOrder == right.mShopItemInfo.showOrder)
                {
                    if (left.mShopItemInfo.gid > right.mShopItemInfo.gid) return 1;
                    else if (left.mShopItemInfo.gid == right.mShopItemInfo.gid) return 0;
                    else return -1;
                }
                else return -1;
            });
        }
        public override void Update()
        {
            base.Update();
            if (!mIsInitialized)
            {
                if (mTime <= -1)
                {
                    mIsInitialized = true;
                    if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.MysteryShop))
                    {
                        HttpShopSender.MysterShopAutoRefreshRequest();
                    }
                }
                else
                {
                    mTime -= App.Instance.Clock.ElapsedTimeFloat;
                }
            }
        }
    }
}
