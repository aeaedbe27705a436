/*
 * Lays out up to two artifact list items side by side in a UIGrid. Awake replaces the grid's
 * children with two clones of the artifactListItem template. PushData stores an array and sets a
 * flag, and the next Update fills the clones, hides the unused ones and asks the grid to
 * reposition.
 */
using UnityEngine;

using LittleEmpire2.UnityEx;
using LittleEmpire2.GameLogic.UI.Components;


[RequireComponent(typeof(UIGrid))]
public class Artifact2x1Item : MonoBehaviour
{
    private const int ITEM_COUNT = 2;

    public ArtifactListItem artifactListItem;

    private UIGrid _grid;

    private ArtifactListItem.ArtifactListItemData[] _artifactDatas;

    private ArtifactListItem[] _artifactItemComponent;

    private bool _needUpdateUI;

    #region Mono Method

    private void Awake()
    {
        this._grid = this.GetComponent<UIGrid>();

        this._grid.gameObject.RemoveAllChildren();

        this._artifactItemComponent = new ArtifactListItem[ITEM_COUNT];
        for (int i = 0; i < ITEM_COUNT; ++i)
        {
            this._artifactItemComponent[i] = NGUITools.AddChild(this._grid.gameObject, this.artifactListItem.gameObject)
                .GetComponent<ArtifactListItem>();
        }

        // PushData can run before Awake, so data that is already stored triggers a refresh on the
        // first Update.
        if (this._artifactDatas != null)
            this._needUpdateUI = true;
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

    /// <summary>
    /// Fills slots from the start until the first null, then hides the rest: [a, null, b] shows a
    /// in slot 0, hides slot 1 and never shows b.
    /// </summary>
    private void RefreshUI()
    {
        int i = 0;
        for (; i < this._artifactDatas.Length; ++i)
        {
            ArtifactListItem.ArtifactListItemData artifactData = this._artifactDatas[i];
            if (artifactData != null)
            {
                this._artifactItemComponent[i].gameObject.SetActive(true);
                this._artifactItemComponent[i].PushData(artifactData);
            }
            else
            {
                break;
            }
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
        // data must be an ArtifactListItemData array, or the cast throws InvalidCastException.
        this._artifactDatas = (ArtifactListItem.ArtifactListItemData[])data;
        this._needUpdateUI = true;
    }

    #endregion
}
