/*
 * Shows one unit in the battle setup with a name label and a count. InitItemID fills it for a
 * warrior type and InitHeroID for a single hero, and each records which kind it is in
 * isHeroOr1001. RefreshNum uses that flag to reread the count from BattleMainFrame's CarriedHero
 * or CarriedWarrior table.
 */
using UnityEngine;
using LittleEmpire2;
using System;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;

public class BattleSoldierItem : MonoBehaviour {

    /// <summary>
    /// True after InitHeroID and false after InitItemID; it selects which key and table RefreshNum
    /// reads.
    /// </summary>
    private bool isHeroOr1001;
    private Int64 _heroID;
    private Int32 _warriorID;
    public GameObject nameLabel;
    public GameObject Num;
    public GameObject textureUI;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    void InitItemID(Int32 iID)
    {
        isHeroOr1001 = false;
        _warriorID = iID;
        var sign = App.Instance.configMgr.GetWarriorConf(_warriorID);

        UILabel tem = (nameLabel.GetComponent<UILabel>() as UILabel);
        tem.text = sign.name;

        
        UILabel tem1 = (Num.GetComponent<UILabel>()) as UILabel;
        // A warrior type that is not in CarriedWarrior gets an empty count.
        if(BattleMainFrame.CarriedWarrior.ContainsKey(_warriorID) == true)
        {
            tem1.text = BattleMainFrame.CarriedWarrior[_warriorID].ToString();
        }
        else
        {
            tem1.text = string.Empty;
        }
    }

    void InitHeroID(Int64 iID)
    {
        isHeroOr1001 = true;
        _heroID = iID;

        DataSysWarrior warriorsystem = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
        var Hero =  warriorsystem.GetHero(_heroID);
        // The hero's warrior type is kept in _warriorID as well.
        _warriorID = Hero.gid;

        var iz = App.Instance.configMgr.GetHeroConf(_heroID);
        UILabel tem = (nameLabel.GetComponent<UILabel>()) as UILabel;
        tem.text = App.Instance.TextMgr.GetMutiText(iz.name);

        UILabel tem1 = (Num.GetComponent<UILabel>()) as UILabel;
        // A hero always starts out shown as one unit.
        tem1.text = "1";
    }

    private void RefreshNum()
    {

        UILabel tem1 = (Num.GetComponent<UILabel>()) as UILabel;
        // Unlike InitItemID, a missing key here leaves the current text unchanged rather than
        // blanking it.
        if (isHeroOr1001 == true)
        {
            if (BattleMainFrame.CarriedHero.ContainsKey(_heroID))
            {
                tem1.text = BattleMainFrame.CarriedHero[_heroID].ToString();
            }
        }
        else
        {
            if (BattleMainFrame.CarriedWarrior.ContainsKey(_warriorID))
            {
                tem1.text = BattleMainFrame.CarriedWarrior[_warriorID].ToString();
            }
        }
    }
}
