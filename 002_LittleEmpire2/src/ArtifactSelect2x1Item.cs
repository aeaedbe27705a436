/*
 * Shows up to two artifact rows side by side in a grid. Awake replaces the grid's children with
 * two clones of Item, PushData stores a data array, and the next Update fills the clones in order,
 * hides the rest and repositions the grid.
 */
using UnityEngine;
using LittleEmpire2.UnityEx;

[RequireComponent(typeof(UIGrid))]
public class ArtifactSelect2x1Item : MonoBehaviour {
	public ArtifactListItem Item;
	
	private UIGrid mGrid;
	private ArtifactListItem[] mItems;
	private ArtifactListItem.ArtifactListItemData[] mDatas;
	private bool mIsChanged = false;
	
	private const int ROW_COUNT = 2;
	
	void Awake(){
		mGrid = GetComponent<UIGrid>();
		mGrid.gameObject.RemoveAllChildren();
		
		// instantiate currently 2 sub items
		mItems = new ArtifactListItem[ROW_COUNT];
		for(int idx = 0; idx < mItems.Length; ++idx){
			mItems[idx] = NGUITools.AddChild(mGrid.gameObject, Item.gameObject).GetComponent<ArtifactListItem>(); 
		}
		// Data pushed before Awake still gets drawn on the first Update.
		mIsChanged = mDatas != null;
	}
	
	// Update is called once per frame
	void Update () {
		if(mIsChanged){
			RefreshUI();
			mIsChanged = false;
			
			mGrid.repositionNow = true;
		}
	}
	
	private void RefreshUI(){
		int sub = 0;
		// Stops at the first null entry, so [a, null] shows one item and hides the second.
		for(; sub < mDatas.Length && mDatas[sub] != null; ++sub){
			mItems[sub].gameObject.SetActive(true);
			mItems[sub].PushData(mDatas[sub]);
		}
		
		for(; sub < mItems.Length; ++sub){
			mItems[sub].gameObject.SetActive(false);
		}
	}
	
	public void PushData(object items){
		mDatas = (ArtifactListItem.ArtifactListItemData[])items;
		mIsChanged = true;
	}
}
