using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.UnityEx;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;

/// <summary>
/// Layout of the mystery shop (MysteryShopFrame): a MysteryShopItem per row of the mystery shop
/// config, exchanged when the account's buy record of that row counts one today (a refresh clears
/// the counts), and the free refreshes left.
/// </summary>
public class MysteryShopFrameWrapper : MonoBehaviour
{
    public UIGrid Grid;
    public GameObject ShopItem;
    public UILabel RefreshCount;

    void InitMysteryShop()
    {
        Grid.transform.DeactivateChildren();
        Grid.transform.DestroyChildren();
        DataSysUser dataSysUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        DataSysShop dataSysShop = App.Instance.DataSysMgr.GetDataSys(DataSysID.Shop) as DataSysShop;
        foreach (PBMysteryShopConf conf in App.Instance.configMgr._gameConfig.mysteryShopConfs)
        {
            PBViewUserBuyRecord record = dataSysShop.GetBuyRecord(conf.gid);
            GameObject item = Instantiate(ShopItem) as GameObject;
            item.SetActive(true);
            item.transform.parent = Grid.transform;
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            item.SendMessage("InitiateByData", new object[] { conf, record != null && record.dailyCount > 0 });
        }
        Grid.repositionNow = true;
        RefreshCount.text = dataSysUser.user.mysteryItem.refreshCount.ToString();
    }

    /// <summary>
    /// The exchange a row asks for (MysteryShopItem sends it upwards).
    /// </summary>
    void MysteryShopExchangeRequest(int gid)
    {
        HttpShopSender.MysteryShopExchangeRequest(gid);
    }
}
