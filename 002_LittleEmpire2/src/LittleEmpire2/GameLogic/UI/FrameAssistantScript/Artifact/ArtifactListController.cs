/*
 * Builds the data behind a scrolling artifact list from the user's artifacts and hands it to an
 * InfiniteListPopulator. RefreshData runs on enable and on each ArtifactChange while the object is
 * active. It filters by quality range, worn state, the artifact frame's select mode and the
 * selection container's blocked ids. It then sorts with one of two comparators and groups items
 * into rows when ColumnCount is above 1. RefreshData only sets a flag: Update rebuilds the table
 * on the next frame, then two frames later resets the scroll position and refreshes the table.
 */
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.Base;
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Artifact
{
    /// <summary>
    /// 神器列表的控制。
    /// 信息来源：ArtifactFrame，为了获得信息判断有没有装配过
    /// </summary>
    public class ArtifactListController : MonoBehaviour
    {
        public GameObject ListItemObj;
        public int QualityLowBound;
        public int QualityHighBound;
        public EnhanceInputSelectionContainter selectionContainer;
        public bool HideEquipped;

        /// <summary>
        /// _awaitDataAlign = 0：有刷新数据
        /// _awaitDataAlign > 0：需要数据对齐
        /// </summary>
        private int _awaitDataAlign;
        /// <summary>
        /// Set by RefreshData and consumed by the next Update, so several refreshes within one
        /// frame cause a single rebuild.
        /// </summary>
        private bool _refreshTabelView = false;

        private DataSysUser _dataSysUser = null;

        /// <summary>
        /// 一行显示几个装备
        /// </summary>
        public int ColumnCount = 1;

        public SortModeEnum SortMode = SortModeEnum.Default;
        private ArrayList _dataSource;
        private List<PBViewHeroArtifact> _rawData;

        private InfiniteListPopulator _populator;
        private UIScrollView _scrollView;


        private void Awake()
        {
            _awaitDataAlign = 0;
            _populator = GetComponent<InfiniteListPopulator>();
        }

        private void OnEnable()
        {
            Logger.Log("ArtifactListContrtoller.OnEnable() invoked.");
            // Also picks up artifact changes made while the object was inactive, since
            // OnDataChange skips those. On first activation it runs before Start.
            RefreshData();
        }

        private void Start()
        {
            _scrollView = GetComponent<UIScrollView>();
            _dataSysUser = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
            // Subscribed in Start, after the first OnEnable refresh. The null check in OnDestroy
            // covers an object destroyed before Start ran.
            _dataSysUser.ArtifactChange += OnDataChange;
        }

        private void OnDataChange(DataSysUser obeserved)
        {
            if (gameObject.activeInHierarchy)
                RefreshData();
        }

        void OnDestroy()
        {
            if (_dataSysUser != null) 
                _dataSysUser.ArtifactChange -= OnDataChange;
        }

        private void Update()
        {
            // 巨坑，一定要先刷新再ResetPosition;
            if (_refreshTabelView)
            {
                // A new refresh request takes priority over a running countdown and restarts it at
                // 2. If the populator or data is missing, no countdown starts and no reset
                // follows. Trace: the rebuild happens in frame N, the count drops to 1 in N+1, and
                // the reset runs in N+2.
                if (_populator != null && _dataSource != null) {
                    _populator.InitTableView(_dataSource,null);
                    _awaitDataAlign = 2;
                }
                _refreshTabelView = false;
            }
            else if (_awaitDataAlign > 0)
            {
                if (--_awaitDataAlign == 0)
                {
                    // After the position reset, the UIPanel on the same object is marked dirty and
                    // the table is refreshed.
                    _scrollView.ResetPosition();
                    _scrollView.GetComponent<UIPanel>().SetDirty();
                    _populator.RefreshTableView ();
                }
            }
        }

        /// <summary>
        /// Puts unworn artifacts (heroId 0) before worn ones, then orders by higher quality, higher
        /// level and higher id first. It returns 0 only when quality, level and id all match.
        /// Example: a worn at quality 4 against b unworn at quality 2 returns 1, so b comes first.
        /// </summary>
        public static int DefaultComparator(PBViewHeroArtifact a, PBViewHeroArtifact b)
        {
            if (a.GetConfQuality() == b.GetConfQuality() && a.level == b.level && a.id == b.id)
                return 0;
            bool a_space = a.heroId != 0 && b.heroId == 0;
            bool equal_space = (a.heroId == 0) == (b.heroId == 0);
            return a_space ||
                (equal_space && a.GetConfQuality() < b.GetConfQuality()) ||
                (equal_space && a.GetConfQuality() == b.GetConfQuality() && a.level < b.level) ||
                (equal_space && a.GetConfQuality() == b.GetConfQuality() && a.level == b.level && a.id < b.id)
                ? 1 : -1;
        }

        /// <summary>
        /// Ignores worn state and puts lower quality, then lower level, then lower id first.
        /// Example: quality 3 against quality 5 returns -1, so the quality 3 artifact comes first.
        /// </summary>
        public static int EnhanceComparator(PBViewHeroArtifact a, PBViewHeroArtifact b)
        {
            if (a.GetConfQuality() == b.GetConfQuality() && a.level == b.level && a.id == b.id)
                return 0;
            return a.GetConfQuality() > b.GetConfQuality() ||
                (a.GetConfQuality() == b.GetConfQuality() && a.level > b.level) ||
                (a.GetConfQuality() == b.GetConfQuality() && a.level == b.level && a.id > b.id)
                ? 1 : -1;
        }

        public void RefreshData()
        {
            var artifactFrame = (ArtifactFrame)App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.Artifact);
            // Without the artifact frame, blockEquip stays false, so blockWornID is never
            // compared.
            bool blockEquip = false;
            long blockWornID = -1;
            if (artifactFrame != null) {
                blockEquip = artifactFrame.SelectMode;
                blockWornID = artifactFrame.TargetHeroID;
                Logger.Log("Block equip worn ID: " +blockWornID);
            }

            DataSysUser bagUser = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
            _rawData = bagUser.user.artifacts;

            // In select mode an artifact is dropped only when it is worn by the frame's target
            // hero; unworn artifacts and those on other heroes stay. ToList copies the matches, so
            // sorting does not reorder the user's own list.
            var listData = _rawData.Where(
                a =>
                    a.GetConfQuality() >= QualityLowBound &&
                    a.GetConfQuality() <= QualityHighBound &&
                    (!HideEquipped || a.heroId == 0) &&
                    (!blockEquip || a.heroId == 0 || a.heroId != blockWornID) &&
                    (selectionContainer == null || !selectionContainer.BlockIDs.Contains(a.id))
                ).ToList();
            if (SortMode == SortModeEnum.Default)
                listData.Sort(DefaultComparator);
            else
                listData.Sort(EnhanceComparator);

            Logger.Log("Get " + listData.Count + " artifact(s).");

            _dataSource = new ArrayList();
            if (ColumnCount == 1)
            {
                // One row per artifact. The checked state comes from the selection container's
                // SelectedAttributeIDs and is false when there is no container.
                listData.ForEach(
                    a =>
                        _dataSource.Add(
                            ArtifactListItem.ArtifactListItemData.Make(
                                a,
                                selectionContainer != null && selectionContainer.SelectedAttributeIDs.Contains(a.id))));
            }
            else
            {
                // The row count is the ceiling of Count / ColumnCount, and unused slots in the
                // last row are null. Example: 7 artifacts with ColumnCount 3 give 3 rows, the last
                // holding one artifact and two nulls.
                int rowCount = listData.Count / ColumnCount;
                rowCount += listData.Count % ColumnCount == 0 ? 0 : 1;
                for (int i = 0; i < rowCount; ++i)
                {
                    // 一行
                    var itemData = new ArtifactListItem.ArtifactListItemData[ColumnCount];
                    for (int j = 0; j < ColumnCount; ++j)
                    {
                        int indexInList = i * ColumnCount + j;
                        if (indexInList < listData.Count)
                        {
                            itemData[j] = ArtifactListItem.ArtifactListItemData.Make(
                                listData[indexInList],
                                selectionContainer != null && selectionContainer.SelectedAttributeIDs.Contains(listData[indexInList].id));
                        }
                        else
                        {
                            itemData[j] = null;
                        }
                    }
                    _dataSource.Add(itemData);
                }
            }
            _refreshTabelView = true;
        }
    }
}
