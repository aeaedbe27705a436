using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using com.zenmera.highlordserver.proto.config;

/// <summary>
/// View of one soldier (SoldierInformationFrame): its name, level, count, population and the gold
/// one more costs, as a recruitment card shows them.
/// </summary>
public class SoldierInformationFrameWrapper : MonoBehaviour
{
    public GameObject NameLabel;
    public GameObject LevelLabel;
    public GameObject NumLabel;
    public GameObject PopulationLabel;
    public GameObject GoldLabel;

    private void SoldierInformationFrameInit(SoldierRecruitmentInfo info)
    {
        PBWarriorConf soldier = App.Instance.configMgr.GetWarriorConf(info.mSoldierID, 0);
        NameLabel.GetComponent<UILabel>().text = App.Instance.TextMgr.GetMutiText(soldier.nameId);
        // The production level is zero-based, so it shows with one added.
        LevelLabel.GetComponent<UILabel>().text = "Lv" + (info.mSoldierLevel + 1);
        NumLabel.GetComponent<UILabel>().text = App.Instance.TextMgr.GetMutiText("text_524").Replace("{0}", info.mDraftedCount.ToString());
        PopulationLabel.GetComponent<UILabel>().text = info.mWorkforce.ToString();
        GoldLabel.GetComponent<UILabel>().text = info.mGold.ToString();
    }
}
