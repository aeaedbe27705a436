/*
 * Shows an item's name once and keeps its remaining time current. InitCastleItem stores the id and
 * sets the name, and Update rereads the item from the user data on every frame.
 */
using UnityEngine;

using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;


using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2;


public class CastleItem : MonoBehaviour {

	public int ItemId;
	
	public GameObject NameLabel;
	public GameObject TimeLabel;

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () {
		
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {

        UILabel label = TimeLabel.GetComponent<UILabel>();
        DataSysUser GameState = (App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser);
        PBViewItem viewItem = GameState.GetItem(ItemId);
        // If the user no longer holds the item, the label keeps the last time it showed.
        if (viewItem == null)
        {
            return;
        }
        label.text = viewItem.leftTime.ToString();
	}
	
	void InitCastleItem(int itemid)
	{
        this.ItemId = itemid;

        UILabel label = NameLabel.GetComponent<UILabel>();

        PBItemConf itemConf = App.Instance.configMgr.GetItemConf(ItemId);
        label.text = itemConf.name;
    }
}
