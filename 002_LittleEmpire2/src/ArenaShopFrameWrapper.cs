/*
 * Runs the arena shop: it builds one BattleShopItem row per shop config entry and keeps the
 * player's arena score label up to date. InitShopItemList clears the old rows and pairs each
 * config entry with the user's buy record for that gid, or with null if there is none. It stores
 * each clone in shopObjs by gid, then lays out the grid and resets the scroll view. After a
 * purchase, RefreshBuyBattleShopItem updates the score and asks every stored row to refresh.
 * ArenaShopExchangeReq sends the exchange request for one gid.
 */
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.UnityEx;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using System.Linq;

public class ArenaShopFrameWrapper : MonoBehaviour
{
    public UIGrid GridBattleShop;
    public GameObject BattleShopItemGO;
    public UILabel Score;//声望
    /// <summary>
    /// Holds the row clones created by InitShopItemList, keyed by shop config gid; ClearShopList
    /// destroys them and empties the map.
    /// </summary>
    public Dictionary<int, GameObject> shopObjs = new Dictionary<int, GameObject>();

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame; while the user has no arena data, the score label keeps its last text.
        DataSysUser data = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        if (null != data.user.arena)
        {
            Score.text = data.user.arena.score.ToString();
        }
    }

    #region ShopList
    //清空
    private void ClearShopList()
    {
        // Destroy is deferred to the end of the frame, but the map is emptied at once, so a
        // following rebuild can add the same gids without a duplicate-key exception.
        foreach (GameObject obj in this.shopObjs.Values)
        {
            Object.Destroy(obj);
        }
        this.shopObjs.Clear();
    }


    /// <summary>
    /// 兑换
    /// </summary>
    private void ArenaShopExchangeReq(int gid)
    {
        HttpShopSender.BattleShopExchangeRequest(gid);
    }

    //购买后更新数量
    private void RefreshBuyBattleShopItem()
    {
        DataSysUser data = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        // Unlike Update, this dereferences data.user.arena with no null check.
        Score.text = data.user.arena.score.ToString();
        foreach(KeyValuePair<int,GameObject> kvobj in this.shopObjs)
        {
            GameObject obj = kvobj.Value;
            // A destroyed Unity object compares equal to null, so entries whose clone is gone are
            // skipped.
            if(null != obj)
            {
                BattleShopItem script = obj.GetComponent<BattleShopItem>();
                script.RefreshBuyItem();
            }
        }
    }

    #region 刷新商店
    //视野外的会在item被记载的时候刷新
    private void InitShopItemList()
    {
        ClearShopList();
        //系统表
        Dictionary<int, com.zenmera.highlordserver.proto.config.PBArenaShopConf> dicConfs =
            App.Instance.configMgr.GetBattleShopDic();
        
        // 用户数据
        DataSysUser mainUserData = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        // ToDictionary throws if two buy records share a gid.
        Dictionary<int, PBViewUserBuyRecord> tempBuyRecords = mainUserData.user.buyRecord.ToDictionary(a => a.gid);//用户已经购买的记录

        foreach (KeyValuePair<int, PBArenaShopConf> kvPair in dicConfs)
        {
            PBArenaShopConf conf = kvPair.Value;
            PBViewUserBuyRecord buyRecord = null;
            // A gid with no purchase record passes null to the row.
            if (tempBuyRecords.ContainsKey(conf.gid))
            {
                buyRecord = tempBuyRecords[conf.gid];
            }

            GameObject obj = Instantiate(this.BattleShopItemGO) as GameObject;
            obj.SetActive(true);
            obj.transform.parent = this.GridBattleShop.transform;
            obj.transform.ResetLocalTRS();

            // Add throws if two config entries share the same gid.
            this.shopObjs.Add(conf.gid, obj);
            BattleShopItem battleShopItemScript = obj.GetComponent<BattleShopItem>();
            battleShopItemScript.InitBattleShopItem(conf, buyRecord);
        }

        // repositionNow lays out the grid on its next update. ResetPosition scrolls the view back
        // to its start, and the grid's parent must carry a UIScrollView, or battleShopView is null
        // here.
        this.GridBattleShop.repositionNow = true;
        UIScrollView battleShopView = this.GridBattleShop.transform.parent.gameObject.GetComponent<UIScrollView>();
        battleShopView.ResetPosition();
    }
    #endregion
    #endregion
}
