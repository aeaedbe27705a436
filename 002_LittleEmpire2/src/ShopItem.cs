/*
 * Fills one shop goods entry from a ShopItemInfo that arrives as a plain object, and shows item
 * tips when its icon is clicked. InitiateByData sets the price from the shop data system and the
 * daily purchase limit from ShopFrame. It then takes the icon, name, description and quality
 * frames from the item, gem or equip config, chosen by the goods ID. OnIconClick reads the same
 * stored Info, so it depends on InitiateByData having run first.
 */
using UnityEngine;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;

using LittleEmpire2.GameLogic.UI.Utils;

using LittleEmpire2.Base.Util;

public class ShopItem : MonoBehaviour
{
    public UILabel BuyCount;
    public UILabel BuyInfo;
    public GameObject ClickIcon;
    public UILabel Desc;
    public GameObject GoldLabel;
    public ShopItemInfo Info;
    public UILabel LeftBuyTimes;
    public UILabel labelItemCost;
    public GameObject nameLabel;
    public GameObject textureUI;
    public UISprite BackIcon;
    public UISprite FrmIcon;

    void OnIconClick(GameObject obj)
    {
        UIUtils.OnIconClickShowTips(Info.mShopItemInfo.itemGid, Info.mShopItemInfo.goodsLevel);
    }

    #region Public

    /**
     * 通过数据进行初始化
     */
    void InitiateByData(object data)
    {
        // The cast throws if data is not a ShopItemInfo.
        Info = (ShopItemInfo)data;
        UILabel labelGold = GoldLabel.GetComponent<UILabel>();
        labelGold.text = GetCost(Info.mShopItemInfo.itemGid).ToString();

        //labelTip 设置每日可购买的个数
        labelGold = BuyCount.GetComponent<UILabel>();
        labelGold.text = string.Empty;

        //限制每天可购买的个数
        labelGold = LeftBuyTimes.GetComponent<UILabel>();
        // A dailyQuantity of 0 hides the limit text and blanks the remaining count; any other
        // value shows ShopFrame's maximum buy number for this goods ID.
        if (Info.mShopItemInfo.dailyQuantity == 0)
        {
            BuyInfo.gameObject.SetActive(false);
            labelGold.text = string.Empty;
        }
        else
        {
            BuyInfo.gameObject.SetActive(true);
            labelGold.text = ShopFrame.Instance.GetMaxBuyNumber(Info.mShopItemInfo.itemGid).ToString();
        }

        //设置图片
        UISprite texImage = textureUI.GetComponent<UISprite>();
        // The handler is assigned rather than added, so repeated initialization keeps a single
        // click handler.
        UIEventListener.Get(ClickIcon).onClick = OnIconClick;

        // The checks run in the order item, gem, equip, so the first category that matches wins; a
        // goods ID in none of them leaves the icon, name and description as they were.
        if (DataSysUser.IsItem(Info.mShopItemInfo.itemGid))
        {
            PBItemConf item = App.Instance.configMgr.GetItemConf(Info.mShopItemInfo.itemGid);
            texImage.spriteName = item.icon;
            Desc.text = App.Instance.TextMgr.GetMutiText(item.descId);
            labelGold = nameLabel.GetComponent<UILabel>();
            labelGold.text = App.Instance.TextMgr.GetMutiText(item.nameId);

            BackIcon.spriteName = UIUtils.GetBackgroundNameByQuality(item.quality);
            FrmIcon.spriteName = UIUtils.GetSpriteNameByQuality(item.quality);
        }
        else if (DataSysUser.IsGem(Info.mShopItemInfo.itemGid))
        {
            PBGemConf gem = App.Instance.configMgr.GetGemConf(Info.mShopItemInfo.itemGid);
            // goodsLevel indexes the gem's levels list, so it must lie within its range; this
            // branch sets no quality background or frame.
            texImage.spriteName = gem.levels[Info.mShopItemInfo.goodsLevel].icon;
            Desc.text = App.Instance.TextMgr.GetMutiText(gem.levels[Info.mShopItemInfo.goodsLevel].descId);
            labelGold = nameLabel.GetComponent<UILabel>();
            labelGold.text = App.Instance.TextMgr.GetMutiText(gem.levels[Info.mShopItemInfo.goodsLevel].nameId);
        }
        else if (DataSysUser.IsEquip(Info.mShopItemInfo.itemGid))
        {
            PBEquipConf equip = App.Instance.configMgr.GetEquipConf(Info.mShopItemInfo.itemGid);
            if (equip != null)
            {
                texImage.spriteName = equip.icon;
                Desc.text = App.Instance.TextMgr.GetMutiText(equip.information);
                labelGold = nameLabel.GetComponent<UILabel>();
                labelGold.text = App.Instance.TextMgr.GetMutiText(equip.nameId);
                BackIcon.spriteName = UIUtils.GetBackgroundNameByQuality(equip.quality);
                FrmIcon.spriteName = UIUtils.GetSpriteNameByQuality(equip.quality);
            }
            else
            {
                // When the equip config is missing, only a message box appears and the entry keeps
                // its earlier icon and texts.
                UICommon.ShowMessageBox("ConfEuqip is null");
            }
        }
    }
#endregion

#region Private

    /// <summary>
    /// The price is read from the shop data system that GetDataSys(DataSysID.Shop) returns, not from the goods
    /// data.
    /// </summary>
    int GetCost(int uid)
    {
        DataSysShop dss = App.Instance.DataSysMgr.GetDataSys(DataSysID.Shop) as DataSysShop;
        return dss.CalSingleShopItemMojo(uid);
    }

    #endregion
}
