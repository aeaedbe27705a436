using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.UnityEx;
using com.zenmera.highlordserver.proto.view;

/// <summary>
/// Layout of the hero list (HeroListFrame): one HeroListItem per hero of the account in the grid;
/// the items read the frame's mode (the exp items' use in eHeroExp) themselves.
/// </summary>
public class HeroListFrameWrapper : MonoBehaviour
{
    public UIGrid Grid;
    public GameObject HeroItem;

    void InitHeroListUI()
    {
        Grid.transform.DeactivateChildren();
        Grid.transform.DestroyChildren();
        DataSysWarrior heroDataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
        foreach (PBViewHero hero in heroDataSys.GetHeroDic().Values)
        {
            GameObject item = Instantiate(HeroItem) as GameObject;
            item.SetActive(true);
            item.transform.parent = Grid.transform;
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            item.SendMessage("InitiateByData", hero.id);
        }
        Grid.repositionNow = true;
    }
}
