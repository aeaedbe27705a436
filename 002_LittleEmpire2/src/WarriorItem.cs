using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;

/// <summary>
/// One unit button of the battle HUD: a carried hero or a carried soldier type, with its name,
/// icon and how many of it are still left to place.
/// </summary>
public class WarriorItem : MonoBehaviour
{
    public UILabel NameLabel;
    public UILabel NumLabel;
    public UISprite Icon;

    private bool mIsHero;
    private long mHeroID;
    private int mWarriorID;

    public void InitHeroID(long heroID)
    {
        mIsHero = true;
        mHeroID = heroID;

        DataSysWarrior warriorSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
        PBViewHero hero = warriorSys.GetHero(heroID);
        mWarriorID = hero.gid;

        PBWarriorConf conf = App.Instance.configMgr.GetHeroConf(hero.gid, hero.star);
        NameLabel.text = App.Instance.TextMgr.GetMutiText(conf.nameId);
        Icon.spriteName = conf.icon;
        RefreshNum();
    }

    public void InitWarriorID(int warriorID)
    {
        mIsHero = false;
        mHeroID = 0;
        mWarriorID = warriorID;

        PBWarriorConf conf = App.Instance.configMgr.GetWarriorConf(warriorID, 0);
        NameLabel.text = App.Instance.TextMgr.GetMutiText(conf.nameId);
        Icon.spriteName = conf.icon;
        RefreshNum();
    }

    /// <summary>
    /// Shows the count left in the carried tables of BattleMainFrame; a unit with no entry shows
    /// none left.
    /// </summary>
    public void RefreshNum()
    {
        int count = 0;
        if (mIsHero)
        {
            BattleMainFrame.CarriedHero.TryGetValue(mHeroID, out count);
        }
        else
        {
            BattleMainFrame.CarriedWarrior.TryGetValue(mWarriorID, out count);
        }
        NumLabel.text = count.ToString();
    }

    void ClearItem()
    {
        mIsHero = false;
        mHeroID = 0;
        mWarriorID = 0;
        NameLabel.text = string.Empty;
        NumLabel.text = string.Empty;
        Icon.spriteName = string.Empty;
    }
}
