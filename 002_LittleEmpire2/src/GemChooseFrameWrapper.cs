/*
 * Fills four gem tabs (all, attack, defence, other) from the gem list of the item data system.
 * Each gem is sorted into a tab by its configured type, each list is sorted, and its grid is
 * filled with clones of TemplateItem. Building reads the shared static GemChooseFrame.selectIndex
 * and curEquip. From them it hides gems sitting in the other three slots and, on the all tab only,
 * adds an unload entry when the selected slot holds a gem. ChooseGem and UnloadCurrentGem check
 * the same slots before sending an inlay or un-inlay request through HttpItemSender. The toggle
 * handlers record the active tab in curTable.
 */
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2.UnityEx;
using LittleEmpire2;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;

public class GemChooseFrameWrapper : MonoBehaviour 
{
	public UIToggle All;
	public UIToggle Attack;
	public UIToggle Defence;
	public UIToggle Other;

	public GameObject AllGrid;
	public GameObject AttackGrid;
	public GameObject DefenceGrid;
	public GameObject OtherGrid;
	public GameObject TemplateItem;
	public GameObject UnloadItem;

	private enum ETable
	{
		all,
		attack,
		defence,
		other
	}
	/// <summary>
	/// Set only by the four toggle handlers below.
	/// </summary>
	private ETable curTable;

	void Start () 
	{
	
	}
	
	void Update ()
	{
	
	}

	public void AllCheck()
	{
		// The handler acts only while its toggle is on, so switching a tab off leaves curTable
		// unchanged.
		if (All.value == true)
		{
			curTable = ETable.all;
			RefreshTable();
		}
	}

	public void AttackCheck()
	{
		if (Attack.value == true)
		{
			curTable = ETable.attack;
			RefreshTable();
		}
	}

	public void DefenceCheck()
	{
		if (Defence.value == true)
		{
			curTable = ETable.defence;
			RefreshTable();
		}
	}

	public void OtherCheck()
	{
		if (Other.value == true)
		{
			curTable = ETable.other;
			RefreshTable();
		}
	}

	public void RefreshTable()
	{
		switch (curTable)
		{
			case ETable.all: break;
			case ETable.attack: break;
			case ETable.defence: break;
			case ETable.other: break;
		}
	}

	private int DefaultComparator(UIGameItem lhs, UIGameItem rhs)
	{
		// Sorts in descending order, higher level first and higher gid first within a level. With
		// levels 3 and 5, lhs 3 < rhs 5 gives 1, so the level 5 gem comes first. With equal level
		// and gids 10 and 12, gid 12 comes first; the result is 0 only when both level and gid
		// match.
		return (lhs.Gem.level == rhs.Gem.level && lhs.Gem.gid == rhs.Gem.gid) ? 0 : ((lhs.Gem.level < rhs.Gem.level || (lhs.Gem.level == rhs.Gem.level && lhs.Gem.gid < rhs.Gem.gid)) ? 1 : -1);
	}

	public void InitAllTables()
	{
		// Clearing first keeps a rebuild from stacking a second copy of every item onto the grids.
		ClearAllTableContent();
		DataSysItem datasys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
		List<UIGameItem> gemList = datasys.GetGemList();
		//Build Lists
		List<UIGameItem> allList = new List<UIGameItem>();
		List<UIGameItem> attackList = new List<UIGameItem>();
		List<UIGameItem> defenceList = new List<UIGameItem>();
		List<UIGameItem> otherList = new List<UIGameItem>();
		foreach(UIGameItem item in gemList)
		{
			allList.Add(item);
			var gemConf = App.Instance.configMgr.GetGemConf(item.Gid);
			// Type 1 goes to attack and type 2 to defence, and any other type goes to other; every
			// gem is also in the all list.
			if(gemConf.type == 1)
			{
				attackList.Add(item);
			}
			else if(gemConf.type == 2)
			{
				defenceList.Add(item);
			}
			else
			{
				otherList.Add(item);
			}
		}
		
		//Sort
		allList.Sort(DefaultComparator);
		attackList.Sort(DefaultComparator);
		defenceList.Sort(DefaultComparator);
		otherList.Sort(DefaultComparator);
		//Build Tables
		BuildTable(allList, AllGrid, true);
		BuildTable(attackList, AttackGrid);
		BuildTable(defenceList, DefenceGrid);
		BuildTable(otherList, OtherGrid);
	}

