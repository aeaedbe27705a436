/*
 * Builds the artifact loot screen. InitUI gives a row to every artifact the player's level can
 * loot and to every artifact the player holds fragments for, creating a row in the main grid and a
 * combiner in the combine grid under the same index. The selected index is static, so it outlives
 * a rebuild; InitUI restores it by scrolling both panels or falls back to the first row. Dragging
 * the combine panel snaps to a cell and moves the selection, and SynthesisArtifact sends the
 * combine request for the selected index, plays an effect and rebuilds one second later. The
 * war-avoid countdown and the dialog to buy or use the war-avoid item are handled here too.
 */
using UnityEngine;
using System;
using com.zenmera.highlordserver.proto.view;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.Base.Util;

public class LootFrameWrapper : MonoBehaviour
{
    public UIGrid ArtifactGrid;
    public UIGrid ArtifactCombineGrid;
    public GameObject ArtifactItem;
    public GameObject ArtifactCombineItem;
    public Transform ArtifactPanel;
    public Transform CombinePanel;

    public GameObject LeftTimeObject;
    public GameObject LeftTimeBackGround;
    public UILabel WarAvoidTimer;
    public GameObject CenterTex;
    public BoxCollider CombineButtonCollider;

    /// <summary>
    /// Pair 0 belongs to the main artifact list and shows with more than four rows; pair 1 belongs
    /// to the combine list and shows with more than one.
    /// </summary>
    public GameObject arrowUp0, arrowDown0, arrowUp1, arrowDown1;

    public UILabel LabelCost;
    public UILabel LabelGrabProtect;
    public UILabel currentPower;

    public GameObject effect;

    /// <summary>
    /// Particle systems under effect, found and stopped in Start and restarted by PlayEffect.
    /// </summary>
    ParticleSystem[] pss;
    /// <summary>
    /// Cell widths read in Start; each is the panel offset per index, so index i sits at i times
    /// the width.
    /// </summary>
    float artifactItemOffset;
    float combineItemOffset;
    /// <summary>
    /// Static, so it is shared by every instance and kept across rebuilds; it is the key into
    /// ArtifactDic, ArtifactCombineDic and CanSynthesisArtifact.
    /// </summary>
    static int scrollSelectedIndex;
    int currentIndex = 0;
    int topIndex = 6;
    int lowIndex = 3;
    /// <summary>
    /// Seconds between a successful combine and the rebuild of the UI.
    /// </summary>
    float ScrollFunctionDelayTime = 1f;

    /// <summary>
    /// ArtifactDic, ArtifactCombineDic and CanSynthesisArtifact all use the row index 0 to n-1 that
    /// InitUI assigns; CanSynthesisArtifact maps that index to the artifact gid.
    /// </summary>
    Dictionary<int, GameObject> ArtifactDic = new Dictionary<int, GameObject>();
    Dictionary<int, GameObject> ArtifactCombineDic = new Dictionary<int, GameObject>();
    /// <summary>
    /// Artifact gid with its held fragments: lootable artifacts first in config order, then
    /// artifacts reached only through held fragments, in the order first met.
    /// </summary>
    List<KeyValuePair<int, List<PBViewArtifactFragment>>> sortedList = new List<KeyValuePair<int, List<PBViewArtifactFragment>>>();
    Dictionary<int, int> CanSynthesisArtifact = new Dictionary<int, int>();
    /// <summary>
    /// Item gid the war-avoid dialog uses for price, daily stock and use.
    /// </summary>
    int warAvoidItemGID = 50000014;

    public void PlayEffect()
    {
        for (int i = 0; i < pss.Length; i++)
        {
            // Simulate(0) resets each system to its start, so a second combine restarts the effect
            // instead of continuing the first.
            pss[i].Simulate(0);
            pss[i].Play();
        }
    }

