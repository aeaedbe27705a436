/*
 * Shows every mail or report marked as a favourite, newest first. Start builds the list once and
 * then subscribes to MailController's Changed event, which rebuilds it. OnDestroy removes the
 * handler. RefreshData destroys the previous clones but keeps the template, fills each clone as a
 * mail or a report according to its category, and then, as in the battle list, updates the empty
 * indicator and resets the scroll one frame later when active.
 */
using System.Collections;
using LittleEmpire2.GameLogic.Controller;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;

namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Mail
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using LittleEmpire2.UnityEx;

    public class FavoriteMailController : MonoBehaviour
    {
        public GameObject MailItemObject;
        public GameObject ReportItemObject;
        public GameObject NoMailIndicator;
        public UIGrid ItemGrid;

        // Use this for initialization
        void Start()
        {
            RefreshData();
            // The handler is added only after the first build, so a change during Start does not
            // cause a second rebuild.
            MailController.Instance.Changed += OnMailChanged;
        }

        private void OnMailChanged(object sender, System.EventArgs e)
        {
            Logger.Log("Favorite mail changed event received.");
            RefreshData();
        }

        private List<BaseItem> GetItems()
        {
            // ServerMailList holds both mails and reports as BaseItem, so favourites of both kinds
            // are returned together.
            return MailController.Instance.ServerMailList.Where(item => item.IsFavorite).ToList();
        }

        private void RefreshData()
        {
            // Passing true includes inactive children, so a hidden template under the grid is
            // found too. It is skipped below so it can still be cloned.
            MailListItem[] allChildrenExceptTemplate = ItemGrid.GetComponentsInChildren<MailListItem>(true);
            for (int i = 0; i < allChildrenExceptTemplate.Length; i++)
            {
                if (allChildrenExceptTemplate[i].gameObject != MailItemObject)
                {
                    GameObject.Destroy(allChildrenExceptTemplate[i].gameObject);
                }
            }
            var displayItems = new List<BaseItem>();
            displayItems.AddRange(GetItems());
            // Same newest-first comparer as the battle report list.
            displayItems.Sort((a, b) => a.Time < b.Time ? 1 : a.Time == b.Time ? 0 : -1);
            foreach (var item in displayItems)
            {
                // Each favourite, whether mail or report, is cloned from MailItemObject.
                var go = Instantiate(MailItemObject) as GameObject;
                go.SetActive(true);
                go.transform.parent = ItemGrid.transform;
                go.transform.ResetLocalTRS();
                var list = go.GetComponent<UISprite>();
                list.ParentHasChanged();
                var mailItem = go.GetComponent<MailListItem>();
                mailItem.itemType = MailListItem.ItemType.InFavoriteFolder;
                // The category picks the overload. Any category that is not mail is cast to
                // ReportItem.
                if (item.Category.IsMail())
                {
                    mailItem.SetData((MailItem) item);
                }
                else
                {
                    mailItem.SetData((ReportItem) item);
                }
            }
            if (gameObject.activeInHierarchy)
            {
                // No favourites are filtered out here, so the list counts as empty only when there
                // are no favourites at all.
                NoMailIndicator.SetActive(displayItems.Count == 0);
                StartCoroutine(ResetScrollPosition());
            }
        }

        IEnumerator ResetScrollPosition()
        {
            yield return null;

            if (ItemGrid != null)
            {
                ItemGrid.Reposition();

                UIScrollView scrollView = ItemGrid.transform.parent.gameObject.GetComponent<UIScrollView>();
                scrollView.ResetPosition();

                // set dirty to hide out-of-range items
                scrollView.GetComponent<UIPanel>().SetDirty();
            }
        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnEnable()
        {
            if (gameObject.activeInHierarchy)
            {
                // The indicator is recounted from the source list, because RefreshData skips it
                // while the object is inactive.
                NoMailIndicator.SetActive(this.GetItems().Count == 0);
                StartCoroutine(ResetScrollPosition());
            }
        }

        private void OnDestroy()
        {
            MailController.Instance.Changed -= this.OnMailChanged;
        }
    }
}
