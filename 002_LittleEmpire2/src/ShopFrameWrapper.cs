using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;

/// <summary>
/// Shop layout: three tab toggles and the grid of goods. ShopFrame asks it to show a tab.
/// </summary>
public class ShopFrameWrapper : MonoBehaviour
{
    private const int CATEGORY_ITEM = 0;
    private const int CATEGORY_GIFT = 1;
    private const int CATEGORY_CHARGE = 2;

    public UIToggle TabItem;
    public UIToggle TabGift;
    public UIToggle TabCharge;
    public UIGrid GridShop;
    public GameObject ShopItemGO;

    private List<GameObject> shopObjs = new List<GameObject>();

    /// <summary>
    /// Shows the goods of a tab and scrolls to the index-th one. The store config lists goods
    /// without a page, so all of them go to the item tab; the gift and charge tabs have none.
    /// </summary>
    public void RefreshCategory(int category, int index)
    {
        TabItem.value = category == CATEGORY_ITEM;
        TabGift.value = category == CATEGORY_GIFT;
        TabCharge.value = category == CATEGORY_CHARGE;

        ClearShopList();

        if (category == CATEGORY_ITEM)
        {
            DataSysShop shopSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Shop) as DataSysShop;
            if (shopSys.mShopItemInfoList.Count == 0)
            {
                shopSys.InitDataSysShopInfo();
            }
            foreach (ShopItemInfo info in shopSys.mShopItemInfoList)
            {
                AddShopItem(info);
            }
        }

        GridShop.repositionNow = true;
        UIScrollView scrollView = GridShop.transform.parent.GetComponent<UIScrollView>();
        scrollView.ResetPosition();
        if (index > 0 && index < shopObjs.Count)
        {
            SpringPanel.Begin(scrollView.gameObject, new Vector3(0, index * GridShop.cellHeight, 0), 10);
        }
    }

    private void AddShopItem(ShopItemInfo info)
    {
        GameObject obj = Instantiate(ShopItemGO) as GameObject;
        obj.SetActive(true);
        obj.transform.parent = GridShop.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.SendMessage("InitiateByData", info, SendMessageOptions.DontRequireReceiver);
        shopObjs.Add(obj);
    }

    private void ClearShopList()
    {
        foreach (GameObject obj in shopObjs)
        {
            Destroy(obj);
        }
        shopObjs.Clear();
    }
}