    void InitUI()
    {
        DataSysUser ds = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        LabelCost.text = App.Instance.configMgr._gameConfig.globalConf.grabCostPower.ToString();

        // Config times are seconds and dividing by 3600 keeps whole hours, e.g. 7200 gives 2 and
        // shows "02:00"; minutes are dropped.
        int startHour = App.Instance.configMgr._gameConfig.globalConf.grabProtectStartTime / 3600;
        int endHour = App.Instance.configMgr._gameConfig.globalConf.grabProtectEndTime / 3600;
        string startTime = startHour < 10 ? "0" + startHour + ":00" : startHour + ":00";
        string endTime = endHour < 10 ? "0" + endHour + ":00" : endHour + ":00";

        LabelGrabProtect.text = string.Format(App.Instance.TextMgr.GetMutiText("text_633"), startTime, endTime);

        currentPower.text = ds.user.power.ToString();

        // All index maps and old rows are cleared before the rebuild, so the indexes restart at 0.
        ArtifactCombineDic.Clear();
        ArtifactDic.Clear();
        sortedList.Clear();
        CanSynthesisArtifact.Clear();
        Radical.DeactivateChildren(ArtifactGrid.transform);
        Radical.DeactivateChildren(ArtifactCombineGrid.transform);
        Radical.DestroyChildren(ArtifactGrid.transform);
        Radical.DestroyChildren(ArtifactCombineGrid.transform);

        // Every artifact lootable at the user's level gets a row, even with no fragments held.
        List<int> artList = App.Instance.configMgr.GetCanLootArtifactByLevel(ds.user.level);
        foreach (int id in artList)
        {
            sortedList.Add(new KeyValuePair<int, List<PBViewArtifactFragment>>(id, new List<PBViewArtifactFragment>()));
        }

        // Fragments with count 0 are skipped; the rest join the list of the artifact their config
        // combines into, and an artifact not yet in sortedList is appended at the end.
        foreach (PBViewArtifactFragment pbArtFragment in ds.user.heroArtFragments)
        {
            if (pbArtFragment.count == 0)
            {
                continue;
            }
            PBArtifactFragmentConf conf = App.Instance.configMgr.GetArtifactFragmentConf(pbArtFragment.gid);
            int artifactID = conf.synthesisArtifactGid;

            List<PBViewArtifactFragment> addingList = GetArtFragmentList(artifactID);
            if (addingList == null)
            {
                addingList = new List<PBViewArtifactFragment>();
                sortedList.Add(new KeyValuePair<int, List<PBViewArtifactFragment>>(artifactID, addingList));
            }
            addingList.Add(pbArtFragment);
        }
        int index = 0;
        // Each entry makes two objects with the same index: a combiner in the combine grid and a
        // row in the main grid whose QuickIntMessage param holds that index.
        foreach (KeyValuePair<int, List<PBViewArtifactFragment>> kvp in sortedList)
        {
            int artifactId = kvp.Key;
            List<PBViewArtifactFragment> artFragmentP = kvp.Value;
            GameObject g2 = (GameObject)Instantiate(ArtifactCombineItem);
            g2.SetActive(true);
            g2.transform.parent = ArtifactCombineGrid.transform;
            g2.transform.localScale = Vector3.one;
            g2.transform.localPosition = Vector3.zero;
            g2.GetComponent<ArtifactCombiner>().InitCombiner(artifactId, artFragmentP);
            ArtifactCombineDic.Add(index, g2);
            GameObject g = (GameObject)Instantiate(ArtifactItem);
            g.SetActive(true);
            g.transform.parent = ArtifactGrid.transform;
            g.transform.localScale = Vector3.one;
            g.transform.localPosition = Vector3.zero;
            g.GetComponent<QuickIntMessage>().param = index;
            g.GetComponent<LootArtifactItem>().RefreshItemByGid(artifactId, 0, ds.GetMyArtifactTotalNum(artifactId));
            // Rows can drag their scroll view only when there are more than four, the same limit
            // that shows arrow pair 0.
            g.GetComponent<UIDragScrollView>().enabled = sortedList.Count > 4 ? true : false;
            ArtifactDic.Add(index, g);
            CanSynthesisArtifact.Add(index, artifactId);
            index++;
        }
        ArtifactCombineGrid.Reposition();
        ArtifactGrid.Reposition();

        // If the saved index still fits, the selection is restored 0.01 s later through
        // RealScrollFunction; otherwise row 0 is selected and both panels reset. E.g. a saved
        // index of 5 with 3 rows falls back to row 0, and with no rows nothing is selected.
        if (ArtifactDic.Count > scrollSelectedIndex)
        {
            Invoke("RealScrollFunction", 0.01f);
        }else
        {
            if (ArtifactDic.Count > 0)
            {
                SelectArtifact(0);
            }
            ArtifactPanel.GetComponent<UIScrollView>().ResetPosition();
            CombinePanel.GetComponent<UIScrollView>().ResetPosition();
        }

        int sortCount = ArtifactDic.Count;
        bool showArrow = sortCount <= 1 ? false : true;
        arrowUp1.SetActive(showArrow);
        arrowDown1.SetActive(showArrow);
        bool artifactArrow = sortCount <= 4 ? false : true;
        arrowUp0.SetActive(artifactArrow);
        arrowDown0.SetActive(artifactArrow);

        UpdateWarAvoidItemTime();
        // The center texture shows only when there is no artifact row.
        CenterTex.SetActive(0 == ArtifactDic.Count);
    }

