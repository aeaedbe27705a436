using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using com.zenmera.highlordserver.proto.view;

/// <summary>
/// Layout of the inherit screen (HeroInheritFrame): the hero that inherits, one HeroInheritItem per
/// other hero of the account to pick as the sacrifice, and the picked one.
/// </summary>
public class HeroInheritFrameWrapper : MonoBehaviour
{
    public GameObject CurHero;
    public GameObject InheritHero;
    public UIGrid Grid;
    public GameObject HeroItem;

    void InitHero(long heroId)
    {
        CurHero.SendMessage("InitHeroItem", heroId);
        InheritHero.SetActive(false);
        Grid.transform.DeactivateChildren();
        Grid.transform.DestroyChildren();
        DataSysWarrior heroDataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
        foreach (PBViewHero hero in heroDataSys.GetHeroDic().Values)
        {
            if (hero.id == heroId)
            {
                continue;
            }
            GameObject item = Instantiate(HeroItem) as GameObject;
            item.SetActive(true);
            item.transform.parent = Grid.transform;
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            item.SendMessage("InitHeroItem", hero.id);
        }
        Grid.repositionNow = true;
    }

    void InitInheritHero(long heroId)
    {
        InheritHero.SetActive(true);
        InheritHero.SendMessage("InitHeroItem", heroId);
    }

    /// <summary>
    /// After the inherit: the hero with what it got, and the list without the sacrifice.
    /// </summary>
    void RefreshRewards()
    {
        InitHero(HeroInheritFrame.curHeroId);
    }
}
