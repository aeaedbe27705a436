/*
 * Turns a click on a ranking row into a challenge request by reading the BattleItem component on
 * the linked object and sending a PvpWithOtherMsg that carries that row's Info.
 */
using UnityEngine;
using LittleEmpire2;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;

public class BattleItemClk : MonoBehaviour {

    public GameObject BattleItem;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnClick()
    {
        // Clicks on the player's own row are ignored, so no challenge against oneself is sent.
        if (BattleItem.GetComponent<BattleItem>().Info.isSelf == true)
        {
            return;
        }
        var req = new PvpWithOtherMsg("PvpWithOtherMsg");
        req.BattleItemInfo = BattleItem.GetComponent<BattleItem>().Info;
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(req);
    }
}
