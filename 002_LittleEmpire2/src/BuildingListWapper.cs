/*
 * Fills an NGUI grid with one cloned item per BuildingCreateInfo and keeps the clones in Objs, so
 * they can be shown, hidden or destroyed together; it also switches three tab toggles so that
 * exactly one is on. The grid layout is not applied at once. RepositionNow restarts a frame
 * counter that Update advances, and on the third frame the grid is repositioned and its parent
 * scroll view reset.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.UI;
using System.Collections.Generic;
using UnityEngine;

public class BuildingListWapper : MonoBehaviour
{
 public GameObject Grid;
 public GameObject BuildingItemObj;
 public GameObject TabBase;
 public GameObject TabBarrack;
 public GameObject TabOrnament;
 public Dictionary<BuildingCreateInfo, GameObject> Objs = new Dictionary<BuildingCreateInfo, GameObject>();
 /// <summary>
 /// Frames counted since the last reposition request; -1 means idle. It starts at 0, so one
 /// reposition also runs three frames after the component starts updating.
 /// </summary>
 private int repositionFrames = 0;

 // Use this for initialization
 void Start()
 {
 }

 // Update is called once per frame
 void Update()
 {
  if (repositionFrames == -1) return;
  repositionFrames++;
  // Example: RepositionNow sets the counter to 0, three Update calls raise it to 1, 2 and 3, and
  // the third call applies the layout and parks the counter at -1.
  if (repositionFrames >= 3)
  {
   UpdateRepositionNow();
   repositionFrames = -1;
  }
 }

 public void BuildingListTab1Show()
 {
  UIToggle toggle = TabBase.GetComponent<UIToggle>();
  toggle.value = true;

  toggle = TabBarrack.GetComponent<UIToggle>();
  toggle.value = false;

  toggle = TabOrnament.GetComponent<UIToggle>();
  toggle.value = false;
 }

 public void BuildingListTab2Show()
 {
  UIToggle toggle = TabBase.GetComponent<UIToggle>();
  toggle.value = false;

  toggle = TabBarrack.GetComponent<UIToggle>();
  toggle.value = true;

  toggle = TabOrnament.GetComponent<UIToggle>();
  toggle.value = false;
 }

 public void BuildingListTab3Show()
 {
  UIToggle toggle = TabBase.GetComponent<UIToggle>();
  toggle.value = false;

  toggle = TabBarrack.GetComponent<UIToggle>();
  toggle.value = false;

  toggle = TabOrnament.GetComponent<UIToggle>();
  toggle.value = true;
 }

 #region



 /// <summary>
 /// 清除Objs列表
 /// </summary>
 void BuildingListClear()
 {
  if (Objs.Count == 0)
   return;
  foreach (GameObject obj in Objs.Values)
  {
   GameObject.Destroy(obj);
  }
  Objs.Clear();
 }

 void AddBuildingItem(BuildingCreateInfo info)
 {
  GameObject buildingItemObj = GameObject.Instantiate(BuildingItemObj) as GameObject;
  buildingItemObj.SetActive(true);
  buildingItemObj.transform.parent = Grid.transform;
  buildingItemObj.transform.localPosition = Vector3.zero;
  buildingItemObj.transform.localScale = Vector3.one;
  buildingItemObj.GetComponent<BuildingItem>().InitBuildItemInfo(info);

  // Dictionary.Add throws on a key that is already present, and by then the clone is already
  // parented under the grid.
  Objs.Add(info, buildingItemObj);
 }

 void HideBuildingItem(BuildingCreateInfo info)
 {
  // The indexer throws KeyNotFoundException for an info that was never added through
  // AddBuildingItem.
  GameObject obj = Objs[info];
  if (obj != null)
  {
   obj.SetActive(false);
  }
 }

 void ShowBuildingItem(BuildingCreateInfo info)
 {
  GameObject obj = Objs[info];
  if (obj != null)
  {
   obj.SetActive(true);
  }
 }

 void RepositionNow()
 {
  repositionFrames = 0;
 }

 void UpdateRepositionNow()
 {
  UIGrid uigrid = Grid.GetComponent<UIGrid>();
  uigrid.repositionNow = true;

  UIScrollView uiscrollview = Grid.transform.parent.gameObject.GetComponent<UIScrollView>();
  uiscrollview.ResetPosition();
 }

 #endregion
}
