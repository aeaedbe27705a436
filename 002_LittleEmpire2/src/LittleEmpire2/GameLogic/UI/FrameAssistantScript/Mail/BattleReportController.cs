/*
 * Builds a scrolling list of battle reports from MailController, newest first. It subscribes to
 * the controller's Changed event in Awake and unsubscribes in OnDestroy. Start and every Changed
 * event call RefreshData, which empties the grid, clones the item template once per non-favourite
 * report and updates the empty indicator. After that, a coroutine waits one frame before it lays
 * out the grid and resets the scroll view. OnEnable recomputes the indicator and the scroll
 * layout, because RefreshData skips both while the object is inactive.
 */
using UnityEngine;
using System.Collections;
using LittleEmpire2.UnityEx;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;
using System;
using System.Linq;
using LittleEmpire2.GameLogic.Controller;

namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Mail
{
    /// <summary>
    /// Lists battle reports, either attack or defence reports depending on Mode, newest first,
    /// and rebuilds whenever the mail data changes.
    /// </summary>
    public class BattleReportController : MonoBehaviour
    {
        public GameObject ItemObject;
        public GameObject NoMailIndicator;
        public UIGrid ItemGrid;
        public FilterMode Mode = FilterMode.AttackBattle;

        private void Awake()
        {
            // Subscribing in Awake means mail changes that arrive before Start still rebuild the
            // list. The matching removal in OnDestroy stops the singleton from calling back into a
            // destroyed component.
            MailController.Instance.Changed += OnMailChanged;
        }

        // Use this for initialization
        private void Start()
        {
            RefreshData();
        }

        private void OnDestroy()
        {
            MailController.Instance.Changed -= OnMailChanged;
        }

        private List<ReportItem> GetReportItems()
        {
            switch (Mode)
            {
                case FilterMode.AttackBattle:
                    return MailController.Instance.AttackReportList;
                case FilterMode.DefenceBattle:
                // Any mode other than AttackBattle falls back to the defence reports.
                default:
                    return MailController.Instance.DefenseReportList;
            }
        }

        private void RefreshData()
        {
            ItemGrid.gameObject.RemoveAllChildren();
            // The reports are copied into a new list, so the sort below does not reorder the
            // controller's own list.
            var displayItems = new List<ReportItem>();
            displayItems.AddRange(GetReportItems());
            // The comparer returns 1 when a is older than b, so later times come first. For
            // example, reports at 10:00 and 11:00 end up ordered 11:00, then 10:00.
            displayItems.Sort((a, b) => a.Time < b.Time ? 1 : a.Time == b.Time ? 0 : -1);
            
            int archivedCount = 0;
            foreach (var item in displayItems)
            {
                // Reports kept in the favourites are skipped but counted so the empty indicator
                // ignores them.
                if (item.IsFavorite)
                {
                    archivedCount++;
                    continue;
                }
                // The template is activated on each clone, so the template itself can stay hidden
                // in the scene.
                var go = Instantiate(ItemObject) as GameObject;
                go.SetActive(true);
                // Setting the parent keeps the world pose, so the local position, rotation and
                // scale are reset afterwards to place the clone at the grid's origin.
                go.transform.parent = ItemGrid.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                var list = go.GetComponent<UISprite>();
                // The widget is told its parent changed, so after reparenting it re-binds to the
                // panel it now sits under.
                list.ParentHasChanged();
                var mailItem = go.GetComponent<MailListItem>();
                mailItem.itemType = MailListItem.ItemType.NotInFavoriteFolder;
                mailItem.SetData(item);
            }

            // Unity cannot start a coroutine on an inactive object, so the indicator and the
            // scroll reset are left to OnEnable in that case.
            if (gameObject.activeInHierarchy)
            {
                // Example: 5 reports with 2 favourites gives 3, and the indicator stays hidden. 2
                // reports that are both favourites gives 0, and the indicator is shown.
                NoMailIndicator.SetActive((this.GetReportItems().Count - archivedCount) <= 0);
                StartCoroutine(ResetScrollPosition());
            }
        }

        private void OnMailChanged(object sender, EventArgs e)
        {
            RefreshData();
        }

        IEnumerator ResetScrollPosition()
        {
            // Waiting one frame lets the newly instantiated items initialise before the grid
            // positions them.
            yield return null;
            if (ItemGrid != null)
            {
                ItemGrid.Reposition();

                // The UIScrollView is expected on the grid's direct parent. ResetPosition returns
                // the view to its start.
                UIScrollView scrollView = ItemGrid.transform.parent.gameObject.GetComponent<UIScrollView>();
                scrollView.ResetPosition();

                // set dirty to hide out-of-range items
                scrollView.GetComponent<UIPanel>().SetDirty();
            }
        }

        private void OnEnable()
        {
            // Same rule as RefreshData: the list counts as empty when every report is in the
            // favourites.
            NoMailIndicator.SetActive(GetReportItems().FindAll(item => !item.IsFavorite).Count() == 0);
            // This guards StartCoroutine in the same way as RefreshData.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(ResetScrollPosition());
            }
        }
    }
}
