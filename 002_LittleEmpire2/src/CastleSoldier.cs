/*
 * Shows one troop slot of the castle and opens its details on click. For a positive id,
 * InitCastleSoldier stores the id and fills the name, count, level and icon from the warrior
 * config and warrior data; zero or a negative id clears the slot and hides the level and count
 * icons. OnClick acts only on a filled slot: it builds a SoldierRecruitmentInfo from the same
 * sources plus a production cost and time, and sends it in a SoldierItemInfoMsg.
 */
using UnityEngine;

using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;

using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;

public class CastleSoldier : MonoBehaviour {

	public int SoldierId;

	public GameObject NameLabel;
	public GameObject LevelLabel;
	public GameObject NumLabel;
	public GameObject Icon;

	public GameObject LvIcon;
	public GameObject NumIcon;

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () {
        
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {
	
	}
	
	void InitCastleSoldier(int soldierId)
	{
		// The id is stored before the branch, so OnClick also sees an empty slot and does nothing
		// for it.
		SoldierId = soldierId;

		if (soldierId > 0)
		{
			LvIcon.SetActive(true);
			NumIcon.SetActive(true);
			
			PBWarriorConf warriorConf = App.Instance.configMgr.GetWarriorConf(soldierId, 0);

			UILabel label = NameLabel.GetComponent<UILabel>();
			label.text = App.Instance.TextMgr.GetMutiText(warriorConf.nameId);
			
			DataSysWarrior WarriorState = (App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior);
			
			label = NumLabel.GetComponent<UILabel>();
			label.text = WarriorState.GetSoldierCount(soldierId).ToString();
			
			label = LevelLabel.GetComponent<UILabel>();
			// The level is shown one above the stored value, so a stored 2 reads "Lv3".
			label.text = "Lv" + (WarriorState.GetSoldierProductLevel(soldierId) + 1);
			
			UISprite sprite = Icon.GetComponent<UISprite>();
			PBWarriorConf warriorConf2 = App.Instance.configMgr.GetWarriorConf(soldierId, 0);
			sprite.spriteName = warriorConf2.icon;
		}
		else
		{
			// An empty slot blanks every label and the icon, so an object reused from a filled
			// slot keeps nothing of its earlier content.
			LvIcon.SetActive(false);
			NumIcon.SetActive(false);

			UILabel label = NameLabel.GetComponent<UILabel>();
			label.text = string.Empty;
			
			DataSysWarrior WarriorState = (App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior);
			
			label = NumLabel.GetComponent<UILabel>();
			label.text = string.Empty;
			
			label = LevelLabel.GetComponent<UILabel>();
			label.text = string.Empty;
			
			UISprite sprite = Icon.GetComponent<UISprite>();
			sprite.spriteName = string.Empty;
		}
    }

    void OnClick()
    {
        if (SoldierId > 0)
        { //不是空白部队
            SoldierItemInfoMsg msg = new SoldierItemInfoMsg("SoldierItemInfoMsg");
            SoldierRecruitmentInfo info = new SoldierRecruitmentInfo();
            info.mSoldierID = SoldierId;

            PBWarriorConf warriorConf = App.Instance.configMgr.GetWarriorConf(SoldierId, 0);
            DataSysWarrior WarriorState = (App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior);
            info.mDraftedCount = WarriorState.GetSoldierCount(SoldierId);
            // The stored level, not the shown one, is the key used below for the production
            // config.
            info.mSoldierLevel = WarriorState.GetSoldierProductLevel(SoldierId);
            info.mWorkforce = warriorConf.population;
            // mTypeID receives the localized name text, not a numeric id.
            info.mTypeID = App.Instance.TextMgr.GetMutiText(warriorConf.nameId);

            // The cost and time are looked up in the warrior camp first and in the mage tower only
            // if the camp has no entry; if neither has one, mGold and mTime keep their
            // defaults.
            PBBuildingProductionConf conf = App.Instance.configMgr.GetBuildingProductionConf((int)GlobalType.Barracks, info.mSoldierLevel, SoldierId);
            if (conf != null)
            {
                info.mGold = App.Instance.configMgr.GetCostGold(conf);
                info.mTime = conf.useTime;
            }
            else
            {
                conf = App.Instance.configMgr.GetBuildingProductionConf((int)GlobalType.ElfTreeHouse, info.mSoldierLevel, SoldierId);
                if (conf != null)
                {
                    info.mGold = App.Instance.configMgr.GetCostGold(conf);
                    info.mTime = conf.useTime;
                }
            }

            msg.Soldierinfo = info;
            App.Instance.GUIFrameMgr.MsgMgr.SendMsg(msg);
        }
    }
}
