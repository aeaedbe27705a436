/*
 * Drives the arena panel. Update shows the reward countdown and the user's arena score and
 * one-based rank every frame. Private helpers build the opponent list, the top list and the arena
 * shop from clones of template objects. Each created row is stored in Objs, TopObjs or shopObjs,
 * keyed by its info or shop gid, and the matching Clear method destroys them all from there.
 * AddBattleItem also writes score and rank and sets BattleListFrame.Instance.FocusIndex when the
 * info is flagged isSelf.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2.GameLogic.HttpMsgSender;


using LittleEmpire2.UnityEx;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2;

public class BattleListFrameWrapper : MonoBehaviour 
{
	public UILabel RewardTime;
	public UILabel Score;
	public UILabel No;
	public UILabel Cost;
	public GameObject Grid;
	public GameObject BattleItemObj;
	public GameObject TopGrid;
	public GameObject TopItem;
	public UIGrid GridBattleShop;
	public GameObject BattleShopItemGO;
	public Dictionary<BattleItemInfo, GameObject> Objs = new Dictionary<BattleItemInfo, GameObject>();
	public Dictionary<TopListItemInfo, GameObject> TopObjs = new Dictionary<TopListItemInfo, GameObject>();
	public Dictionary<int, GameObject> shopObjs = new Dictionary<int, GameObject>();

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		DataSysBattleList dsBattleList = App.Instance.DataSysMgr.GetDataSys(DataSysID.BattleList) as DataSysBattleList;

		// Polled on every frame, so the countdown text follows ArenaRewardLeftTime without a
		// separate timer.
		RewardTime.text = SysUtil.SecToStr((long)dsBattleList.ArenaRewardLeftTime);

		DataSysUser dataUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;

		// Score and rank keep their previous text until the user has arena data.
		if(dataUser.user.arena != null)
		{
			Score.text = dataUser.user.arena.score.ToString();
			// Rank is stored from 0, so rank 0 shows as 1.
			No.text = (dataUser.user.arena.rank+1).ToString();
		}

	}

	private void SetSelfInfo()
	{

	}

	private void ClearBattleList()
	{
		if(Objs.Count == 0)
		{
			return;
		}

		// Destroys every row, then empties the dictionary so no entry still refers to a destroyed
		// object.
		foreach(GameObject go in Objs.Values)
		{
			GameObject.Destroy(go);
		}

		Objs.Clear();
	}

	//清空列表
	private void ClearShopList()
	{
		if (shopObjs.Count == 0)
		{
			return;
		}
		
		foreach (GameObject go in shopObjs.Values)
		{
			GameObject.Destroy(go);
		}
		
		shopObjs.Clear();
	}

	private void ClearTopList()
	{
		if (TopObjs.Count == 0)
		{
			return;
		}
		
		foreach (GameObject go in TopObjs.Values)
		{
			GameObject.Destroy(go);
		}
		
		TopObjs.Clear();
	}

	private void ArenaShopExchangeReq(int arenaShopId)
	{
		HttpShopSender.BattleShopExchangeRequest(arenaShopId);
	}

	/**只用于第一次生成item*/
	private void InitShopItemList()
	{
		ClearShopList();
		Dictionary<int, PBArenaShopConf> dataBase = App.Instance.configMgr.GetBattleShopDic();
		DataSysUser dataUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
		List<PBViewUserBuyRecord> records = dataUser.user.buyRecord;
		// ToDictionary throws if two buy records share a gid.
		Dictionary<int, PBViewUserBuyRecord> kvRecord = records.ToDictionary(rcd => rcd.gid);
		foreach (KeyValuePair<int, PBArenaShopConf> pair in dataBase)
		{
			PBArenaShopConf conf = pair.Value;				
			PBViewUserBuyRecord recordInfo = null;
			// Items never bought get a null record.
			if (kvRecord.ContainsKey(conf.gid))
			{
				recordInfo = kvRecord[conf.gid];
			}
			GameObject obj = Instantiate(this.BattleShopItemGO) as GameObject;
			obj.SetActive(true);
			obj.transform.parent = GridBattleShop.transform;
			obj.transform.ResetLocalTRS();
            // Add throws if two shop configs share a gid.
            shopObjs.Add(conf.gid, obj);
			BattleShopItem itemInfo = obj.GetComponent<BattleShopItem>();
			itemInfo.InitBattleShopItem(conf, recordInfo);
		}
		GridBattleShop.repositionNow = true;
		UIScrollView sv = GridBattleShop.transform.parent.gameObject.GetComponent<UIScrollView>(); 
		sv.ResetPosition();
	}
	private void AddTopItem(TopListItemInfo info)
	{
		GameObject go = Instantiate(this.TopItem) as GameObject;
		go.SetActive(true);
		go.transform.parent = TopGrid.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		// The row is set up by sending InitTopItemInfo to the clone's components.
		go.SendMessage("InitTopItemInfo", info);

		// Add throws if the same info object is added twice.
		TopObjs.Add(info, go);
	}

	private void ResetTopItem()
	{
		UIGrid grid = TopGrid.GetComponent<UIGrid>();
		grid.repositionNow = true;
		UIScrollView sv = TopGrid.transform.parent.gameObject.GetComponent<UIScrollView>();
		sv.ResetPosition();
	}

	private void AddBattleItem(BattleItemInfo info)
	{
		GameObject go = Instantiate(this.BattleItemObj) as GameObject;
		go.SetActive(true);
		go.transform.parent = Grid.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
        go.SendMessage("InitBattleItemInfo", info);

		Objs.Add(info, go);

		// The user's own row overrides Score and No with its pvpRank, using the same one-based
		// rank as Update.
		if(info.isSelf)
		{
			Score.text = info.opponent.pvpRank.score.ToString();
			No.text = (info.opponent.pvpRank.rank+1).ToString();

            BattleListFrame.Instance.FocusIndex = info.teamIndex;
		}
	}

	private void ResetBattleItem()
	{
		UIGrid grid = Grid.GetComponent<UIGrid>();
		grid.repositionNow = true;
		UIScrollView sv = Grid.transform.parent.gameObject.GetComponent<UIScrollView>();
		sv.ResetPosition();
	}

	private void SetCost()
	{
		string info = App.Instance.TextMgr.GetMutiText("text_688");
		// Fills the {0} placeholder of the localized text with the fixed value 2.
		info = info.Replace("{0}", "2");
		Cost.text = info;
	}
}
