/*
 * Lists the player's equipment fragments and asks the server to synthesise equipment once enough
 * copies are held. ShowEquipFragmentFrame clears earlier clones and sorts the user's fragment list
 * in place. It then clones GOItem for each fragment and records each clone and its count by gid.
 * On success, EquipFragmentSynthesisSuccess compares those recorded counts with the refreshed user
 * data to find which fragment was spent. It then toasts the resulting equipment's name and
 * rebuilds the list. The recorded counts must therefore date from before the request when the
 * callback runs.
 */
using UnityEngine;
using System.Collections.Generic;
using com.zenmera.highlordserver.proto;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.UnityEx;
using LittleEmpire2.GameLogic.DataSystem;

public class EquipFragmentFrameWrapper : MonoBehaviour
{
    #region -- members --

	public UIGrid Grid;
	public GameObject GOItem;
	public GameObject NoEquipDesc;
	
	/// <summary>
	/// Keyed by fragment gid; filled and emptied together with fragNumberDic.
	/// </summary>
	public Dictionary<int, GameObject> fragGODic = new Dictionary<int, GameObject>(); 
	public Dictionary<int, int> fragNumberDic = new Dictionary<int, int>();           // key, gid value, count

    #endregion

	// Use this for initialization
	void Start ()
	{
	}

	/// <summary>
	/// Destroys every listed clone and empties both dictionaries, so the next rebuild can Add the
	/// same gids again.
	/// </summary>
	void Clear()
	{
		foreach (var item in fragGODic.Values)
		{
			Destroy(item);
		}

		fragGODic.Clear();
		fragNumberDic.Clear();
	}

	// 得到合成成功以后的碎片id
	int GetSuccessFragGid()
	{
		LittleEmpire2.GameLogic.DataSystem.DataSysUser d = (LittleEmpire2.GameLogic.DataSystem.DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);

		List<PBViewEquipFragment> fragList = d.user.equipFragments;
		// Returns the first recorded gid whose current count differs or that is gone from the
		// user's list; e.g. recorded 12 and now 2 gives that gid. If nothing changed, the result
		// is -1.
		foreach (var item in fragNumberDic)
		{
			int gid = -1;
			foreach (var fragItem in fragList)
			{
				if (fragItem.gid == item.Key)
				{
					gid = item.Key;
					if (fragItem.count != item.Value)
					{
						return item.Key;
					}
				}
			}
	
			if (gid == -1)      // 如果没有这个碎片了 说明碎片合成成功
			{
				return item.Key;
			}
		}
		return -1;              // 出错
	}
	
	
    #region -- public --
	// 合成碎片成功后的回调方法
	void EquipFragmentSynthesisSuccess()
	{
		// 得到特定碎片所合成的装备的属性
		int gid = GetSuccessFragGid();
		var fragConf = App.Instance.configMgr.GetEquipFragmentConf(gid);
		PBEquipConf equipConf = App.Instance.configMgr.GetEquipConf(fragConf.equipGid);
		UICommon.ShowToast(string.Format(App.Instance.TextMgr.GetMutiText("text_822"), equipConf.name));
		
		ShowEquipFragmentFrame ();
	}
	
	// 显示装备碎片
	void ShowEquipFragmentFrame()
	{
		Clear();

		LittleEmpire2.GameLogic.DataSystem.DataSysUser d = (LittleEmpire2.GameLogic.DataSystem.DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
		
		List<PBViewEquipFragment> fragList = d.user.equipFragments;
		// Sorts the user data's own list, not a copy.
		fragList.Sort(FragmentComparison);

		// The empty-state text shows only when there are no fragments at all.
		NoEquipDesc.SetActive(0 == fragList.Count);

		foreach (var frag in fragList)
		{
			GameObject fragObj = Instantiate (GOItem) as GameObject;
			fragObj.SetActive (true);
			fragObj.transform.parent = GOItem.transform.parent;
			fragObj.transform.ResetLocalTRS();

			// Dictionary.Add throws on a repeated gid, which is why Clear runs first.
			fragGODic.Add(frag.gid, fragObj);
			fragNumberDic.Add(frag.gid, frag.count);
			
			EquipFragmentItem itemScript = fragObj.GetComponent<EquipFragmentItem>();
			itemScript.InitItem(frag);
		}

		UIScrollView dragComp = Grid.transform.parent.gameObject.GetComponent<UIScrollView>();
		dragComp.ResetPosition();
		
		// Re-layout is requested after all clones exist, so it covers the whole list.
		Grid.repositionNow = true;
	}
    #endregion

    #region -- private --
	// 使用装备碎片
	void DropListClick(PBViewEquipFragment item)
	{
		Logger.Log("FragmentId:\t\t\t" + item.gid + "\tclick");
	}

	void FragmentBarClick(PBViewEquipFragment item)
	{
		// 判断当前碎片数量是否够
		PBEquipFragmentConf pbFragConf = App.Instance.configMgr.GetEquipFragmentConf(item.gid);
		int fragmentCount = item.count;
		int fragmentSynCount = pbFragConf.synthesisCount;
		
		// Below the configured synthesisCount a click does nothing; e.g. 7 held with 10 needed
		// sends no request.
		if (fragmentCount >= fragmentSynCount)
		{
			HttpItemSender.SendEquipFragmentSynthesisRequset(item.gid);
		}
	}

	/// <summary>
	/// Fragments with enough copies come first; within each group, higher equip quality comes
	/// first, then lower equip type, then higher equip gid. E.g. count 10 with 10 needed sorts
	/// ahead of count 3 with 5 needed, whatever their quality.
	/// </summary>
	int FragmentComparison(PBViewEquipFragment a, PBViewEquipFragment b)
	{
		PBEquipFragmentConf aFrag = App.Instance.configMgr.GetEquipFragmentConf(a.gid);
		PBEquipFragmentConf bFrag = App.Instance.configMgr.GetEquipFragmentConf(b.gid);
		
		PBEquipConf aConf = App.Instance.configMgr.GetEquipConf(aFrag.equipGid);
		PBEquipConf bConf = App.Instance.configMgr.GetEquipConf(bFrag.equipGid);
		
		// 判断哪个满足碎片数量
		bool aEnough = (a.count >= aFrag.synthesisCount);
		bool bEnough = (b.count >= bFrag.synthesisCount);
		if (aEnough == bEnough)
		{
			// 满足则拿品质来比较
			if (aConf.quality == bConf.quality)
			{
				// 品质相同拿类型比较
				if (aConf.type == bConf.type)
				{
					// 类型相同拿id来比较
					return aConf.gid > bConf.gid ? -1 : (aConf.gid < bConf.gid ? 1 : 0);
				}

				return aConf.type < bConf.type ? -1 : 1;
			}
			
			return aConf.quality > bConf.quality ? -1 : 1;
		}
		else if (aEnough)
		{
			return -1;
		}
		
		return 1;
	}

	void Update ()
	{
	}
    #endregion
}
