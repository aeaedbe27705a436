/*
 * Fills one grid with selectable equipment for the hero slot chosen in HeroToBattleFrame, then
 * sends the chosen item to the server. InitAllTables clears the grid and sorts the list. It then
 * skips items already in use and clones TemplateItem for each remaining item, passing the item in
 * through RefreshItem. ChooseEquip and the filtering read static state held by HeroToBattleFrame
 * and EquipChooseFrame (current hero, slot type, equipped id), so that state must be set before
 * the grid is built or a choice is made.
 */
using UnityEngine;
using System.Collections.Generic;
using com.zenmera.highlordserver.proto.view;
using System;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.HttpMsgSender;


public class EquipChooseFrameWrapper : MonoBehaviour
{



	// Use this for initialization
	void Start ()
	{
		

	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	public GameObject WeaponGrid;
	public GameObject TemplateItem;


	public void UpdateItem (PBViewEquip item)
	{
		
		// Sends UpdateItem to every object under the grid, so each item component there receives
		// the new equipment data.
		WeaponGrid.BroadcastMessage ("UpdateItem", new UIGameItem (item));


	}
	
	public void RefreshTable ()
	{
		UIScrollView selectedDragComp;
		selectedDragComp = WeaponGrid.transform.parent.GetComponent<UIScrollView>() ;
		// The UIScrollView sits on the grid's parent, not on the grid itself.
		selectedDragComp.ResetPosition ();
	}

	public void InitAllTables (List<UIGameItem> items)
	{
		
		BuildTable (items, WeaponGrid);
	


	}

	void BuildTable (List<UIGameItem> items, GameObject obj)
	{
		
		ClearTableContent (WeaponGrid);

		// After sorting, a higher heroId comes first, then a higher Quality, then a higher level;
		// e.g. an item with heroId 3 lands before one with heroId 0.
		items.Sort (DefaultComparator);

		foreach (UIGameItem item in items) {

			if (EquipChooseFrame.equippedId == item.Equip.id) {//筛去正在装备的装备
				continue;
			}
			
			// For slot types 4 and 5, both of the current hero's decoration ids are skipped, so an
			// item worn on either decoration slot is not offered.
			if((HeroToBattleFrame.clickedEquipType==4|| HeroToBattleFrame.clickedEquipType==5)&& (HeroToBattleFrame.curHero.decorationLeftId==item.Equip.id||HeroToBattleFrame.curHero.decorationRightId==item.Equip.id))
			{
				continue;
			}
			

				
				

			GameObject ItemObj = Instantiate (TemplateItem) as GameObject;
			GUIFrameBuilder.TransformLanguage(ItemObj);
			ItemObj.transform.parent = obj.transform;
			
			ItemObj.transform.localPosition = Vector3.zero;
			ItemObj.transform.localScale = Vector3.one;
			
			// With RequireReceiver, Unity logs an error if no component on the clone has a
			// RefreshItem method.
			ItemObj.SendMessage ("RefreshItem", item, SendMessageOptions.RequireReceiver);
			
			UIGrid grid;
			grid = obj.GetComponent<UIGrid> ();
			// Marks the grid for re-layout instead of repositioning once for every clone.
			grid.repositionNow = true;

		}
		
		
		UIScrollView selectedDragComp;
		selectedDragComp = obj.transform.parent.GetComponent<UIScrollView>() ;
		selectedDragComp.ResetPosition ();
	}
	
	int DefaultComparator (UIGameItem a, UIGameItem b)
	{
		if (a.Quality == b.Quality && a.Equip.level == b.Equip.level && a.Equip.heroId == b.Equip.heroId) {
			return 0;
		}
		
		if (a.Equip.heroId < b.Equip.heroId || (a.Equip.heroId == b.Equip.heroId && a.Quality < b.Quality)) {
			return 1;
		} else if (a.Equip.heroId == b.Equip.heroId && a.Quality == b.Quality && a.Equip.level < b.Equip.level) {
			return 1;
		} else {
			return -1;
		}
	}

	void ClearAllTableContent ()
	{
		ClearTableContent (WeaponGrid);
	}
	
	void ClearTableContent (GameObject obj)
	{
		
		// The returned array includes obj itself, hence the skip; Destroy only takes effect at the
		// end of the frame.
		Transform[] children = obj.GetComponentsInChildren<Transform> ();
		foreach (Transform child in children) {
			if (child.gameObject == obj) {
				continue;
			}
		
			Destroy (child.gameObject);		
		}
		obj.transform.parent.GetComponent<UIScrollView>().ResetPosition ();
	}
	

	public void ChooseEquip (UIGameItem item)
	{
		EquipInformationFrame.viewEquip = item.Equip;
		EquipInformationFrame.SelectIndex = EquipInformationFrame.Index;
		// The request carries the equip id, the slot type and the hero id; the frame is closed
		// right after the send call.
		Http_HeroManagemnet_Sender.SendPBEquipHeroMessage (item.Equip.id, HeroToBattleFrame.clickedEquipType, HeroToBattleFrame.curHero.id);
		if (App.Instance.GUIFrameMgr.IsActive (GUIFrameID.EquipChoose))
		{
			App.Instance.GUIFrameMgr.DeActive (GUIFrameID.EquipChoose);
		}
	}
	
	
	
	
	
	
	
	public void CloseUI ()
	{
		
		App.Instance.GUIFrameMgr.DeActive (GUIFrameID.EquipChoose);
	}
}
