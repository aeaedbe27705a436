/*
 * Shows the star-chest rewards for one adventure instance and lets the player claim them.
 * RefreshUI reads the instance's total star rank, the star thresholds from the global config and
 * the chest config, then fills one item group per reward tier. It runs again when the user data
 * changes or the instance id is set. A withdraw button sends a GUI message that reaches
 * WithdrawImpl, which checks the threshold and then either asks the server to open the chest or
 * shows a toast.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LittleEmpire2.UnityEx;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.HttpMsgHandler;
using LittleEmpire2.GameLogic.HttpMsgSender;
using com.zenmera.highlordserver.proto.rpc;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2;

public class AdventureRewardFrameWrapper : MonoBehaviour
{
    public UILabel StarCountLabel;
    public UILabel[] StarCountLevelLabels;
    public UIButton[] WithdrawButtons;
    public GameObject[] GotLabelObjs;
    public UISprite[] ChestIcons;
    public GameObject[] ItemGroups;
    public GameObject[] BackgroundGroups;
    public AdventureSweepRewardItem RewardItem;
    public UIGrid[] Grid;



    /// <summary>
    /// Chest sprites by tier index: the first array is for unclaimed chests, the second for claimed
    /// ones, so tiers above index 2 have no sprite.
    /// </summary>
    public static readonly string[] chestIcon = new string[] {"icon_box_glod", "icon_box_silver", "icon_box_normal"};
    public static readonly string[] chestBgIcon = new string[] {"icon_box_glod2", "icon_box_silver2", "icon_box_normal2"};
    int instanceID;
    DataSysUser mDataSysUser;
    // Use this for initialization
    void Start()
    {
        mDataSysUser = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
        // Every user data change rebuilds the whole panel, including all reward item instances.
        mDataSysUser.Change += OnDataChange; 
    }

    void OnDestroy()
    {
        // Start may not have run before the object is destroyed, so the reference can still be
        // null here.
        if (mDataSysUser != null)
        {
            // Removes the handler so the user data system stops calling RefreshUI on this
            // component once it is destroyed.
            mDataSysUser.Change -= OnDataChange; 
        }
    }

    void OnDataChange(DataSysUser  dataUser)
    {
        RefreshUI();
    }

    void SetInstanceID(int iID)
    {
        instanceID = iID;
        RefreshUI();
    }

    void RefreshUI()
    {
        DataSysAdventure dataAdventure = (DataSysAdventure)App.Instance.DataSysMgr.GetDataSys(DataSysID.Adventure);
        // Without the adventure data system the rank counts as 0, so the label reads 0.
        int totalRank = dataAdventure == null ? 0 : dataAdventure.GetTotalLevelRank(instanceID);
        List<int> starCountList = App.Instance.configMgr._gameConfig.globalConf.starChestOpenCounts;

        StarCountLabel.text = totalRank.ToString();

        // Fills only as many threshold labels as exist on both sides, so a longer config list or a
        // longer label array is cut to the shorter one.
        for (int i = 0; i < Mathf.Min(StarCountLevelLabels.Length, starCountList.Count); i++)
        {
            StarCountLevelLabels[i].text = starCountList[i].ToString();
        }

        InstanceChestConfigManager instanceChestConf = App.Instance.configMgr.chestConfigManager;
        InstanceChestConfig instanceConfig = instanceChestConf.chestDict[instanceID];

        // Tier i uses slot i of ItemGroups, WithdrawButtons, GotLabelObjs, ChestIcons, Grid and
        // the two sprite arrays. The config's reward count must not exceed any of their lengths.
        for (int i = 0; i < instanceConfig.reward.Count; i++)
        {
            ItemGroups[i].SetActive(true);
            bool isRewarded = dataAdventure.IsStarChestWithdrawn(instanceID, i);
            WithdrawButtons[i].gameObject.SetActive(!isRewarded);
            GotLabelObjs[i].SetActive(isRewarded);
            ChestIcons[i].spriteName = isRewarded ? chestBgIcon[i] : chestIcon[i];
            // Old reward items are removed before new ones are instantiated, so repeated refreshes
            // do not stack duplicates.
            Grid[i].gameObject.RemoveAllChildren();
            for (int subIndex = 0; subIndex < instanceConfig.reward[i].Count; subIndex++)
            {
                GameObject item = (GameObject)Instantiate(RewardItem.gameObject);
                item.SetActive(true);
                item.transform.parent = Grid[i].transform;
                item.transform.ResetLocalTRS();
                AdventureSweepRewardItem rewardItem = item.GetComponent<AdventureSweepRewardItem>();
                rewardItem.SetData(instanceConfig.reward[i][subIndex]);
            }
            // Asks the grid to lay out the new children again on its next update.
            Grid[i].repositionNow = true;
        }
        // Hides the groups for tiers the instance does not have, e.g. with 2 tiers and 3 groups,
        // group 2 is hidden.
        for (int i = instanceConfig.reward.Count; i < ItemGroups.Length; i++)
        {
            ItemGroups[i].SetActive(false);
        }

        // Only the background matching the tier count stays active: with 2 tiers,
        // BackgroundGroups[1] is shown and the rest are hidden. With 0 tiers, none is shown.
        for (int i = 0; i < BackgroundGroups.Length; i++)
        {
            BackgroundGroups[i].SetActive(i == instanceConfig.reward.Count - 1);
        }
    }

    public void OnWithdrawBtn0()
    {
        Withdraw(0);
    }

    public void OnWithdrawBtn1()
    {
        Withdraw(1);
    }

    public void OnWithdrawBtn2()
    {
        Withdraw(2);
    }

    public void Withdraw(int type)
    {
        // The call goes upward through the GUI message manager by name with RequireReceiver, so
        // some object up the chain must have a WithdrawImpl method.
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(new GUISendUpwardsMsg(gameObject, "WithdrawImpl", type, SendMessageOptions.RequireReceiver));
    }

    public void WithdrawImpl(int type)
    {
        DataSysAdventure dataAdventure = (DataSysAdventure)App.Instance.DataSysMgr.GetDataSys(DataSysID.Adventure);
        int totalRank = dataAdventure == null ? 0 : dataAdventure.GetTotalLevelRank(instanceID);
        List<int> starCountList = App.Instance.configMgr._gameConfig.globalConf.starChestOpenCounts;

        // The tier index also indexes the threshold list. Example: thresholds [10, 20, 30], rank
        // 15, tier 1: 15 < 20, so the toast is shown and no request is sent.
        if (totalRank >= starCountList[type])
        {
            int iID = instanceID;
            int rank = type;
            HttpInstanceMsgHandler.InstanceChestOpenHandler onChestOpen = (PBStarChestOpenMessage msg) => 
            {
                if (msg != null)
                {
                    ReceiveRewardFrame rewardFrame = (ReceiveRewardFrame)App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.ReceiveReward); 
                    // The rewards are stored on the frame before it is activated, so they are in
                    // place when it opens.
                    rewardFrame.m_rewards = msg.response.reward;
                    App.Instance.GUIFrameMgr.Active(GUIFrameID.ReceiveReward);
                    Logger.Log("Obtain chest rewards: " + string.Join(",", rewardFrame.m_rewards.Select(p=>"("+p.type + ", " + p.level + ", " + p.count).ToArray()));
                    App.Instance.SoundMgr.Play(AudioResources.reward);
                }
                else
                {
                    // A null message means the request failed. The network wait frame is closed so
                    // the UI does not stay blocked.
                    App.Instance.GUIFrameMgr.DeActive(GUIFrameID.NetWait);
                    Logger.Log("Network error on HttpInstanceChestSender.SendStarChestOpenRequest.");
                }
            };

            HttpInstanceMsgSender.SendStarChestOpenRequest(iID, rank, onChestOpen);
        }
        else
        {
            UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_654"));
        }
    }
}
