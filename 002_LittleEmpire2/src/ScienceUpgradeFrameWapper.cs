/*
 * Fills a scroll grid with science upgrade entries cloned from a template, keeps each clone in
 * Objs keyed by its info, and shows an entry's detail text and time.
 */
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;

public class ScienceUpgradeFrameWapper : MonoBehaviour {
	public GameObject Grid;
	public GameObject ScienceUpgradeItemObj;
	public GameObject Desc;
	public GameObject SpendTime;
	public Dictionary<ScienceUpgradeInfo,GameObject> Objs = new Dictionary<ScienceUpgradeInfo,GameObject>();
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Destroys every clone and empties Objs; an empty map returns at once.
	/// </summary>
	private void ScienceUpgradeItemClear()
	{
		if (Objs.Count == 0) {
			return;
		}
		foreach (GameObject obj in Objs.Values) {
			Destroy(obj);
		}
		Objs.Clear();
	}
	/// <summary>
	/// Each clone needs a handler for InitScienceUpgradeItem, since RequireReceiver makes Unity log
	/// an error otherwise. Dictionary.Add throws if the same info is added twice. The grid
	/// repositions and the scroll view resets after every add.
	/// </summary>
	private void AddScienceUpgradeItem(ScienceUpgradeInfo itemInfo)
	{
		GameObject feedsObj = Instantiate(ScienceUpgradeItemObj) as GameObject;
		feedsObj.SetActive(true);
		feedsObj.transform.parent = Grid.transform;
        feedsObj.transform.localPosition = Vector3.zero;
        feedsObj.transform.localScale = Vector3.one;
		feedsObj.SendMessage("InitScienceUpgradeItem",itemInfo,SendMessageOptions.RequireReceiver);
		UIGrid grid = Grid.GetComponent<UIGrid>();
		grid.repositionNow = true;
		Objs.Add(itemInfo,feedsObj);
		UIScrollView scroll = Grid.transform.parent.gameObject.GetComponent<UIScrollView>();
		scroll.ResetPosition();
	}
	/// <summary>
	/// The detail text is localized through TextMgr; the time is shown as its raw number.
	/// </summary>
	private void UpdateScienceUpgradeDesc(ScienceUpgradeInfo itemInfo)
	{
		UILabel label = Desc.GetComponent<UILabel>();
		label.text = App.Instance.TextMgr.GetMutiText(itemInfo.mDetail);
		string desc = App.Instance.TextMgr.GetMutiText(itemInfo.mDetail);
		label = SpendTime.GetComponent<UILabel>();
		label.text = itemInfo.mTime.ToString();
	}
}
