/*
 * Shows one technology entry and reacts to its click. InitScienceUpgradeItem stores the info and
 * fills the name, the level and a fixed icon tinted white or red. OnClick later reads that same
 * stored info and either shows a locked message or sends the info in a ScienceUpgradeItemInfoMsg.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;

using UnityEngine;

using Pathfinding;
using Pathfinding.Serialization.JsonFx;

using com.zenmera.highlordserver.proto.config;

public class ScienceUpgradeItem : MonoBehaviour 
{
    public GameObject textureUI;
    public GameObject NameLabel;
    public GameObject LevelLabel;

    public ScienceUpgradeInfo Info = null;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
    void Update()
    {

	}
    void InitScienceUpgradeItem(ScienceUpgradeInfo info)
    {
        Info = info;
        UILabel label = NameLabel.GetComponent<UILabel>();
        if (!Info.mCanResearch)
            label.text = "?";
        else
            label.text = Info.mName;

        label = LevelLabel.GetComponent<UILabel>();
        // A level of -1 shows blank; any other stored level is shown plus one, so level 0 reads 1.
        if (Info.mLevel == -1)
            label.text = string.Empty;
        else
            label.text = (Info.mLevel + 1).ToString();

        UISprite sprite = textureUI.GetComponent<UISprite>();
        PBTechConf pbitem = App.Instance.configMgr.GetTechConf(Info.mID);
        sprite.spriteName = "icon_technology1";
        if (Info.mCanResearch)
            sprite.color = Color.white;
        else
            sprite.color = Color.red;
    }

    void OnClick()
    {
        // Info is set only by InitScienceUpgradeItem, so a click before it has run fails on a null
        // Info.
        if (!Info.mCanResearch)
        {
            UICommon.ShowMessageBox("Locked");
            return;
        }

        ScienceUpgradeItemInfoMsg msg = new ScienceUpgradeItemInfoMsg("ScienceUpgradeItemInfoMsg");
        msg.scienceitem = Info;
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(msg);
    }
}
