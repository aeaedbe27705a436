/*
 * Forwards a click on its object to the GUI message manager. It takes the Info currently stored on
 * the SoldierItem component of the linked object and sends it in a SoldierItemInfoMsg; Start and
 * Update do nothing.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;


using UnityEngine;

using Pathfinding;
using Pathfinding.Serialization.JsonFx;

using com.zenmera.highlordserver.proto.config;

public class SoldierItemClk : MonoBehaviour 
{
    public GameObject SoldierItem;

    // Use this for initialization
    void Start () {

	}
	
	// Update is called once per frame
    void Update()
    {

	}

    void OnClick()
    {
        SoldierItemInfoMsg msg = new SoldierItemInfoMsg("SoldierItemInfoMsg");
        SoldierItem obj = this.SoldierItem.GetComponent<SoldierItem>();
        msg.Soldierinfo = obj.Info;
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(msg);
    }
}
