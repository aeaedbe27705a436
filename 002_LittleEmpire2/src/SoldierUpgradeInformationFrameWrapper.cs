using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using com.zenmera.highlordserver.proto.config;

/// <summary>
/// View of one soldier upgrade (SoldierUpgradeInformationFrame): the soldier, the level it rises
/// to, the gold it costs and the time it takes.
/// </summary>
public class SoldierUpgradeInformationFrameWrapper : MonoBehaviour
{
    public GameObject NameLabel;
    public GameObject LevelLabel;
    public GameObject CostLabel;
    public GameObject TimeLabel;

    private void SoldierUpgradeInformationFrameInit(SoldierUpgradeInfo info)
    {
        PBWarriorConf soldier = App.Instance.configMgr.GetWarriorConf((int)info.productionID, 0);
        NameLabel.GetComponent<UILabel>().text = App.Instance.TextMgr.GetMutiText(soldier.nameId);
        LevelLabel.GetComponent<UILabel>().text = "Lv " + (info.productionLevel + 1) + " > Lv " + (info.productionLevel + 2);
        CostLabel.GetComponent<UILabel>().text = info.levelCost.ToString();
        TimeLabel.GetComponent<UILabel>().text = SysUtil.SecToStr((int)info.totalTime);
    }
}
