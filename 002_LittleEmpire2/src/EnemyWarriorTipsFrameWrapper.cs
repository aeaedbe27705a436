using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using com.zenmera.highlordserver.proto.config;

/// <summary>
/// View of a unit tapped while the army is being placed (EnemyWarriorTipsFrame): its side, and its
/// name, level, hp and attack from the config of its hero or soldier id.
/// </summary>
public class EnemyWarriorTipsFrameWrapper : MonoBehaviour
{
    public UILabel SideLabel;
    public UILabel NameLabel;
    public UILabel LevelLabel;
    public UILabel HpLabel;
    public UILabel AttackLabel;

    /// <summary>
    /// The side is the unit's camp, which a playback leaves at 0 for every unit it places.
    /// </summary>
    private void SetViewSide(int side)
    {
        SideLabel.text = App.Instance.TextMgr.GetMutiText("warrior_side_" + side);
    }

    /// <summary>
    /// The ids hold the unit's config id in heroId. Heroes and monsters have their values in the
    /// hero block, soldiers in their levels; the tip shows the first level's.
    /// </summary>
    private void ShowWarriorInfo(SelectCharacterIDs ids)
    {
        PBWarriorConf conf = App.Instance.configMgr.GetWarriorConf(ids.heroId);
        NameLabel.text = App.Instance.TextMgr.GetMutiText(conf.nameId);
        LevelLabel.text = "Lv1";
        HpLabel.text = (conf.hero != null ? conf.hero.baseHp : conf.warriorLevel[0].hp).ToString();
        AttackLabel.text = (conf.hero != null ? conf.hero.baseAttack : conf.warriorLevel[0].attack).ToString();
    }
}
