using UnityEngine;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2;

/// <summary>
/// Info screen of a building: its name, description and level.
/// </summary>
public class DecoBuildingInfoFrameWrapper : MonoBehaviour
{
    public UILabel NameLabel;
    public UILabel DescLabel;
    public UILabel LevelLabel;

    void InitDecoBuildingInfo(PBBuildingConf conf)
    {
        NameLabel.text = App.Instance.TextMgr.GetMutiText(conf.nameId);
        DescLabel.text = App.Instance.TextMgr.GetMutiText(conf.descId);
    }

    /// <summary>
    /// The level is stored zero-based and shown one-based, as the building menu shows it.
    /// </summary>
    void SetDecoBuildingLevel(int level)
    {
        LevelLabel.text = "Lv" + (level + 1);
    }
}
