/*
 * Clicking an equipment slot sends a ShowEquipmentInfomation message that carries the slot's ID as
 * its long parameter. InitEquipItem sets that ID.
 */
using UnityEngine;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2;

public class EquipmentItem : MonoBehaviour
{
    public long ID; 
    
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
        QuickParamMsg msg = new QuickParamMsg("ShowEquipmentInfomation");
        msg.LongParam = ID;
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(msg);
    }
    void InitEquipItem(long id)
    {
        ID = id;
    }
}
