using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using com.zenmera.highlordserver.proto.view;

/// <summary>
/// Layout of the soul list (HeroSoulListFrame): one HeroImprintItem per soul fragment kind the
/// account holds, whose click turns enough fragments into their hero.
/// </summary>
public class HeroSoulListFrameWrapper : MonoBehaviour
{
    public UIGrid Grid;
    public GameObject SoulItem;

    void InitHeroListUI()
    {
        Grid.transform.DeactivateChildren();
        Grid.transform.DestroyChildren();
        DataSysWarrior heroDataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
        foreach (PBViewSoulFragment soul in heroDataSys.GetSoulDic().Values)
        {
            GameObject item = Instantiate(SoulItem) as GameObject;
            item.SetActive(true);
            item.transform.parent = Grid.transform;
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            HeroImprintItem imprint = item.GetComponent<HeroImprintItem>();
            imprint.InitImprintItem(soul.gid);
            imprint.InitFunctionName("ConvertSoulToHero");
        }
        Grid.repositionNow = true;
    }

    void RefreshCurrentList()
    {
        InitHeroListUI();
    }
}
