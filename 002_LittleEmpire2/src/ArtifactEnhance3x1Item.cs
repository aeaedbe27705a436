/*
 * Lays out up to three artifact list items in a UIGrid. Awake clears the grid and clones the Item
 * template three times. PushData stores an array and defers the work to the next Update, which
 * fills the slots, hides the rest and repositions the grid.
 */
using UnityEngine;

using LittleEmpire2.UnityEx;


[RequireComponent(typeof(UIGrid))]
public class ArtifactEnhance3x1Item : MonoBehaviour
{
    private const int ITEM_COUNT = 3;

    public ArtifactListItem Item;

    private UIGrid _grid;

    private ArtifactListItem[] _artifactItemComponent;
    private ArtifactListItem.ArtifactListItemData[] _artifactDatas;

    private bool _needUpdateUI;

    #region Mono Method

    private void Awake()
    {
        this._grid = this.GetComponent<UIGrid>();

        this._grid.gameObject.RemoveAllChildren();

        this._artifactItemComponent = new ArtifactListItem[ITEM_COUNT];
        for (int i = 0; i < this._artifactItemComponent.Length; ++i)
        {
            this._artifactItemComponent[i] = NGUITools.AddChild(this._grid.gameObject, this.Item.gameObject)
                .GetComponent<ArtifactListItem>();
        }

        // Covers data pushed before Awake ran; otherwise the flag set by PushData already holds.
        this._needUpdateUI = this._artifactDatas != null;
    }

    private void Update()
    {
        if (this._needUpdateUI)
        {
            this.RefreshUI();

            this._needUpdateUI = false;
            this._grid.repositionNow = true;
        }
    }

    #endregion


    #region Private

    private void RefreshUI()
    {
        int i = 0;
        // The loop stops at the array end or at the first null, so [a, b, null] shows two slots
        // and hides the third, and a one-element array hides slots 1 and 2.
        for (; i < this._artifactDatas.Length && this._artifactDatas[i] != null; ++i)
        {
            this._artifactItemComponent[i].gameObject.SetActive(true);
            this._artifactItemComponent[i].PushData(this._artifactDatas[i]);
        }

        for (; i < this._artifactItemComponent.Length; ++i)
        {
            this._artifactItemComponent[i].gameObject.SetActive(false);
        }
    }

    #endregion


    #region Interface

    public void PushData(object data)
    {
        this._artifactDatas = (ArtifactListItem.ArtifactListItemData[])data;
        this._needUpdateUI = true;
    }

    #endregion
}