    /// <summary>
    /// Linear search of sortedList by artifact gid; it returns null when the gid is absent, which
    /// InitUI uses to append a new entry.
    /// </summary>
    List<PBViewArtifactFragment> GetArtFragmentList(int artID)
    {
        List<PBViewArtifactFragment> pbFragList = null;
        foreach (KeyValuePair<int, List<PBViewArtifactFragment>> kvp in sortedList)
        {
            if (kvp.Key == artID)
            {
                pbFragList = kvp.Value;
                break;
            }
        }
        return pbFragList;
    }

    private void RealScrollFunction()
    {
        SelectArtifactWithBothScroll(scrollSelectedIndex);
    }

    /// <summary>
    /// Runs ScrollFunctionDelayTime after a successful combine; the rebuild reads the updated
    /// fragments and turns the combine button on again.
    /// </summary>
    void RefreshUIAfterCombine()
    {
        InitUI();
        CombineButtonCollider.enabled = true;
    }

    void RemoveCurrentIndex()
    {
        // Hides both objects of the selected index and drops its gid; the two object maps keep
        // their entries.
        ArtifactDic[scrollSelectedIndex].SetActive(false);        
        ArtifactCombineDic[scrollSelectedIndex].SetActive(false);
        CanSynthesisArtifact.Remove(scrollSelectedIndex);
    }

