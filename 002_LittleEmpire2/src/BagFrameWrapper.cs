/*
 * Fills the bag grid with one cloned TemplateItem per game item, sorted by DefaultComparator, and
 * shows NoItemIndicator when the list is empty. RefreshBag and UpdateBag both rebuild the grid
 * from scratch. RefreshBag also turns the scroll view off for fewer than nine items and resets its
 * position. ResortBag posts a SortBag message whose int parameter comes from isAscendOrder.
 */
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.UnityEx;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2;

public class BagFrameWrapper : MonoBehaviour 
{
	public GameObject Grid;
	public GameObject TemplateItem;
    public GameObject NoItemIndicator;

	private bool isAscendOrder = true;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// 默认排序  道具的生命周期排序
	private int DefaultComparator(UIGameItem x, UIGameItem y)
	{
		// Items with equal CanUseIndex, gid and ShowIndex compare as equal. Otherwise x goes after
		// y when its key is smaller, so the order is descending by CanUseIndex, then gid, then
		// ShowIndex. Example: items with CanUseIndex 2 and 1 put the 2 first.
		if (x.Item.GetCanUseIndex() == y.Item.GetCanUseIndex() && x.Item.gid == y.Item.gid && x.Item.GetShowIndex()==y.Item.GetShowIndex())
		{
			return 0;
		}
		
		return (x.Item.GetCanUseIndex() < y.Item.GetCanUseIndex() || (x.Item.GetCanUseIndex() == y.Item.GetCanUseIndex() && x.Item.gid < y.Item.gid) || (x.Item.GetCanUseIndex() == y.Item.GetCanUseIndex() && x.Item.gid == y.Item.gid && x.Item.GetShowIndex() < y.Item.GetShowIndex() )) ? 1 : -1;
	}

	void RefreshBag(List<UIGameItem> bagItems)
	{
		bagItems.Sort(DefaultComparator);
		
		ClearAllTableContent();
		foreach (UIGameItem item in bagItems)
		{
			GameObject gridContent = Instantiate(TemplateItem) as GameObject;
			// Each clone is localized, parented under Grid with zero position and unit scale, then
			// sent RefreshItem with its item.
			GUIFrameBuilder.TransformLanguage(gridContent);
			gridContent.transform.parent = Grid.transform;
			gridContent.transform.localPosition = Vector3.zero;
			gridContent.transform.localScale = Vector3.one;
			gridContent.SendMessage("RefreshItem", item);
		}

		Grid.GetComponent<UIGrid>().repositionNow = true;
		NoItemIndicator.SetActive(bagItems.Count == 0);

		// Below nine items the scroll view is disabled and the grid's parent is moved back to its
		// local origin.
		if (bagItems.Count < 9)
		{
			Grid.transform.parent.GetComponent<UIScrollView>().enabled = false;
			Grid.transform.parent.transform.localPosition = Vector3.zero;
		}
		else
		{
			Grid.transform.parent.GetComponent<UIScrollView>().enabled = true;
		}
		
		Grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}

	void UpdateBag(List<UIGameItem> bagItems)
	{
		bagItems.Sort(DefaultComparator);
        
        ClearAllTableContent();
        foreach (UIGameItem item in bagItems)
        {
            GameObject bagItemWrapperObj = Instantiate(TemplateItem) as GameObject;
			GUIFrameBuilder.TransformLanguage(bagItemWrapperObj);
            bagItemWrapperObj.transform.parent = Grid.transform;
            bagItemWrapperObj.transform.localPosition = Vector3.zero;
            bagItemWrapperObj.transform.localScale = Vector3.one;
            bagItemWrapperObj.SendMessage("RefreshItem", item);
        }

        Grid.GetComponent<UIGrid>().repositionNow = true;
        NoItemIndicator.SetActive(bagItems.Count == 0); 
	}

	void ClearAllTableContent()
	{
        Grid.transform.DeactivateChildren();
	    Grid.transform.DestroyChildren();
	}

	public void UseItem(UIGameItem item)
	{
        BagFrame.BagUseItem(item.Item);
	}

	public void CloseUI()
	{
		App.Instance.GUIFrameMgr.DeActive(GUIFrameID.Bag, false);
	}

	public void ResortBag()
	{
		QuickParamMsg msg = new QuickParamMsg("SortBag");
		// Sends 1 when isAscendOrder is true, otherwise 0.
		msg.IntParam = isAscendOrder ? 1 : 0;
		App.Instance.GUIFrameMgr.MsgMgr.SendMsg(msg);
	}
}
