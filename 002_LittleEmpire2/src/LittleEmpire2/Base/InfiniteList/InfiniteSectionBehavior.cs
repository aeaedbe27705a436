using UnityEngine;

namespace LittleEmpire2.Base.InfiniteList
{
    /// <summary>
    /// Base for one row of an infinite list. It turns its collider off while hidden and tells the
    /// populator when it scrolls out of view.
    /// </summary>
    public abstract class InfiniteSectionBehavior : MonoBehaviour
    {
        // each item number
        public int itemNumber;

        // each item may represent more than one data , itemDataIndex represent which data this item controller this time
        public int itemDataIndex;

        // game object on the item holder which has a panel component
        public UIPanel panel;

        // the background sprite of this item
        public UIWidget backgroundSprite;

        // is this item visible
        public bool isVisible = true;

        // reference of the populator
        public InfiniteListPopulator listPopulator;

        BoxCollider boxCollider;

        void Start()
        {
            boxCollider = GetComponent<BoxCollider>();
            // Forces unit local scale whatever scale the object had when it was created.
            transform.localScale = new Vector3(1, 1, 1);
        }
        
        /// <summary>
        /// Update this instance.
        /// </summary>
        void Update()
        {
            // Visibility is only rechecked while the scroll view still has vertical drag, so idle
            // frames skip the panel test. listPopulator must be set before the first Update.
            if (Mathf.Abs(listPopulator.scrollView.dragEffect.y) > 0)
            {
                CheckVisibilty();
            }
        }

        abstract internal void SetData(GameObject itemHolder, int dataIndex);

        /// <summary>
        /// Check each frame, if item is invisible or visible
        /// </summary>
        internal bool verifyVisibility()
        {
            return panel.IsVisible(backgroundSprite);
        }

        private void CheckVisibilty()
        {
            bool visible = verifyVisibility();
            if (visible != isVisible)
            {
                isVisible = visible;
                // A hidden row stops taking touches.
                boxCollider.enabled = isVisible;
                if (!isVisible)
                {
                    // Only a visible-to-hidden change is reported. The coroutine runs on the
                    // populator, not on this row.
                    listPopulator.StartCoroutine(listPopulator.ItemIsInvisible(itemNumber));

                }
            }
        }
    }
}
