/*
 * Shows one gem in a selectable list, with its level's attribute bonus, level label and a
 * highlight for the chosen gem. The static currentGemId is shared by every GemItem: ClickButton
 * stores its Gem id and sends the component upward as "ChooseGem", and each RefreshItem ends with
 * SelectGem so the highlight follows that shared id. A return after a missing config or level
 * skips SelectGem, so the highlight keeps its old state.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.ClientConf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using com.zenmera.highlordserver.proto.config;

public class GemItem : GameItem
{
    public UILabel AttribLabel;
    public UILabel LabelLevel;
    public GameObject GO_Gem_Choose;

    /// <summary>
    /// Shared by all GemItem instances; 0 until a gem is clicked.
    /// </summary>
    public static long currentGemId = 0;

    public override void RefreshItem(UIGameItem itemInfo)
    {
        base.RefreshItem(itemInfo);

        PBGemConf pbGemConf = App.Instance.configMgr.GetGemConf(itemInfo.Gid);

        if (null == pbGemConf)
            return;

        // The stored gem level is used directly as the index into the config's levels list.
        PBGemLevelConf gemLvConf = pbGemConf.levels[itemInfo.Gem.level];
        if (null == gemLvConf)
            return;

        string name = AttributeNameMap.Instance.GetAttrString(pbGemConf.ablility);
        string operatSign = " + ";
        string attrValue;
        if (DataSysUser.IsAbilityTypePercentageShow(pbGemConf.ablility))
        {
            // abilityValue is in hundredths for percentage types: 75 shows as "0.75%".
            attrValue = (gemLvConf.abilityValue / 100f).ToString() + "%";
        }
        else
        {
            attrValue = (gemLvConf.abilityValue).ToString();
        }
             

        AttribLabel.text = name + operatSign + attrValue;

        LabelLevel.text = "Lv." + (itemInfo.Gem.level + 1);

        // Runs last so a redrawn row matches the current shared selection.
        SelectGem(currentGemId);
    }

    public void SetSelected(bool value)
    {
        if (null != GO_Gem_Choose)
        {
            GO_Gem_Choose.SetActive(value);
        }
    }

    public void SelectGem(long id)
    {
        // Before any RefreshItem, or for an item with no Gem data, the highlight is left as it is.
        if (null == gameItem || null == gameItem.Gem)
        {
            return;
        }

        SetSelected(gameItem.Gem.id == id);
    }

    public void ClickButton()
    {
        // Set before sending, so the receiver sees the new selection in currentGemId.
        currentGemId = gameItem.Gem.id;
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(new GUISendUpwardsMsg(this.gameObject, "ChooseGem", this, SendMessageOptions.RequireReceiver));//发送点击宝石消息
    }
}
