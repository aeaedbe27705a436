/*
 * Shows a building as a box entry with its icon and name. When clicked, it asks for its removal by
 * sending DeleteBoxItemMsg carrying the stored LogicObj.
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

public class BoxItem : MonoBehaviour {

    public LogicObj LObj;
    public GameObject nameLabel;
    public GameObject textureUI;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    void InitBoxItemID(LogicObj obj)
    {
        // LObj is stored before the component check. Even when the building data is missing and
        // the labels are left untouched, a click still sends this object.
        LObj = obj;
        var comp = LObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
        if (comp == null)
        {
            Logger.LogError("InitBoxItemIDInitBoxItemID");
            return;
        }
        // The icon comes from the upgrade config for the building's type and level, and the name
        // comes from the type's base config.
        PBBuildingUpgradeConf Bconf = App.Instance.configMgr.GetBuildingUpgradeConf(comp.viewData.type, comp.viewData.level);
        PBBuildingConf config = App.Instance.configMgr.GetBuildingConf(comp.viewData.type);

        UISprite tem2 = (textureUI.GetComponent<UISprite>()) as UISprite;
        tem2.spriteName = Bconf.icon;

        UILabel tem = (nameLabel.GetComponent<UILabel>()) as UILabel;
        tem.text = config.name;
    }

    void OnClick()
    {
        DeleteBoxItemMsg msg = new DeleteBoxItemMsg("DeleteBoxItemMsg");
        msg.item = LObj;
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(msg);
    }
}