    void Start()
    {
        // The drag handler steps the selection; the stopped particle systems then play only
        // through PlayEffect.
        CombinePanel.GetComponent<UIScrollView>().onDragFinished = OnCombineDragFinish;
        artifactItemOffset = ArtifactGrid.cellWidth;
        combineItemOffset = ArtifactCombineGrid.cellWidth;
        pss = effect.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < pss.Length; i++)
        {
            pss[i].Stop();
        }
    }

    /// <summary>
    /// Marks the row and springs the combine panel so the chosen combiner is in view: panel y is
    /// index times cell width, e.g. index 2 with cells of 100 gives 200.
    /// </summary>
    public void SelectArtifact(int index)
    {
        UpdateSelectedMark(index);
        scrollSelectedIndex = index;
        float value = scrollSelectedIndex * combineItemOffset;
        SpringPanel.Begin(CombinePanel.gameObject, new Vector3(0, value, 0), 10.0f);
    }

    public void SelectArtifactWithBothScroll(int index)
    {
        UpdateSelectedMark(index);
        scrollSelectedIndex = index;
        float value = scrollSelectedIndex * combineItemOffset;
        SpringPanel.Begin(CombinePanel.gameObject, new Vector3(0, value, 0), 10.0f);

        // The main panel shows four rows, so the selection is kept in the bottom one: index 5
        // gives top row 2 and offset 2 times the cell width, while indexes below 4 leave the panel
        // at the top.
        int mainIndex = scrollSelectedIndex < 4 ? 0 : scrollSelectedIndex - 3;
        value = mainIndex * artifactItemOffset;
        SpringPanel.Begin(ArtifactPanel.gameObject, new Vector3(0, value, 0), 10.0f);
    }

    private void CloseLootUI()
    {
        App.Instance.GUIFrameMgr.DeActive(GUIFrameID.Loot, false);
    }

    private void UpdateSelectedMark(int index)
    {
        // Assumes ArtifactDic keys run from 0 to Count-1, as InitUI assigns them.
        for (int i = 0; i < ArtifactDic.Count; i++)
        {
            ArtifactDic[i].GetComponent<LootArtifactItem>().Select(i == index);
        }
    }

    void OnCombineDragFinish()
    {
        // A move of more than a quarter cell from the selected position steps one index in the
        // drag direction, and anything smaller springs back. E.g. with cells of 100, index 2 and
        // the panel at 230, delta 30 is over 25, so value becomes 300.
        float value = scrollSelectedIndex * combineItemOffset;
        float deltaValue = CombinePanel.localPosition.y - value;
        int oldIndex = scrollSelectedIndex;
        if (Math.Abs(deltaValue) > combineItemOffset / 4)
        {
            if (deltaValue < 0)
            {
                value -= combineItemOffset;
            }
            else
            {
                value += combineItemOffset;
            }
            // The new index comes from the snapped offset, e.g. offset 300 with cells of 100 gives
            // index 3; it is clamped to the range of artifacts.
            scrollSelectedIndex = Math.Max(0, Math.Min(Mathf.RoundToInt(value / combineItemOffset), ArtifactDic.Count - 1));
            value = scrollSelectedIndex * combineItemOffset;
        }
        SpringPanel.Begin(CombinePanel.gameObject, new Vector3(0, value, 0), 10.0f);


        if (oldIndex != scrollSelectedIndex)
        {
            UpdateSelectedMark(scrollSelectedIndex);
        }

        // topIndex is set only at its declaration, to 6, so this block runs after every drag.
        if (topIndex > 4)
        {
            // Top visible row from the main panel's offset, truncated: y 250 with cells of 100
            // gives 2, so rows 2 to 5 show. A selection above them scrolls it to the top, one
            // below them to the bottom row.
            int index = (int)ArtifactPanel.localPosition.y / (int)artifactItemOffset;
            currentIndex = index;
            lowIndex = index + 3;
            if (scrollSelectedIndex < currentIndex)
            {
                SpringPanel.Begin(ArtifactPanel.gameObject, new Vector3(0, scrollSelectedIndex * artifactItemOffset, 0), 10.0f);
            }
            else if (scrollSelectedIndex > lowIndex)
            {
                int v = scrollSelectedIndex - 3;
                SpringPanel.Begin(ArtifactPanel.gameObject, new Vector3(0, v * artifactItemOffset, 0), 10.0f);
            }
        }
    }

    public void SynthesisArtifact()
    {
        // Nothing happens when no combiner exists at the selected index; the combiner decides
        // whether its fragments suffice, and a toast shows when they don't.
        if (ArtifactCombineDic.ContainsKey(scrollSelectedIndex))
        {
            if (ArtifactCombineDic[scrollSelectedIndex].GetComponent<ArtifactCombiner>().CanSynthesis())
            {
                // The button stays off until RefreshUIAfterCombine, so the same combine cannot be
                // sent twice; if the reply is null it is turned back on.
                CombineButtonCollider.enabled = false;
                // Sends the artifact gid stored for this index, not the index itself.
                LittleEmpire2.GameLogic.HttpMsgSender.HttpLootListSender.SendPBSynthesisArtifactRequest(CanSynthesisArtifact[scrollSelectedIndex], (message) =>
                {
                    if (null != message)
                    {
                        SynthesisArtifactOver();
                    }
                    else
                    {
                        CombineButtonCollider.enabled = true;
                    }
                });
            }
            else
            {
                UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_638"));
            }
        }
    }

    void SynthesisArtifactOver()
    {
        // The combiner updates itself through SendMessage right away, while the full rebuild runs
        // ScrollFunctionDelayTime later.
        ArtifactCombineDic[scrollSelectedIndex].SendMessage("SynthesisArtifact");
        Invoke("RefreshUIAfterCombine", ScrollFunctionDelayTime);
        PlayEffect();
    }

    /// <summary>
    /// Opens the common dialog for the war-avoid item: the first icon and count show its shop price
    /// in mojo, the second the unused items held, with BuyNoWarItem and UserNoWarItem as the two
    /// callbacks.
    /// </summary>
    public void ShowNoWar()
    {
        DataSysUser dsUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        DataSysItem dsItem = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
        PBItemConf itemConf = App.Instance.configMgr.GetItemConf(warAvoidItemGID);
        string textOk = App.Instance.TextMgr.GetMutiText("text_452");
        string textCancel = App.Instance.TextMgr.GetMutiText("text_453");
        DataSysShop dsShop = App.Instance.DataSysMgr.GetDataSys(DataSysID.Shop) as DataSysShop;

        PBStoreConf conf = App.Instance.configMgr.GetStoreItemConf(warAvoidItemGID, 0);
        int need = dsShop.CalSingleShopItemMojo(warAvoidItemGID);
        string title = App.Instance.TextMgr.GetMutiText("text_627");
        bool isCountdown = false;
        string icon1 = "icon_mojo";
        string icon2 = itemConf.icon;
        // NGUI colour tags mark the price red when mojo does not exceed it, so 50 mojo with a
        // price of 50 also shows red.
        string count1 = dsUser.user.mojo <= need ? "[ff0000]" + need.ToString() : "[ffffff]" + need.ToString();
        string count2 = dsItem.GetUnUsedItemCount(warAvoidItemGID).ToString();
        UICommon.ShowCommonDlg(title, isCountdown, icon1, icon2, count1, count2, textOk, textCancel, string.Empty, null, BuyNoWarItem, UserNoWarItem);                
    }

    /// <summary>
    /// Checks mojo against the store's basic price, with ShopFrame handling a shortfall, then the
    /// daily buy limit, and only then requests one unit of the item.
    /// </summary>
    public void BuyNoWarItem()
    {
        DataSysUser dsUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;

        PBStoreConf conf = App.Instance.configMgr.GetStoreItemConf(warAvoidItemGID, 0);
        if (!ShopFrame.Instance.HasEnoughMojo(conf.basicPrice, null))
        {
            ShopFrame.Instance.DealInsufficientMojo(null);
            return;
        }

        int maxNum = conf.dailyQuantity;

        if (ShopFrame.Instance.GetMaxBuyNumber(warAvoidItemGID) <= 0)
        {
            UICommon.ShowToast("can not buy more today!!!");
            return;
        }

        LittleEmpire2.GameLogic.HttpMsgSender.HttpItemSender.SendBuyItemRequset(warAvoidItemGID, 0, 1);
    }

    /// <summary>
    /// Uses one held unit through the bag and closes the common dialog; with none held it only
    /// shows a toast.
    /// </summary>
    public void UserNoWarItem()
    {
        DataSysUser dsUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;

        PBViewItem pvi = dsUser.GetUnUsedItem(warAvoidItemGID);
        if (pvi == null || pvi.count <= 0)
        {
            UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_655"));
            return;
        }
        BagFrame.BagUseItem(pvi);
        App.Instance.GUIFrameMgr.DeActive(GUIFrameID.CommonDialog, false);
    }

    /// <summary>
    /// Returns the count of the first non-zero buy cost in the store config, or 0 when there is
    /// none.
    /// </summary>
    int GetCost(PBStoreConf conf)
    {
        foreach (PBViewReward pbViewReward in conf.buyCosts)
        {
            if (pbViewReward.count != 0)
            {
                return pbViewReward.count;
            }
        }
        return 0;
    }

    private void UpdateWarAvoidItemTime()
    {
        if (DataSysUser.warAvoidLeftTime > 0)
        {
            // Cancelling first keeps repeated InitUI calls from stacking several repeating ticks,
            // which would make the timer count down faster.
            CancelInvoke("MinusOneSecond_WarAvoid");
            InvokeRepeating("MinusOneSecond_WarAvoid", 0.01f, 1.0f);
            LeftTimeObject.SetActive(true);
            LeftTimeBackGround.SetActive(true);
        }
        else
        {
            CancelInvoke("MinusOneSecond_WarAvoid");
            WarAvoidTimer.text = string.Empty;
            LeftTimeObject.SetActive(false);
            LeftTimeBackGround.SetActive(false);
        }
    }

    /// <summary>
    /// Each tick lowers the static DataSysUser.warAvoidLeftTime itself, so every reader sees it
    /// fall; at 0 the tick stops and the timer hides.
    /// </summary>
    private void MinusOneSecond_WarAvoid()
    {
        if (DataSysUser.warAvoidLeftTime <= 0)
        {
            CancelInvoke("MinusOneSecond_WarAvoid");
            WarAvoidTimer.text = string.Empty;
            LeftTimeObject.SetActive(false);
            LeftTimeBackGround.SetActive(false);
            return;
        }
        DataSysUser.warAvoidLeftTime -= 1;
        WarAvoidTimer.text = SysUtil.ParseSecondsToTime(DataSysUser.warAvoidLeftTime);
    }
}
