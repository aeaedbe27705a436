/*
 * Drives a Unity panel that shows one adventure level's details, including per-difficulty gold and
 * experience, stars, remaining challenges, sweep cooldown and rewards, and handles its fight and
 * sweep buttons. SetConfig stores the level config and calls RefreshUI, which reads it together
 * with the adventure, item and user data systems. User-data Change events call RefreshUI again
 * while the panel is visible. A coroutine started in OnEnable rewrites the sweep labels every
 * second. The fight and sweep handlers check their conditions in a fixed order and open a
 * buy-or-use dialog when stamina, challenge count or cooldown blocks them; otherwise they send the
 * request.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.rpc;
using LittleEmpire2;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.HttpMsgSender;

public class AdventureLevelInfoFrameWrapper : MonoBehaviour
{
    // Outlook.
    public UILabel ChapterTitleLabel;
    public UILabel LevelLabel;
    public UILabel ChallengeCountLabel;
    public UILabel StaminaLabel;
    public UILabel SweepItemLabel;
    public UILabel NoDropLabel;
    public UILabel[] GoldLabels;
    public UILabel[] EXLabels;
    public UISprite[] StarSprites;
    public UISprite[] DiffInfoStarSprites;
    public GameObject[] DifficultGroupObjs;
    public UILabel[] SweepLabels;
    public GameObject[] RewardFrames;
    public ItemIcon[] RewardIcons;
    public ItemBackground[] RewardBackgroundIcons;
    public GameObject[] BackgroundFrames;
    public GameObject[] SoulIndicatorObj;
    public GameObject[] ArtifactIndicatorObj;
    public UIButton[] FightButtons;
    public GameObject[] EquipFragmentIndicatorObj;

    // Data
    private InstanceLevelConfig m_InstanceConfig;
    /// <summary>
    /// Assigned only in RefreshUI, so it stays null until a non-null config has been shown, and the
    /// sweep-label code checks for that null.
    /// </summary>
    private DataSysAdventure m_DataSys;
    private DataSysUser m_DataSysUser;
    /// <summary>
    /// Static, so every instance of this panel shares it. OnFightBtn sets it once a battle request
    /// is sent and then ignores further clicks. OnEnable clears it when the panel is shown again.
    /// </summary>
    public static bool m_BattleFlag = false;

    void Start()
    {
        m_DataSysUser = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
        // OnDestroy removes this handler with a new delegate for the same target and method.
        // Delegate removal matches on target and method, so that removal undoes this subscription.
        m_DataSysUser.Change += new Action<DataSysUser>(OnDataChange);
    }

    void OnDestroy()
    {
        if (m_DataSysUser != null)
        {
            m_DataSysUser.Change -= new Action<DataSysUser>(OnDataChange);
        }
    }

    /// <summary>
    /// OnDataChange
    /// </summary>
    private void OnDataChange(DataSysUser ds)
    {
        // User data can change while the panel is hidden, and m_InstanceConfig is still null
        // while the chapter state shows the panel before a level is chosen, so refresh only a
        // visible panel with a level.
        if (gameObject.activeInHierarchy && m_InstanceConfig != null)
        {
            RefreshUI();
        }
    }

    /// <summary>
    /// SetConfig
    /// </summary>
    /// <param name="config"></param>
    public void SetConfig(InstanceLevelConfig config)
    {
        m_InstanceConfig = config;

        if (config != null)
        {
            RefreshUI();
        }
    }

    private bool IsSweepCoolingDown()
    {
        // A cooldown counts as running whenever the remaining sweep time is non-zero. With no
        // adventure data yet, this reports no cooldown.
        return m_DataSys != null && m_DataSys.leftSweepTime != TimeSpan.Zero;
    }

    private void RefreshSweepLabels()
    {
        if (m_DataSys != null)
        {
            TimeSpan coolDown = m_DataSys.leftSweepTime;

            for (int i = 0; i < SweepLabels.Length; i++)
            {
                if (coolDown != TimeSpan.Zero)
                {
                    // Shows the TimeSpan's components as hh:mm:ss; for example, 1 hour 5 minutes 3
                    // seconds shows as 01:05:03. Hours is the 0–23 component, so whole days do not
                    // appear.
                    SweepLabels[i].text = string.Format("{0:00}:{1:00}:{2:00}", coolDown.Hours, coolDown.Minutes, coolDown.Seconds);
                }
                else
                {
                    // Once the cooldown reaches zero, the same labels switch to the formatted
                    // count of sweeps left for this level.
                    SweepLabels[i].text = string.Format(App.Instance.TextMgr.GetMutiText("text_454"), m_DataSys.GetLevelSweepCountLeft(m_InstanceConfig.levelId));
                }
            }
        }
    }

    /// <summary>
    /// SweepTimer
    /// </summary>
    /// <returns></returns>
    private IEnumerator SweepTimer()
    {
        // The loop never ends by itself. Unity stops a GameObject's coroutines when it is
        // deactivated, and OnEnable starts a new one, so one timer runs per activation.
        while (true)
        {
            RefreshSweepLabels();
            yield return new WaitForSeconds(1);
        }
    }

    void OnEnable()
    {
        Logger.Log("SweepTimer starts.");
        m_BattleFlag = false;
        StartCoroutine(SweepTimer());
    }

    /// <summary>
    /// RefreshUI
    /// </summary>
    private void RefreshUI()
    {
        LevelLabel.text = App.Instance.TextMgr.GetMutiText(m_InstanceConfig.nameTextId);
        m_DataSys = (DataSysAdventure)App.Instance.DataSysMgr.GetDataSys(DataSysID.Adventure);

        // Shows remaining challenges over the daily maximum; for example, a maximum of 3 with 1
        // play gives "2/3".
        ChallengeCountLabel.text = (m_InstanceConfig.maxPlayCountDaily - m_DataSys.GetLevelCount(m_InstanceConfig.levelId)) + "/" + m_InstanceConfig.maxPlayCountDaily;

        StaminaLabel.text = m_InstanceConfig.staminaCost.ToString();

        DataSysItem itemSys = (DataSysItem)App.Instance.DataSysMgr.GetDataSys(DataSysID.Item);
        SweepItemLabel.text = itemSys.GetItemCount(App.Instance.configMgr._gameConfig.globalConf.sweepItemId).ToString();

        int i;

        // Indexes GoldLabels and EXLabels up to diffCount, so both arrays need at least diffCount
        // entries. Every difficulty shows the same playerExp; only the gold differs.
        for (i = 0; i < m_InstanceConfig.diffCount; i++)
        {
            GoldLabels[i].text = m_InstanceConfig.golds[i].ToString();
            EXLabels[i].text = m_InstanceConfig.playerExp.ToString();
        }

        // Blanks the labels of difficulties this level does not have.
        for (i = m_InstanceConfig.diffCount; i < GoldLabels.Length; i++)
        {
            GoldLabels[i].text = string.Empty;
            EXLabels[i].text = string.Empty;
        }

        // Clamped by the array length, unlike the loops just above.
        for (i = 0; i < Mathf.Min(m_InstanceConfig.diffCount, DifficultGroupObjs.Length); i++)
        {
            DifficultGroupObjs[i].SetActive(true);
        }

        for (i = m_InstanceConfig.diffCount; i < DifficultGroupObjs.Length; i++)
        {
            DifficultGroupObjs[i].SetActive(false);
        }

        RefreshSweepLabels();

        // The rank drives both the star and button loops below. For example, rank 1 lights star 0
        // and enables fight buttons 0 and 1, leaving difficulty 2 grey and disabled. Cleared
        // difficulties plus the next one can be fought.
        int currentDifficultLevel = m_DataSys.GetLevelRank(m_InstanceConfig.levelId);

        for (i = 0; i < Mathf.Min(m_InstanceConfig.diffCount, StarSprites.Length); i++)
        {
            StarSprites[i].gameObject.SetActive(true);

            if (i < currentDifficultLevel)
            {
                // DiffInfoStarSprites and FightButtons are indexed alongside StarSprites, so they
                // need at least as many entries as the clamp allows.
                StarSprites[i].spriteName = DiffInfoStarSprites[i].spriteName = "icon_pve_level";
            }
            else
            {
                StarSprites[i].spriteName = DiffInfoStarSprites[i].spriteName = "icon_pve_level_gray";
            }

            FightButtons[i].isEnabled = (i <= currentDifficultLevel);
        }

        for (i = m_InstanceConfig.diffCount; i < StarSprites.Length; i++)
        {
            StarSprites[i].gameObject.SetActive(false);
        }

        // The "no drop" label is shown only when the level has no rewards.
        NoDropLabel.gameObject.SetActive(m_InstanceConfig.reward.Count == 0);

        // RewardIcons, RewardBackgroundIcons and the three indicator arrays are indexed in
        // parallel with RewardFrames, so they need entries for every shown reward.
        for (i = 0; i < Mathf.Min(RewardFrames.Length, m_InstanceConfig.reward.Count); i++)
        {
            RewardFrames[i].SetActive(true);
            RewardIcons[i].SetIconType((GlobalType)m_InstanceConfig.reward[i].type, 0);

            // Item background.
            GlobalType itemType = (GlobalType)m_InstanceConfig.reward[i].type;
            RewardFrames[i].GetComponent<ItemFrame>().SetItemType(itemType);
            RewardBackgroundIcons[i].SetItemType(itemType);

            // At most one kind of indicator lights per reward, chosen from the reward's
            // GlobalType: hero soul, artifact or artifact fragment, or equipment fragment.
            SoulIndicatorObj[i].SetActive(itemType.IsHeroSoul());
            ArtifactIndicatorObj[i].SetActive(itemType.IsArtifact() || itemType.IsArtifactFragment());
            EquipFragmentIndicatorObj[i].SetActive(itemType.IsEquipFragment());
        }
        
        for (i = m_InstanceConfig.reward.Count; i < RewardFrames.Length; i++)
        {
            RewardFrames[i].SetActive(false);
        }

        for (i = 0; i < BackgroundFrames.Length; i++)
        {
            // Only the frame at index diffCount - 1 is active; for example, 3 difficulties
            // activate frame 2. A diffCount of 0 activates none.
            BackgroundFrames[i].SetActive(i == m_InstanceConfig.diffCount - 1);
        }

        ChapterTitleLabel.text = App.Instance.configMgr.InstanceConfigManager.GetInstanceName(m_InstanceConfig.instanceId);
    }

    /// <summary>
    /// One public entry per button, so each can be wired without an argument; each passes its
    /// difficulty index.
    /// </summary>
    public void OnFightBtn0()
    {
        OnFightBtn(0);
    }

    public void OnFightBtn1()
    {
        OnFightBtn(1);
    }

    public void OnFightBtn2()
    {
        OnFightBtn(2);
    }

    /// <summary>
    /// Shows the stamina dialog, where the left button buys the stamina item from the shop and the
    /// right button uses one the player already owns.
    /// </summary>
    private void OnInsufficientStanima()
    {
        var itemSys = (DataSysItem)App.Instance.DataSysMgr.GetDataSys(DataSysID.Item);
        var userSys = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
        var shopSys = (DataSysShop)App.Instance.DataSysMgr.GetDataSys(DataSysID.Shop);
        int shopId = App.Instance.configMgr._gameConfig.globalConf.staminaItemShopGid;
        int itemId = App.Instance.configMgr._gameConfig.globalConf.staminaItemId;

        var conf = App.Instance.configMgr.GetItemConf(itemId);
        var storeConf = App.Instance.configMgr.GetStoreItemConf(shopId, 0);
        int mojo = shopSys.CalSingleShopItemMojo(shopId);
        int itemCount = itemSys.GetItemCount(itemId);

        // Declared as null first because the showDialog lambda captures these variables. They are
        // assigned below before showDialog runs, so the dialog receives the real handlers.
        DialogFeature1EventHandler OnBuyBtn = null;
        DialogFeature2EventHandler OnUseItemBtn = null;

        Action showDialog = () =>
        {
            UICommon.ShowCommonDlg(
                string.Format(App.Instance.TextMgr.GetMutiText("text_517"), conf.sp), // "行动力不足".
                false, // mojo warning.
                "icon_mojo",
                "icon_tili",
                mojo.ToString(),
                itemCount.ToString(),
                App.Instance.TextMgr.GetMutiText("text_452"),  // "购买".
                App.Instance.TextMgr.GetMutiText("text_453"), // "使用道具". 
                string.Empty, // Msg3.
                (bool clickOrKey) => { }, // Msg dlg.
                OnBuyBtn,
                OnUseItemBtn);
        };

        OnBuyBtn = () =>
        {
            // 购买按钮.
            Logger.Log("Left button hit.");

            // Uses <=, so a balance exactly equal to the price is also refused; for example, a
            // price of 50 with 50 mojo shows the toast.
            if (userSys.user.mojo <= mojo)
            {
                UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_515"));
                return;
            }

            var buyRecord = shopSys.GetBuyRecord(shopId);

            // The daily purchase limit applies only when the store entry specifies one and a buy
            // record exists for that shop entry.
            if (storeConf.dailyQuantitySpecified && buyRecord != null && storeConf.dailyQuantity <= buyRecord.dailyCount)
            {
                UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_518"));
                return;
            }

            HttpItemSender.SendBuyItemRequset(shopId, 0, 1);
        };

        OnUseItemBtn = () =>
        {
            // 使用道具按钮 
            Logger.Log("Right button hit.");

            // A null record means the player owns none of the item, and the toast is shown instead
            // of a use request.
            var itemRecord = userSys.GetItem(itemId);

            if (itemRecord != null)
            {
                BagFrame.UseItemTip = string.Format(App.Instance.TextMgr.GetMutiText("text_527"), conf.sp);
                HttpItemSender.SendPBItemUseMessage(itemRecord.id, 1, 0);

                // Closes the dialog right after sending the use request, without waiting for a
                // reply.
                App.Instance.GUIFrameMgr.DeActive(GUIFrameID.CommonDialog, false);
            }
            else
            {
                UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_655"));
            }
        };

        showDialog();
    }

    /// <summary>
    /// Same buy-or-use dialog as the stamina case, but for the sweep item and its shop entry. The
    /// buy handler checks only the mojo balance, not a daily limit.
    /// </summary>
    private void OnSweepCoolingDown(int rank)
    {
        var itemSys = (DataSysItem)App.Instance.DataSysMgr.GetDataSys(DataSysID.Item);
        var userSys = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
        var shopSys = (DataSysShop)App.Instance.DataSysMgr.GetDataSys(DataSysID.Shop);
        int itemId = App.Instance.configMgr._gameConfig.globalConf.sweepItemId;
        int shopId = App.Instance.configMgr._gameConfig.globalConf.sweepItemShopGid;
        int mojo = shopSys.CalSingleShopItemMojo(shopId);
        int itemCount = itemSys.GetItemCount(itemId);

        DialogFeature1EventHandler OnBuyBtn = () =>
        {
            // 购买按钮.
            Logger.Log("Left button hit.");

            if (userSys.user.mojo <= mojo)
            {
                UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_515"));
                return;
            }

            Logger.Log("Buying sweep item using store ID: " + shopId + "(item ID: " + itemId + ")");

            HttpItemSender.SendBuyItemRequset(shopId, 0, 1);
        };

        DialogFeature2EventHandler OnUseItemBtn = () =>
        {
            // 使用道具按钮 
            Logger.Log("Right button hit.");

            var itemRecord = userSys.GetItem(itemId);

            if (itemRecord != null)
            {
                BagFrame.UseItemTip = App.Instance.TextMgr.GetMutiText("item_020012");
                HttpItemSender.SendPBItemUseMessage(itemRecord.id, 1, 0);

                App.Instance.GUIFrameMgr.DeActive(GUIFrameID.CommonDialog, false);
            }
            else
            {
                UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_655"));
            }
        };

        UICommon.ShowCommonDlg(
            App.Instance.TextMgr.GetMutiText("text_467"), 
            false,
            "icon_mojo",
            "icon_ticket",
            mojo.ToString(),
            itemCount.ToString(),
            App.Instance.TextMgr.GetMutiText("text_452"), // "购买".
            App.Instance.TextMgr.GetMutiText("text_453"), // "使用道具".
            string.Empty, // Msg3.
            (bool clickOrKey) => { }, OnBuyBtn, OnUseItemBtn);
    }

    /// <summary>
    /// Stops with a toast, without offering a dialog, once this level's resets have reached
    /// refreshCount. Otherwise it offers to buy or use the reset item.
    /// </summary>
    private void OnInsufficientChallengeCount(int difficultyLevel, bool isSweepBtn = true)
    {
        if (m_DataSys.GetLevelResetCount(m_InstanceConfig.levelId) >= m_InstanceConfig.refreshCount)
        {
            UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_519"));
            return;
        }

        var itemSys = (DataSysItem)App.Instance.DataSysMgr.GetDataSys(DataSysID.Item);
        int itemId = App.Instance.configMgr._gameConfig.globalConf.instanceResetItemId;
        var userSys = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
        var shopSys = (DataSysShop)App.Instance.DataSysMgr.GetDataSys(DataSysID.Shop);
        var storeConf = App.Instance.configMgr.GetStoreItemConf(itemId, 0);
        int mojo = shopSys.CalSingleShopItemMojo(itemId);

        DialogFeature1EventHandler OnBuyBtn = () =>
        {
            // 购买按钮.
            Logger.Log("Left button hit.");

            var buyRecord = shopSys.GetBuyRecord(itemId);

            // Unlike the stamina purchase, a dailyQuantity of 0 is treated as no limit here
            // because of the final > 0 term.
            if (storeConf.dailyQuantitySpecified && buyRecord != null 
                && storeConf.dailyQuantity <= buyRecord.dailyCount && storeConf.dailyQuantity > 0)
            {
                UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_520"));
                return;
            }

            // Too little mojo opens a mojo-warning dialog here rather than a toast, with only the
            // message and its button text filled.
            if (userSys.user.mojo <= mojo)
            {
                UICommon.ShowCommonDlg(
                    App.Instance.TextMgr.GetMutiText("text_431"), // "魔石不足."
                    true, // mojo warning.
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    App.Instance.TextMgr.GetMutiText("text_451"),
                    null,
                    null,
                    null);

                return;
            }

            Logger.Log("Buying ResetItem w/ GID: " + itemId);
            HttpItemSender.SendBuyItemRequset(itemId, 0, 1);
        };

        DialogFeature2EventHandler OnUseItemBtn = () =>
        {
            // 使用道具按钮 
            Logger.Log("Right button hit.");

            var itemRecord = userSys.GetItem(itemId);

            if (itemRecord != null)
            {
                BagFrame.UseItemTip = "Challenge count reset successfully, and this message requires i18n.";
                // Passes the level id as the third argument, where the other use requests in this
                // class pass 0.
                HttpItemSender.SendPBItemUseMessage(itemRecord.id, 1, m_InstanceConfig.levelId);

                App.Instance.GUIFrameMgr.DeActive(GUIFrameID.CommonDialog, false);
            }
            else
            {
                UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_655"));
            }
        };

        DialogEventHandler OnBack = (bool clickOrKey) =>
        {
            // 返回按钮.
        };

        // The formatted message gets the single-item mojo price as its argument, and trailing
        // spaces are appended to the format string.
        UICommon.ShowCommonDlg(              // "刷新次数消耗{0}，确认刷新？"
            string.Format(App.Instance.TextMgr.GetMutiText("text_466") + "                  ", mojo),
            false, 
            "icon_mojo",
            "icon_bugle",
            mojo.ToString(),
            itemSys.GetUnUsedItemCount(itemId).ToString(), 
            App.Instance.TextMgr.GetMutiText("text_452"), 
            App.Instance.TextMgr.GetMutiText("text_453"), 
            string.Empty, OnBack, OnBuyBtn, OnUseItemBtn);
    }

    public void OnSweepBtn0()
    {
        OnSweepBtn(0);
    }

    private void TestSweepResultPanel()
    {
        App.Instance.GUIFrameMgr.Active(GUIFrameID.AdventureSweepResult);
    }

    public void OnSweepBtn1()
    {
        OnSweepBtn(1);
    }

    public void OnSweepBtn2()
    {
        OnSweepBtn(2);
    }

    /// <summary>
    /// Checks run in order: player level gate, cleared difficulty, stamina for all remaining
    /// sweeps, cooldown, remaining count. Only then is the sweep request sent.
    /// </summary>
    public void OnSweepBtn(int difficultyLevel)
    {
        var userSys = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);

        if (userSys.user.level < App.Instance.configMgr._gameConfig.globalConf.sweepOpenLevel)
        {
            // The toast shows sweepOpenLevel + 1; for example, a configured 9 is displayed as 10.
            UICommon.ShowToast(string.Format(App.Instance.TextMgr.GetMutiText("text_656"),
                App.Instance.configMgr._gameConfig.globalConf.sweepOpenLevel + 1));
            return;
        }

        var adventureSys = (DataSysAdventure)App.Instance.DataSysMgr.GetDataSys(DataSysID.Adventure);

        /// Difficulty check.
        int rankToSweep = adventureSys.GetLevelRank(m_InstanceConfig.levelId);

        // Only cleared difficulties can be swept. With rank 2, difficulties 0 and 1 pass and 2 is
        // refused.
        if (difficultyLevel >= rankToSweep)
        {
            UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_653"));
            return;
        }

        int levelSweepCountLeft = adventureSys.GetLevelSweepCountLeft(m_InstanceConfig.levelId);
        // Stamina must cover every remaining sweep at once; for example, 3 left at a cost of 6
        // needs 18. With 0 left the total is 0, so the check passes and the later checks decide.
        int totalStamina = levelSweepCountLeft * m_InstanceConfig.staminaCost;

        if (userSys.user.stamina < totalStamina)
        {
            OnInsufficientStanima();
            return;
        }

        if (IsSweepCoolingDown())
        {
            OnSweepCoolingDown(difficultyLevel);
            return;
        }

        if (levelSweepCountLeft == 0)
        {
            // Reached only when the stamina and cooldown checks have passed and no sweeps remain,
            // which offers the reset dialog.
            OnInsufficientChallengeCount(-1, false);
            return;
        }

        HttpInstanceMsgSender.SendSweepRequest(m_InstanceConfig.levelId, difficultyLevel, (PBInstanceSweepMessage sweepMsg) =>
        {
            // A null message is the failure case; no result frame is opened then.
            if (sweepMsg != null)
            {
                Logger.Log("Sweep rewards: " + string.Join(",", sweepMsg.response.result.Select(sweepReward =>
                    "[" + string.Join(", ", sweepReward.reward.Select(reward =>
                        "(" + reward.type + ", " + reward.count + ", " + reward.level + ")").ToArray()) + "]").ToArray()));

                // The response is stored on the result frame before it is activated, so the frame
                // has its data when it opens.
                var resultFrame = (AdventureSweepResultFrame)App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.AdventureSweepResult);
                resultFrame.mSweepResponse = sweepMsg.response;
                App.Instance.GUIFrameMgr.Active(GUIFrameID.AdventureSweepResult);
            }
            else
            {
                Logger.Log("Sweep Response returns failure.");
            }
        });
    }

    /// <summary>
    /// Checks the daily challenge count before stamina, so a player lacking both sees the reset
    /// dialog first.
    /// </summary>
    private void OnFightBtn(int difficultyLevel)
    {
        if (m_BattleFlag)
            return;

        var userSys = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);

        var adventureSys = (DataSysAdventure)App.Instance.DataSysMgr.GetDataSys(DataSysID.Adventure);

        /// Challenge Count.
        if (adventureSys.GetLevelCount(m_InstanceConfig.levelId) >= m_InstanceConfig.maxPlayCountDaily)
        {
            OnInsufficientChallengeCount(difficultyLevel);
            return;
        }

        if (userSys.user.stamina < m_InstanceConfig.staminaCost)
        {
            OnInsufficientStanima();
            return;
        }

        // The static battle state is filled with difficulty and config before the prepare request,
        // so the battle state can read them.
        Battle3DState.rank = difficultyLevel;
        Battle3DState.instanceConf = m_InstanceConfig;
        // Set before the request goes out, so further clicks are ignored until OnEnable clears the
        // flag.
        m_BattleFlag = true;

        HttpBattleSender.InstancePrepareRequest(m_InstanceConfig.levelId);
        // Hides this panel as soon as the prepare request is sent.
        App.Instance.GUIFrameMgr.DeActive(GUIFrameID.AdventureLevelInfo, true);
    }
}
