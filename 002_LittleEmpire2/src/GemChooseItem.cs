/*
 * Shows one gem in a choose list, with its attribute bonus for its current level and its level
 * label, after the GameItem base fills icon, frame, count and name. Gem values come from the gem
 * config looked up by the item's Gid and its levels entry at Gem.level. ClickButton sends the
 * UIGameItem upward as "ChooseGem".
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.ClientConf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using com.zenmera.highlordserver.proto.config;

public class GemChooseItem : GameItem
{
    public UILabel AttribLabel;
    public UILabel LabelLevel;

    public override void RefreshItem(UIGameItem itemInfo)
    {
        base.RefreshItem(itemInfo);

        PBGemConf pbGemConf = App.Instance.configMgr.GetGemConf(itemInfo.Gid);

        if (null == pbGemConf)
            return;

        // Gem.level indexes the levels list directly; if either lookup fails, the attribute and
        // level labels keep their earlier text.
        PBGemLevelConf gemLvConf = pbGemConf.levels[itemInfo.Gem.level];
        if (null == gemLvConf)
            return;

        string name = AttributeNameMap.Instance.GetAttrString(pbGemConf.ablility);
        string operatSign = " + ";
        string attrValue;
        if (DataSysUser.IsAbilityTypePercentageShow(pbGemConf.ablility))
        {
            // Percentage types store hundredths: an abilityValue of 250 shows as "2.5%".
            attrValue = (gemLvConf.abilityValue / 100f).ToString() + "%";
        }
        else
        {
            attrValue = (gemLvConf.abilityValue).ToString();
        }

        AttribLabel.text = name + operatSign + attrValue;

        // Stored levels start at 0, so level 0 reads "Lv.1".
        LabelLevel.text = "Lv." + (itemInfo.Gem.level + 1);
    }

    public void ClickButton()
    {
        // The payload is the UIGameItem, unlike GemItem, which sends itself under the same message
        // name.
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(new GUISendUpwardsMsg(this.gameObject, "ChooseGem", gameItem, SendMessageOptions.RequireReceiver));
    }
}