	private void BuildTable(List<UIGameItem> items, GameObject table, bool b = false)
	{
		// existGids collects the gids of the three unselected slots, and curGemConfId holds the
		// selected slot's gid. A selectIndex outside 0 to 3 leaves the list empty and the id 0, so
		// nothing is hidden and no unload entry is made.
		List<int> existGids = new List<int>();
		//Build existGids
		int curGemConfId = 0;
		if(GemChooseFrame.selectIndex == 0)
		{
			curGemConfId = GemChooseFrame.curEquip.slot0Gid;
			existGids.Add(GemChooseFrame.curEquip.slot1Gid);
			existGids.Add(GemChooseFrame.curEquip.slot2Gid);
			existGids.Add(GemChooseFrame.curEquip.slot3Gid);
		}
		else if(GemChooseFrame.selectIndex == 1)
		{
			curGemConfId = GemChooseFrame.curEquip.slot1Gid;
			existGids.Add(GemChooseFrame.curEquip.slot0Gid);
			existGids.Add(GemChooseFrame.curEquip.slot2Gid);
			existGids.Add(GemChooseFrame.curEquip.slot3Gid);			
		}
		else if(GemChooseFrame.selectIndex == 2)
		{
			curGemConfId = GemChooseFrame.curEquip.slot2Gid;
			existGids.Add(GemChooseFrame.curEquip.slot0Gid);
			existGids.Add(GemChooseFrame.curEquip.slot1Gid);
			existGids.Add(GemChooseFrame.curEquip.slot3Gid);			
		}
		else if(GemChooseFrame.selectIndex == 3)
		{
			curGemConfId = GemChooseFrame.curEquip.slot3Gid;
			existGids.Add(GemChooseFrame.curEquip.slot0Gid);
			existGids.Add(GemChooseFrame.curEquip.slot1Gid);
			existGids.Add(GemChooseFrame.curEquip.slot2Gid);			
		}

		// An empty selected slot has gid 0, so no unload entry is made; with selectIndex 1 and
		// slot1Gid 7, one is made.
		if(b && curGemConfId > 0)
		{
			GameObject item = GameObject.Instantiate(UnloadItem) as GameObject;
			item.SetActive(true);
			GUIFrameBuilder.TransformLanguage(item);
			item.transform.parent = table.transform;
			item.transform.localPosition = Vector3.zero;
			item.transform.localScale = Vector3.one;
		}

		
		//Build items
		foreach (UIGameItem gem in items)
		{
			//判断道具是否已镶嵌
			if(existGids.Contains(gem.Gem.gid))
				continue;
			
			// The gem in the selected slot itself is not in existGids, so it is still listed.
			GameObject itemObj = GameObject.Instantiate(TemplateItem) as GameObject;
			GUIFrameBuilder.TransformLanguage(itemObj);
			itemObj.transform.parent = table.transform;
			itemObj.transform.localPosition = Vector3.zero;
			itemObj.transform.localScale = Vector3.one;
			itemObj.GetComponent< GemChooseItem >().RefreshItem(gem);
		}
		
		// The grid is re-laid out and the scroll view on its parent is reset after all items are
		// added.
		table.GetComponent< UIGrid >().repositionNow = true;
		table.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		table.GetComponent<UIGrid>().ResetScrollAbility(3);
	}

	private void ClearAllTableContent()
	{
		ClearTableContent(AllGrid);
		ClearTableContent(AttackGrid);
		ClearTableContent(DefenceGrid);
		ClearTableContent(OtherGrid);
	}

	private void ClearTableContent(GameObject table)
	{
		// Passing true includes inactive children, and the result also contains the table itself,
		// which is skipped so the grid survives.
		Transform[] children = table.GetComponentsInChildren<Transform>(true);
		foreach (Transform child in children)
		{
			if(child.gameObject == table)
				continue;
			GameObject.Destroy(child.gameObject);
		}
		table.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}

	public void ChooseGem(UIGameItem gem)
	{
		// A gem already in the selected slot skips the duplicate check and is sent again.
		// Otherwise a gem in any other slot is refused: with selectIndex 2, slot0Gid 7 and gem gid
		// 7, the text_219 toast is shown and no request goes out.
		if ((GemChooseFrame.selectIndex == 0 && GemChooseFrame.curEquip.slot0Gid == gem.Gem.gid)
		    || (GemChooseFrame.selectIndex == 1 && GemChooseFrame.curEquip.slot1Gid == gem.Gem.gid)
		    || (GemChooseFrame.selectIndex == 2 && GemChooseFrame.curEquip.slot2Gid == gem.Gem.gid)
		    || (GemChooseFrame.selectIndex == 3 && GemChooseFrame.curEquip.slot3Gid == gem.Gem.gid))
		{
		}
		else
		{
		    //和要镶嵌的重复，提示
			if (GemChooseFrame.curEquip.slot0Gid == gem.Gem.gid 
				|| GemChooseFrame.curEquip.slot1Gid == gem.Gem.gid 
				|| GemChooseFrame.curEquip.slot2Gid == gem.Gem.gid
				|| GemChooseFrame.curEquip.slot3Gid == gem.Gem.gid )
		    {
		        UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_219"));
		        return;
		    }
		}
		// Sends the equipment id, the gem's item id (Gem.id rather than its gid) and the slot
		// index, then closes the frame without waiting for a reply.
		HttpItemSender.SendGemInlayRequset(GemChooseFrame.curEquip.id, gem.Gem.id, GemChooseFrame.selectIndex);
		App.Instance.GUIFrameMgr.DeActive(GUIFrameID.GemChoose, false);
	}

	public void UnloadCurrentGem()
	{
	    // && binds tighter than ||, so each line is one slot test, and the whole test is true only
	    // when the selected slot is empty.
	    if (GemChooseFrame.selectIndex == 0 && GemChooseFrame.curEquip.slot0Gid == 0
	        || GemChooseFrame.selectIndex == 1 && GemChooseFrame.curEquip.slot1Gid == 0
	        || GemChooseFrame.selectIndex == 2 && GemChooseFrame.curEquip.slot2Gid == 0
	        || GemChooseFrame.selectIndex == 3 && GemChooseFrame.curEquip.slot3Gid == 0)
	    {
	        UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_318"));
	        return;
	    }

		// The frame stays open after an un-inlay request, unlike after choosing a gem.
		HttpItemSender.SendGemUnInlayRequset(GemChooseFrame.curEquip.id, GemChooseFrame.selectIndex);
	}

	public void CloseUI()
	{
		App.Instance.GUIFrameMgr.DeActive(GUIFrameID.GemChoose, false);
	}
}
