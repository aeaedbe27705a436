/*
 * Holds one ScienceUpgradeInfo for a science upgrade row. On click it sends a
 * ScienceUpgradeItemInfoMsg carrying that info through the GUI message manager; this class does
 * not set its label and texture fields.
 */
using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using com.zenmera.highlordserver.proto.config;

public class HeroScienceUpgradeItem : MonoBehaviour
{
    public ScienceUpgradeInfo Info;
    public GameObject NameLabel;
    public GameObject textureUI;
    public GameObject LevelLabel;
    public GameObject DescLabel;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void InitScienceUpgradeItem(ScienceUpgradeInfo info)
    {
        Info = info;
    }

    private void OnClick()
    {
        ScienceUpgradeItemInfoMsg msg = new ScienceUpgradeItemInfoMsg("ScienceUpgradeItemInfoMsg");
        msg.scienceitem = Info;
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(msg);
    }
}
