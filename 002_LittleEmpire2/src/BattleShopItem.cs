/*
 * Shows one entry of the arena score shop and handles buying it. InitBattleShopItem stores the
 * shop gid in _gid, fills the cost and level labels, works out how many purchases remain, and
 * hooks up the exchange button and icon clicks. OnExchangeButtonClick checks the player's arena
 * score and level before sending the exchange request upward. RefreshBuyItem later rereads the
 * player's buy records to update the remaining count.
 */
using UnityEngine;
using LittleEmpire2;
using System;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;

public class BattleShopItem : MonoBehaviour {

    public UISprite SpriteIcon;
    public UISprite SpriteIconFrame;
    public UISprite SpriteIconFrameBg;
    public UILabel LabelItemNum;
    public UILabel LabelDescription;
    public UILabel LabelItemName;

    public UILabel LabelAlreadyNum;
    public UILabel LabelNeedNum;
    public UILabel LabelHeroLevel;
    public GameObject GOShowExchangeCount;

    public UIButton ButtonExchange;
    public GameObject ArtSide;//魔典
    public GameObject SoulIcon;//hero线小图标
    /// <summary>
    /// Shop config gid of this entry. Every handler looks the config up again by this gid, so
    /// InitBattleShopItem must run first.
    /// </summary>
    private int _gid;

	// Use this for initialization
    void Start()
    {
	}
	
	// Update is called once per frame
    void Update()
    {
	}

    void OnFrameIconClick(GameObject obj)
    {
        // Tips show the item the entry gives (itemGid), not the shop entry itself.
        var conf = App.Instance.configMgr.GetBattleShopItem(_gid);

        UIUtils.OnIconClickShowTips(conf.itemGid);
    }


    public void OnExchangeButtonClick(GameObject t)
    {
        var roleInfo = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        var battleShopConf = App.Instance.configMgr.GetBattleShopItem(_gid);
        // Two gates in order: the arena score must reach the entry's scoreCount, and then the
        // player's level must reach the required level.
        if (roleInfo.user.arena.score >= battleShopConf.scoreCount)
        {
            // The required level is parsed back from LabelHeroLevel, which InitBattleShopItem set
            // to userLevel + 1. The player's level gets the same plus one, so userLevel 9 shows
            // "10" and a player at level 9 passes with 10 >= 10.
            var int32 = int.Parse(LabelHeroLevel.text);
            if (roleInfo.user.level + 1 >= int32)
            {
                // The pending gid is stored on the frame before the request goes up, so the
                // reply handler can tell which item was bought.
                BattleListFrame.Instance.SelectedIndex = _gid;
                App.Instance.GUIFrameMgr.MsgMgr.SendMsg(new GUISendUpwardsMsg(
                                                                          base.gameObject,
                                                                          "ArenaShopExchangeReq",
                                                                          _gid));
            }
            else
            {
                // If the level is too low, the message text is formatted with the required level.
                UICommon.ShowMessageBox(string.Format(App.Instance.TextMgr.GetMutiText("text_192"), int32));
            }
        }
        else
        {
            UICommon.ShowMessageBox(App.Instance.TextMgr.GetMutiText("text_668"));
        }
    }

    public void RefreshBuyItem()
    {
        var battleSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        var dataList = battleSys.user.buyRecord;
        // Looks for the buy record whose gid equals this entry's gid. If none exists, the labels
        // and button are left as they were.
        for (int index = 0; index < dataList.Count; ++index)
        {
            PBViewUserBuyRecord itemGid = dataList[index];
            if (itemGid.gid == _gid)
            {
                this.SetAlreadyBuyCount(itemGid, this._gid);
                return;
            }
        }
    }

    private void SetAlreadyBuyCount(PBViewUserBuyRecord userBuyRecord, int arenaShopConfGid)
    {
        this.SetAlreadyBuyCount(userBuyRecord, App.Instance.configMgr.GetBattleShopItem(arenaShopConfGid));
    }

    private void SetAlreadyBuyCount(PBViewUserBuyRecord userBuyRecord, PBArenaShopConf arenaShopConf)
    {
        // A missing record counts as no purchases yet.
        if (null == userBuyRecord)
        {
            userBuyRecord = new PBViewUserBuyRecord();
            userBuyRecord.totalCount = 0;
            userBuyRecord.dailyCount = 0;
        }

        int alreadyNum = 0;
        // A total limit takes precedence over a daily one: with totalQuantity 5 and totalCount 2,
        // 3 remain. With neither limit set, the entry counts as unlimited and the remaining-count
        // display is hidden.
        if (arenaShopConf.totalQuantity > 0)
        {
            alreadyNum = arenaShopConf.totalQuantity - userBuyRecord.totalCount;
            GOShowExchangeCount.SetActive(true);
        }
        else if (arenaShopConf.dailyQuantity > 0)
        {
            alreadyNum = arenaShopConf.dailyQuantity - userBuyRecord.dailyCount;
            GOShowExchangeCount.SetActive(true);
        }
        else
        {
            alreadyNum = Int32.MaxValue;
            GOShowExchangeCount.SetActive(false);
        }

        LabelAlreadyNum.text = alreadyNum.ToString();

        // Exchange is possible only while something remains, so a remaining count of 0 or below
        // disables the button.
        ButtonExchange.isEnabled = alreadyNum > 0;
    }

    public void InitBattleShopItem(PBArenaShopConf arenaShopConf, PBViewUserBuyRecord ubr)
    {
        _gid = arenaShopConf.gid;
        LabelNeedNum.text = arenaShopConf.scoreCount.ToString();
        // The required level is shown plus one. OnExchangeButtonClick parses this label back, so
        // it must stay a plain integer.
        LabelHeroLevel.text = (arenaShopConf.userLevel + 1).ToString();

        SetAlreadyBuyCount(ubr, arenaShopConf);

        // The shop config is turned into a reward view so the shared UIUtils.SetIconFrame can draw
        // the icon, frame, name, count and description.
        PBViewReward pbViewReward = new PBViewReward();
        pbViewReward.type = arenaShopConf.itemGid;
        pbViewReward.count = arenaShopConf.itemCount;
        pbViewReward.level = arenaShopConf.itemLevel;

        SoulIcon.SetActive(((GlobalType)pbViewReward.type).IsHeroSoul());
        UIUtils.SetIconFrame(pbViewReward, SpriteIconFrame, SpriteIconFrameBg, SpriteIcon, LabelItemName, LabelItemNum, LabelDescription);

        // Handlers are assigned rather than added, so calling InitBattleShopItem again replaces
        // them instead of stacking them.
        UIEventListener.Get(ButtonExchange.gameObject).onClick = OnExchangeButtonClick;
        UIEventListener.Get(SpriteIconFrame.gameObject).onClick = OnFrameIconClick;

        // The artifact side marker shows for artifacts and artifact fragments alike.
        if (((GlobalType)arenaShopConf.itemGid).IsArtifact()
            || ((GlobalType)arenaShopConf.itemGid).IsArtifactFragment())
        {
            ArtSide.SetActive(true);
        }
        else
        {
            ArtSide.SetActive(false);
        }
    }

}
