/*
 * Builds the server selection list for an infinite scroll view from the locally stored server map.
 * The rows are a title, a row for the last-login server, a second title, and then all servers two
 * per row. The populator found in OnEnable receives the rows, so InitServerList must run after
 * OnEnable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.Base.InfiniteList;

public class ServerSelectFrameWapper : MonoBehaviour {
	/// <summary>
	/// Child component found in OnEnable; InitServerList uses it.
	/// </summary>
	private InfiniteListPopulator InfiniteListPopulator;
	// Use this for initialization
	void Start () {
	
	}
	void OnEnable () 
	{
		InfiniteListPopulator = gameObject.GetComponentInChildren<InfiniteListPopulator>();
	}
	// Update is called once per frame
	void Update () {
	
	}
    private void InitServerList()
    {
        DataSysLocalAccount ds = App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount) as DataSysLocalAccount;
		ArrayList dataList = new ArrayList();
        var map = ds.localSeverlist;
        List<ServerItem> itemList= new List<ServerItem>();
        // Server order follows the map's key enumeration order.
        foreach (int key in map.Keys)
        {
            itemList.Add(new ServerItem(key, map[key].name,map[key].status));
        }
        ServerListCombineItem rectentItem = new ServerListCombineItem(ServerListCombineItem.TYPE_TITLE);
        dataList.Add(rectentItem);
        // Walks the servers in pairs but keeps only the one whose id equals the last-login id. Map
        // keys are unique, so this section gets at most one row holding one server, or no row when
        // no id matches.
        for (int i = 0; i < itemList.Count; i+=2)
        {
            ServerListCombineItem combineItem = new ServerListCombineItem(ServerListCombineItem.TYPE_TWIN);
            List<ServerItem> items = new List<ServerItem>();
            for (int j = i; j < itemList.Count && j<i+2; j++)
            {
                if (itemList[j].Id == ds.GetLastLoginServerID())
                    items.Add(itemList[j]);
            }
            if (items.Count > 0)
            {
                combineItem.Servers.AddRange(items);
                dataList.Add(combineItem);
            }
        }

        ServerListCombineItem allItem = new ServerListCombineItem(ServerListCombineItem.TYPE_TITLE2);
        dataList.Add(allItem);
        // Pairs every server: with five servers, i takes 0, 2 and 4, giving rows (0,1), (2,3) and
        // (4), so the last row holds one server when the count is odd.
        for (int i = 0; i < itemList.Count; i += 2)
        {
            ServerListCombineItem combineItem = new ServerListCombineItem(ServerListCombineItem.TYPE_TWIN);
            List<ServerItem> items = new List<ServerItem>();
            for (int j = i; j < itemList.Count && j < i + 2; j++)
            {
                items.Add(itemList[j]);
            }
            if(items.Count > 0)
            {
                combineItem.Servers.AddRange(items);
                dataList.Add(combineItem);
            }
        }

		// Hands over the rows in order: title, recent row, second title, then all pairs.
		InfiniteListPopulator.InitTableView(dataList, null, 0);   
    }
}
