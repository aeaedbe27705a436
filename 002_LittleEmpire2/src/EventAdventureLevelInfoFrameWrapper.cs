/*
 * Shows the details of one event type and starts its battles. SetType stores the type and fills
 * the labels: remaining challenges out of the maximum, stamina cost, and reward icons from the
 * user-level config at difficulty 0. Fight buttons 0 to 2 pass a difficulty to OnFightBtn, which
 * checks the play count and then stamina. If stamina is short, it opens a dialog to buy or use the
 * stamina item. Otherwise it stores the raid type, level config and difficulty on Battle3DState
 * statics and sends a prepare request. Awake keeps the labels' original colours so refreshes can
 * switch between red and normal.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;

public class EventAdventureLevelInfoFrameWrapper : MonoBehaviour
{
    public UILabel TitleLabel;
    public UILabel ChallengeCountLabel;
    public UILabel StaminaLabel;

    public UILabel NoDropLabel;
    public GameObject[] DifficultGroupObjs;

    public GameObject[] RewardFrames;
    public ItemIcon[] RewardIcons;
    public ItemBackground[] RewardBackgroundIcons;
    public GameObject[] BackgroundFrames;

    /// <summary>
    /// The event type, 1-based as on the selection screen; every lookup here reads it, so SetType
    /// must run before the buttons are used.
    /// </summary>
    private int m_currentType;

    private Color m_nNormalColor;
    private Color m_nStaminaNormalColor;

    private static LittleEmpire2.GameLogic.UI.DialogEventHandler dialogEventProcess;

    void Awake()
    {
        // Captured once so RefreshUI can restore these colours after turning the labels red.
        m_nNormalColor = ChallengeCountLabel.color;
        m_nStaminaNormalColor = StaminaLabel.color;
    }

    public void SetType(int type)
    {
        m_currentType = type;
        RefreshUI();
    }

    private void RefreshUI()
    {
        var selfData = (LittleEmpire2.GameLogic.DataSystem.DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
        var dataEventAdventure = (LittleEmpire2.GameLogic.DataSystem.DataSysEventAdventure)App.Instance.DataSysMgr.GetDataSys(DataSysID.EventAdventure);
        var eventInstance = dataEventAdventure.GetData(m_currentType);
        var config = App.Instance.configMgr.EventInstanceConfigManager.GetConfig(m_currentType);
        // Rewards shown are those of difficulty 0 at the user's level, whichever difficulty is
        // chosen later.
        var config2 = config.GetLevelConfig(selfData.user.level, 0);
        TitleLabel.text = App.Instance.TextMgr.GetMutiText(config.nameId);
        ChallengeCountLabel.color = eventInstance.PlayCount >= eventInstance.MaxCount ? Color.red : m_nNormalColor;
        // Remaining plays over the maximum; for example, PlayCount 2 with MaxCount 5 shows "3/5".
        ChallengeCountLabel.text = (eventInstance.MaxCount - eventInstance.PlayCount).ToString() + "/" + eventInstance.MaxCount;
        // Red only when stamina is below the cost; stamina equal to the cost keeps the normal
        // colour.
        StaminaLabel.color = (selfData.user.stamina < config.staminaCost) ? Color.red : m_nStaminaNormalColor;
        StaminaLabel.text = config.staminaCost.ToString();

        NoDropLabel.gameObject.SetActive(config2.reward.Count == 0);
        // Fills at most as many frames as exist; for example, 4 frames and 2 rewards fill frames 0
        // and 1, and rewards beyond the frame count are not shown.
        for (int i = 0; i < Mathf.Min(RewardFrames.Length, config2.reward.Count); i++)
        {
            RewardFrames[i].SetActive(true);
            RewardIcons[i].SetIconType((GlobalType)config2.reward[i].type, 0);
            RewardFrames[i].GetComponent<ItemFrame>().SetItemType((GlobalType)config2.reward[i].type);
            RewardBackgroundIcons[i].SetItemType((GlobalType)config2.reward[i].type);
        }

        // Hides the frames the first loop left unused, frames 2 and 3 in that example; when
        // rewards outnumber frames this loop does not run.
        for (int i = config2.reward.Count; i < RewardFrames.Length; i++)
        {
            RewardFrames[i].SetActive(false);
        }
    }


    public void OnInfoBtn()
    {
        var config = App.Instance.configMgr.EventInstanceConfigManager.GetConfig(m_currentType);

        var dlgDesc = App.Instance.TextMgr.GetMutiText(config.descriptionId).Replace("\\n", "\n");
        // The no-op handler is created once and kept in the static field for later clicks.
        if (dialogEventProcess == null) dialogEventProcess = (bool bfalse) => { };

        LittleEmpire2.GameLogic.UI.UICommon.ShowCommonDlg(dlgDesc, dialogEventProcess, true);
    }

    private void OnInsufficientStanima()
    {
        var dataItem1 = (LittleEmpire2.GameLogic.DataSystem.DataSysItem)App.Instance.DataSysMgr.GetDataSys(DataSysID.Item);
        var SelfData = (LittleEmpire2.GameLogic.DataSystem.DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
        var dataStore = (LittleEmpire2.GameLogic.DataSystem.DataSysShop)App.Instance.DataSysMgr.GetDataSys(DataSysID.Shop);
        int shopGid = App.Instance.configMgr._gameConfig.globalConf.staminaItemShopGid;
        int dwItemTypeID = App.Instance.configMgr._gameConfig.globalConf.staminaItemId;
        var store_item_config = App.Instance.configMgr.GetItemConf(dwItemTypeID);
        var curritem_config = App.Instance.configMgr.GetStoreItemConf(shopGid, 0);
        // The price and owned count are read once here, and the dialog shows these values as they
        // were when it opened.
        int price1 = dataStore.CalSingleShopItemMojo(shopGid);
        int havecount1 = dataItem1.GetItemCount(dwItemTypeID);
        System.Action showBuyStoreItemDlg = null;

        showBuyStoreItemDlg = delegate ()
        {
            string strDesc1 = string.Format((string)App.Instance.TextMgr.GetMutiText("text_517"), (object)store_item_config.sp);
            string strFeaturelDesc = (string)App.Instance.TextMgr.GetMutiText("text_516");
            string strLeftString = (string)App.Instance.TextMgr.GetMutiText("text_452");
            string strRightString = (string)App.Instance.TextMgr.GetMutiText("text_453");
            string strVipFeatureLevel = string.Empty;
            LittleEmpire2.GameLogic.UI.DialogEventHandler BuyDlgEventhandle = (bool bfalse) => { };
            // The dialog shows the price with the mojo icon and the owned count with the stamina
            // icon; the left button buys and the right button uses.
            LittleEmpire2.GameLogic.UI.UICommon.ShowCommonDlg(
                strDesc1,
                false,
                "icon_mojo",
                "icon_tili",
                price1.ToString(),
                havecount1.ToString(),
                strLeftString,
                strRightString,
                strVipFeatureLevel,
                BuyDlgEventhandle,
                delegate ()
                {
                    Logger.Log("Left button hit.");
                    // Buying needs mojo strictly above the price; for example, price 50 with mojo
                    // 50 shows the text_515 toast.
                    if (SelfData.user.mojo <= price1)
                    {
                        LittleEmpire2.GameLogic.UI.UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_515"));
                        return;
                    }
                    com.zenmera.highlordserver.proto.view.PBViewUserBuyRecord record = dataStore.GetBuyRecord(shopGid);
                    // The daily cap applies only when the config specifies one and a buy record
                    // exists; it is reached once dailyCount equals or exceeds dailyQuantity.
                    if (curritem_config.dailyQuantitySpecified && record != null && curritem_config.dailyQuantity <= record.dailyCount)
                    {
                        LittleEmpire2.GameLogic.UI.UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_518"));
                        return;
                    }
                    LittleEmpire2.GameLogic.HttpMsgSender.HttpItemSender.SendBuyItemRequset(shopGid, 0, 1);
                    return;
                }
                , delegate ()
                {
                    Logger.Log("Right button hit.");
                    // The right button uses one owned stamina item, sets the bag tip text before
                    // sending the use request, and closes the common dialog.
                    com.zenmera.highlordserver.proto.view.PBViewItem item = SelfData.GetItem(dwItemTypeID);
                    if (item != null)
                    {
                        LittleEmpire2.GameLogic.UI.BagFrame.UseItemTip = string.Format((string)App.Instance.TextMgr.GetMutiText("text_527"), (object)store_item_config.sp);
                        LittleEmpire2.GameLogic.HttpMsgSender.HttpItemSender.SendPBItemUseMessage(item.id, 1, 0L);
                        App.Instance.GUIFrameMgr.DeActive(GUIFrameID.CommonDialog, false);
                    }
                    else
                    {
                        LittleEmpire2.GameLogic.UI.UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_655"));
                    }
                }
                );

        };
        showBuyStoreItemDlg.Invoke();
    }

    public void OnFightBtn0()
    {
        OnFightBtn(0);
    }

    public void OnFightBtn1()
    {
        OnFightBtn(1);
    }

    public void OnFightBtn2() {
        OnFightBtn(2);
    }


    private void OnFightBtn(int nTypeOfDifficulty)
    {
        Logger.Log("On Fight Button trigger: " + nTypeOfDifficulty);

        var selfData = (LittleEmpire2.GameLogic.DataSystem.DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
        var dataEventAdventure = (LittleEmpire2.GameLogic.DataSystem.DataSysEventAdventure)App.Instance.DataSysMgr.GetDataSys(DataSysID.EventAdventure);
        var eventInstance = dataEventAdventure.GetData(m_currentType);
        var config = App.Instance.configMgr.EventInstanceConfigManager.GetConfig(m_currentType);

        // Unlike the display, this uses the level config for the chosen difficulty.
        var config2 = config.GetLevelConfig(selfData.user.level, nTypeOfDifficulty);


        // Play count is checked before stamina, so a used-up event shows text_732 even when
        // stamina is also short.
        if (eventInstance.PlayCount >= eventInstance.MaxCount)
        {
            LittleEmpire2.GameLogic.UI.UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_732"));
        }
        else if (selfData.user.stamina < config.staminaCost)
        {
            OnInsufficientStanima();
        }
        else {
            StartFight(config2, nTypeOfDifficulty);
        }
    }

    private void StartFight(LittleEmpire2.GameLogic.Conf.EventInstanceLevelConfig subConfig,int nTypeOfDifficulty)
    {
        // The raid type, level config and difficulty are stored on Battle3DState statics before
        // the prepare request is sent.
        LittleEmpire2.GameLogic.GameState.Battle3DState.raidType = m_currentType;
        LittleEmpire2.GameLogic.GameState.Battle3DState.raidInstanceConf = subConfig;
        LittleEmpire2.GameLogic.GameState.Battle3DState.rank = nTypeOfDifficulty;

        LittleEmpire2.GameLogic.HttpMsgSender.HttpBattleSender.RaidInstancePrepareRequest(m_currentType, nTypeOfDifficulty);
    }
}
