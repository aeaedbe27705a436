/*
 * Clicking the harvest button sends a HarvestMsg holding the building LogicObj assigned in
 * Building, for the GUI message manager to dispatch.
 */
using UnityEngine;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2;

public class HarvestBtnClk : MonoBehaviour
{
    public LogicObj Building;
    // Use this for initialization
    void Start ()
    {
    }
    
    // Update is called once per frame
    void Update ()
    {
    }
    
    void OnClick()
    {
        HarvestMsg msg = new HarvestMsg("HarvestMsg");
        msg.logicObj = Building;
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(msg);
    }
}
