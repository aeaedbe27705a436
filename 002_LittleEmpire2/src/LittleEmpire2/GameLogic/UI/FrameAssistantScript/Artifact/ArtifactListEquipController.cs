/*
 * Builds the data behind a scrolling equipment list from the user's equips and hands an
 * InfiniteListPopulator rows of ArtifactListEquipItemData, the type ArtifactListEquipItem.PushData
 * accepts. RefreshData runs on enable and on each ArtifactChange while active. It filters by
 * quality range, worn state and the selection container's blocked ids, sorts, and groups items
 * into rows when ColumnCount is above 1. RefreshData only sets a flag: Update rebuilds the table
 * on the next frame and resets the scroll position on the frame after.
 */
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Artifact
{
    /// <summary>
    /// 装备列表的控制。
    /// </summary>
    public class ArtifactListEquipController : MonoBehaviour
    {

        public GameObject ListItemObj;
        public int QualityLowBound;
        public int QualityHighBound;
        public EnhanceInputSelectionContainter selectionContainer;
        public bool HideEquipped;
        public SortModeEnum SortMode;

        /// <summary>
        /// 一行显示几个装备
        /// </summary>
        public int ColumnCount = 1;

        private List<PBViewEquip> _rawData;
        private UIGrid _grid;
        private UIScrollView _scrollView;

        private bool _needResetPosition;
        /// <summary>
        /// Set by RefreshData and consumed by the next Update, so several refreshes within one
        /// frame cause a single rebuild.
        /// </summary>
        private bool _refreshTabelView = false;

        private DataSysUser _dataSysUser = null;

        private Base.InfiniteList.InfiniteListPopulator _populator;
        private ArrayList _dataSource;

        private void Awake()
        {
            _needResetPosition = false;
            _grid = GetComponentInChildren<UIGrid>();
            _populator = GetComponent<Base.InfiniteList.InfiniteListPopulator>();
        }

        private void OnEnable()
        {
            // Also picks up equipment changes made while the object was inactive, since
            // OnDataChange skips those.
            RefreshData();
        }

        private void Start()
        {
            _scrollView = GetComponent<UIScrollView>();
            _dataSysUser = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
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
            {
                _dataSysUser.ArtifactChange -= OnDataChange;
            }
        }

        private void Update()
        {
            // The rebuild comes first and the scroll reset one frame later. A refresh requested
            // before that reset rebuilds again and pushes the reset one frame further.
            if (_refreshTabelView)
            {
                if (_populator != null && _dataSource != null) {
                    _populator.InitTableView(_dataSource,null);
                    _needResetPosition = true;
                }
                _refreshTabelView = false;
            }
            else if (_needResetPosition)
            {
                _scrollView.ResetPosition();
                _needResetPosition = false;
            }
        }

        /// <summary>
        /// Puts higher quality, then higher level, then higher id first; worn state is not
        /// considered. Example: quality 2 against quality 4 returns 1, so the quality 4 equip comes
        /// first.
        /// </summary>
        private int DefaultComparator(PBViewEquip a, PBViewEquip b)
        {
            if (a.GetConfQuality() == b.GetConfQuality() && a.level == b.level && a.id == b.id)
                return 0;
            return  a.GetConfQuality() < b.GetConfQuality() ||
                (a.GetConfQuality() == b.GetConfQuality() && a.level < b.level) ||
                (a.GetConfQuality() == b.GetConfQuality() && a.level == b.level && a.id < b.id)
                ? 1 : -1;
        }

        /// <summary>
        /// The reverse of DefaultComparator: lower quality, then lower level, then lower id first.
        /// </summary>
        private int EnhanceComparator(PBViewEquip a, PBViewEquip b)
        {
            if (a.GetConfQuality() == b.GetConfQuality() && a.level == b.level && a.id == b.id)
                return 0;
            return  a.GetConfQuality() > b.GetConfQuality() ||
                (a.GetConfQuality() == b.GetConfQuality() && a.level > b.level) ||
                (a.GetConfQuality() == b.GetConfQuality() && a.level == b.level && a.id > b.id)
                ? 1 : -1;
        }


        public void RefreshData()
        {
            DataSysUser bagUser = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
            _rawData = bagUser.user.equips;
            
            // Unlike the artifact list, nothing is filtered by the artifact frame's target hero.
            // ToList copies the matches, so sorting leaves the user's list in place.
            var listData = _rawData.Where(
                a =>
                    a.GetConfQuality() >= QualityLowBound &&
                    a.GetConfQuality() <= QualityHighBound &&
                    (!HideEquipped || a.heroId == 0) &&
                    (selectionContainer == null || !selectionContainer.BlockIDs.Contains(a.id))
                ).ToList();
            if (SortMode == SortModeEnum.Default)
                listData.Sort(DefaultComparator);
            else
                listData.Sort(EnhanceComparator);

            _dataSource = new ArrayList();
            if (ColumnCount == 1)
            {
                // Every row is made with heroID 0. In wear mode, ArtifactListEquipItem.SetData
                // takes the hero from the artifact frame instead.
                listData.ForEach(a =>
                        _dataSource.Add(
                            ArtifactListEquipItem.ArtifactListEquipItemData.Make(
                                a,
                                selectionContainer != null && selectionContainer.SelectedAttributeIDs.Contains(a.id),
                                0)));
            }
            else
            {
                // The row count is the ceiling of Count / ColumnCount, with null padding. Example:
                // 5 equips in 2 columns give 3 rows, the last being one equip and one null.
                int rowCount = listData.Count / ColumnCount;
                rowCount += listData.Count % ColumnCount == 0 ? 0 : 1;
                for (int i = 0; i < rowCount; ++i)
                {
                    // 一行
                    var itemData = new ArtifactListEquipItem.ArtifactListEquipItemData[ColumnCount];
                    for (int j = 0; j < ColumnCount; ++j)
                    {
                        int indexInList = i * ColumnCount + j;
                        if (indexInList < listData.Count)
                        {
                            itemData[j] = ArtifactListEquipItem.ArtifactListEquipItemData.Make(
                                listData[indexInList],
                                selectionContainer != null && selectionContainer.SelectedAttributeIDs.Contains(listData[indexInList].id),
                                0);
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
