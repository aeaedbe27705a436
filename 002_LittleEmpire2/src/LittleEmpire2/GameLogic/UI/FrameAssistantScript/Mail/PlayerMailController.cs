/*
 * Keeps a grid of player-mail rows in step with MailController.Instance.PlayerMailList. The first
 * Start, and every later change event, destroys the old rows and clones the ItemObject template
 * once per mail. Each clone gets its MailItem. One frame after a rebuild, and whenever the tab is
 * enabled, a coroutine lays out the grid again and resets its parent UIScrollView. OnDestroy
 * removes the subscription made in Start.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.Controller;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;

namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Mail
{
    public class PlayerMailController : MonoBehaviour
    {
        public GameObject ItemObject;
        public UIGrid ItemTable;

        // Use this for initialization
        void Start ()
        {
            RefreshData();
            MailController.Instance.Changed += OnMailChanged;
        }

        void OnMailChanged(object sender, EventArgs e)
        {
            Logger.Log("Mail changed event received.");
            RefreshData();
        }

        void RefreshData()
        {
            SystemMailListItem[] items = ItemTable.GetComponentsInChildren<SystemMailListItem>(true);
            Logger.Log(items.Length + " old item(s) to remove.");
            foreach (SystemMailListItem item in items)
            {
                // The template can itself be a child of the grid, so it is kept and only clones
                // are destroyed. Passing true to GetComponentsInChildren also finds inactive rows.
                if (item.gameObject != ItemObject)
                {
                    Destroy(item.gameObject);
                }
            }

            items = null;
            foreach (MailItem data in MailController.Instance.PlayerMailList)
            {
                GameObject item = Instantiate(ItemObject) as GameObject;
                // Clones are switched on here, so the template can stay inactive. Resetting the
                // local transform places the row under the grid at unit scale.
                item.SetActive(true);
                item.transform.parent = ItemTable.transform;
                item.transform.localPosition = Vector3.zero;
                item.transform.localRotation = Quaternion.identity;
                item.transform.localScale = Vector3.one;

                UISprite nguiSprite = item.GetComponent<UISprite>();
                nguiSprite.ParentHasChanged();

                SystemMailListItem itemScript = item.GetComponent<SystemMailListItem>();
                itemScript.SetData(data);
            }

            // StartCoroutine cannot run on an inactive object, so the scroll reset is skipped here
            // and OnEnable repeats it when the tab is shown.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(ResetScrollPosition());
            }
        }

        IEnumerator ResetScrollPosition()
        {
            // Waiting a frame lets the deferred Destroy calls take effect, so Reposition lays out
            // only the new rows.
            yield return new WaitForSeconds(0.0f);

            if (ItemTable != null)
            {
                ItemTable.Reposition();
                UIScrollView scrollView = ItemTable.transform.parent.gameObject.GetComponent<UIScrollView>();
                scrollView.ResetPosition();
            }
        }

        // Update is called once per frame
        void Update ()
        {
        }

        void OnEnable()
        {
            Logger.Log("Player Mail Tab enabled.");
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(ResetScrollPosition());
            }
        }

        void OnDestroy()
        {
            MailController.Instance.Changed -= OnMailChanged;
        }
    }
}
