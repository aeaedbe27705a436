using UnityEngine;

using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;

using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;

// 商品购买的事件处理(单个商品)
public class BuyShopItemClk : MonoBehaviour {

	public GameObject ShopItem;

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () {
		
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {
	
	}
	
	/// <summary>
	/// Raises the click event.
	/// </summary>
	void OnClick()
	{
        // Checks the remaining purchase allowance for this item before asking to buy it.
        DataSysUser userData = (App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser);

        int gid = ShopItem.GetComponent<ShopItem>().Info.mShopItemInfo.itemGid;
        int total = ShopItem.GetComponent<ShopItem>().Info.mShopItemInfo.dailyQuantity;
        // A count of zero or below means the daily limit is used up, so the message box shows and
        // no buy request is sent.
        int count = ShopFrame.Instance.GetMaxBuyNumber(gid);

        //显示不可购买的提示信息
        if (count <= 0)
        {
            UICommon.ShowMessageBox(App.Instance.TextMgr.GetMutiText("text_577"));
            return;
        }
		
        BuyShopItemMsg msg = new BuyShopItemMsg("BuyShopItemMsg");
        msg.field_rid = ShopItem.GetComponent<ShopItem>().Info.mShopItemInfo.itemGid;
        // The item's current price goes with its gid, for the count picker the receiver opens.
        msg.gold = ShopItem.GetComponent<ShopItem>().Info.mCurPrice;
         
		App.Instance.GUIFrameMgr.MsgMgr.SendMsg(msg);
	}

}
