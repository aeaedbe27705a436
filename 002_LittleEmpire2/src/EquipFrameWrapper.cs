/*
 * Shows the player's equipment in four tabbed grids, one per toggle: weapon, helmet, armor and
 * decoration. InitAllTables empties all grids and asks the item data system to rebuild its bag
 * lists. It then fills each grid with sorted clones of TemplateItem. Each toggle callback records
 * the selected tab in cwt and calls RefreshTable to show and re-lay out that grid. UpdateItem
 * sends changed equipment to the grid that matches its configured type.
 */
using UnityEngine;
using System.Collections.Generic;
using com.zenmera.highlordserver.proto.view;
using System;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.UnityEx;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic.DataSystem;



public class EquipFrameWrapper : MonoBehaviour
{



	// Use this for initialization
	void Start ()
	{
		

	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public UIToggle Weapon;
	public UIToggle Helmet;
	public UIToggle Armor;
	public UIToggle Decoration;

	public GameObject WeaponGrid;
	public GameObject HelmetGrid;
	public GameObject ArmorGrid;
	public GameObject DecorationGrid;

	public UIScrollView WeaponDrag;
	public UIScrollView HelmetDrag;
	public UIScrollView ArmorDrag;
	public UIScrollView DecorationDrag;


	public GameObject TemplateItem;

	/// <summary>
	/// Tab identities; cwt keeps the one last selected and starts at weapon.
	/// </summary>
	enum ETable
	{
		weapon,
		helmet,
		armor,
		decoration
	}

	ETable cwt = ETable.weapon;


	public void UpdateItem (PBViewEquip item)
	{
		PBEquipConf ec = App.Instance.configMgr.GetEquipConf (item.gid);
		// Config types map to grids as 1 weapon, 2 armor, 3 helmet, 4 decoration, which differs
		// from the enum order for helmet and armor. Any other type updates no grid.
		if (ec.type == 1) {
			WeaponGrid.BroadcastMessage ("UpdateItem", new UIGameItem (item));
		} else if (ec.type == 3) {
			HelmetGrid.BroadcastMessage ("UpdateItem", new UIGameItem (item));
		} else if (ec.type == 2) {
			ArmorGrid.BroadcastMessage ("UpdateItem", new UIGameItem (item));
		} else if (ec.type == 4)
		{
			DecorationGrid.BroadcastMessage ("UpdateItem", new UIGameItem (item));
		}

	}
	
	public void WeaponCheck ()
	{
		// Only a checked toggle switches the tab; an unchecked one leaves cwt alone.
		if (Weapon.value) {
			cwt = ETable.weapon;
			RefreshTable ();
		}
	}
	
	public void HelmetCheck ()
	{
		if (Helmet.value) {					
			cwt = ETable.helmet;
			RefreshTable ();
		}
	}
	
	public void ArmorCheck ()
	{
		if (Armor.value) {
			cwt = ETable.armor;
			RefreshTable ();
		}
	}
	
	public void DecorationCheck ()
	{
		if (Decoration.value) {					
			cwt = ETable.decoration;
			RefreshTable ();
		}
	}

	public void RefreshTable ()
	{
		// Only the selected grid is activated and repositioned; the other grids are not
		// deactivated here.
		if (cwt == ETable.weapon) {
			WeaponGrid.SetActive (true);
			WeaponGrid.GetComponent<UIGrid> ().ForceReposition();
		} else if (cwt == ETable.helmet) {
			HelmetGrid.SetActive (true);
			HelmetGrid.GetComponent<UIGrid> ().ForceReposition();
		} else if (cwt == ETable.armor) {
			ArmorGrid.SetActive (true);
			ArmorGrid.GetComponent<UIGrid> ().ForceReposition();
			
		} else if (cwt == ETable.decoration) {
			DecorationGrid.SetActive (true);
			DecorationGrid.GetComponent<UIGrid> ().ForceReposition();
		}
	}

	public void InitAllTables ()
	{
		
		ClearAllTableContent ();
		LittleEmpire2.GameLogic.DataSystem.DataSysItem its;
		its = (LittleEmpire2.GameLogic.DataSystem.DataSysItem)App.Instance.DataSysMgr.GetDataSys (DataSysID.Item);
		// Bag lists are rebuilt before they are read, so the grids follow the current item data.
		its.ReBuildBagList ();
		BuildTable (its.GetWeaponList (), WeaponGrid);
		BuildTable (its.GetHelmetList (), HelmetGrid);
		BuildTable (its.GetArmorList (), ArmorGrid);
		BuildTable (its.GetDecorationList(), DecorationGrid);
	}

	void BuildTable (List<UIGameItem> items, GameObject obj)
	{

		// Same ordering as DefaultComparator below: higher heroId, then higher Quality, then
		// higher level first.
		items.Sort (DefaultComparator);

		foreach (UIGameItem item in items) {

			GameObject ItemObj = Instantiate (TemplateItem) as GameObject;
			GUIFrameBuilder.TransformLanguage(ItemObj);
			// The item is set directly through EquipItem before parenting, so the template must
			// carry that component.
			ItemObj.GetComponent<EquipItem>().RefreshItem(item);

			ItemObj.transform.parent = obj.transform;
			
			ItemObj.transform.localPosition = Vector3.zero;
			ItemObj.transform.localScale = Vector3.one;
			
			

		}
		
		obj.GetComponent<UIGrid> ().ResetScrollAbility(3);
	}
	
	void ClearAllTableContent ()
	{
		// Every grid's children are deactivated first and then destroyed; InitAllTables runs this
		// before building any grid.
		WeaponGrid.transform.DeactivateChildren();
		HelmetGrid.transform.DeactivateChildren();
		ArmorGrid.transform.DeactivateChildren();
		DecorationGrid.transform.DeactivateChildren();
		WeaponGrid.transform.DestroyChildren();
		HelmetGrid.transform.DestroyChildren();
		ArmorGrid.transform.DestroyChildren();
		DecorationGrid.transform.DestroyChildren();
	}
	
	/// <summary>
	/// Descending by heroId, then Quality, then level; e.g. same heroId and quality with levels 5
	/// and 3 returns -1, putting level 5 first.
	/// </summary>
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
	
	void ClearTableContent (GameObject obj)
	{
		// The array includes obj itself, hence the skip; the scroll view on obj's parent is then
		// reset to the start.
		Transform[] children = obj.GetComponentsInChildren<Transform> ();
	
		foreach (Transform child in children) {
			if (child.gameObject == obj) {
				continue;
			}
		
			Destroy (child.gameObject);		
		}
		obj.transform.parent.GetComponent<UIScrollView>().ResetPosition ();
	}
	
	public void CloseUI ()
	{
		
		// Closes this frame through the GUI frame manager.
		App.Instance.GUIFrameMgr.DeActive (GUIFrameID.Equip);
	}
}
