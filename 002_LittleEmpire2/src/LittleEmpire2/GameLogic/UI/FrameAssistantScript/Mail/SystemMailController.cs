/*
 * Lists the non-favorite system mails from MailController.Instance.MailList in a grid, newest
 * first, and shows NoMailIndicator when there are none. It subscribes to the change event in
 * Awake, before Start builds the list for the first time, and unsubscribes in OnDestroy. Each
 * rebuild destroys the old rows and clones ItemObject once per mail. One frame later it lays out
 * the grid again and resets the parent scroll view.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.Controller;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;

namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Mail
{
    public class SystemMailController : MonoBehaviour
    {
        public GameObject ItemObject;
        public UIGrid ItemGrid;
        public GameObject NoMailIndicator;
        // Use this for initialization
        void Awake()
        {
            MailController.Instance.Changed += OnMailChanged;
        }

		// Use this for initialization
		void Start ()
        {
			RefreshData();
		}

        void OnDestroy()
        {
            MailController.Instance.Changed -= OnMailChanged;
        }

        void OnMailChanged(object sender, EventArgs e)
        {
            RefreshData();
        }

        void RefreshData()
        {
            // Inactive rows are included. The template is skipped below so that it survives for
            // cloning.
            MailListItem[] items = ItemGrid.GetComponentsInChildren<MailListItem>(true);
            Logger.Log(items.Length + " old item(s) to remove, system mail list count: " + MailController.Instance.MailList.Count);
            foreach (MailListItem item in items)
            {
                if (item.gameObject != ItemObject)
                {
                    Destroy(item.gameObject);
                }
            }

            items = null;

            List<MailItem> mails = new List<MailItem>();
            // Sorting a copy leaves the shared MailList in its original order.
            mails.AddRange(MailController.Instance.MailList);

            // Sort by mail ID, newest first.
            mails.Sort(delegate(MailItem a, MailItem b)
            {
                // Sorts descending by Id. For Ids 5 and 9 the comparer returns 1 for (5, 9), which
                // places 9 before 5.
                if (a.Id < b.Id)
                {
                    return 1;
                }
                else if (a.Id == b.Id)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            );

            int favCount = 0;

            foreach (MailItem data in mails)
            {
                // Favorites are left out of this list and only counted, so the indicator can tell
                // whether any rows were built.
                if (!data.IsFavorite)
                {
                    GameObject item = Instantiate(ItemObject) as GameObject;
                    item.SetActive(true);
                    item.transform.parent = ItemGrid.transform;
                    item.transform.localPosition = Vector3.zero;
                    item.transform.localRotation = Quaternion.identity;
                    item.transform.localScale = Vector3.one;

                    UISprite nguiSprite = item.GetComponent<UISprite>();
                    nguiSprite.ParentHasChanged();

                    MailListItem itemScript = item.GetComponent<MailListItem>();
                    itemScript.SetData(data);
                    // Rows built here are marked as outside the favorite folder, so the frames
                    // they open get fromFavorites false.
                    itemScript.itemType = MailListItem.ItemType.NotInFavoriteFolder;
                }
                else
                {
                    favCount++;
                }
            }

            if (gameObject.activeInHierarchy)
            {
                // Example: 4 mails, all 4 of them favorites, gives 4 - 4 = 0 rows, so the
                // indicator is shown.
                NoMailIndicator.SetActive((mails.Count - favCount <= 0));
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

                // The scroll view's object must also carry a UIPanel. Marking the panel dirty
                // makes it rebuild with the new layout.
                scrollView.GetComponent<UIPanel>().SetDirty();
            }
        }

        // Update is called once per frame
        void Update ()
        {

        }

        void OnEnable()
        {
            // Recomputes the indicator with the same non-favorite rule, because RefreshData
            // updates it only while the object is active.
            NoMailIndicator.SetActive(MailController.Instance.MailList.FindAll(delegate(MailItem item) { return !item.IsFavorite; }).Count == 0);
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(ResetScrollPosition());
            }
        }
    }
}
