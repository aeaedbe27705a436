/*
 * Shows one equipment entry in a choose-equipment list: its level, quality stars, level-scaled
 * attributes, four gem slots and wearer, and a button that reports the choice upward. RefreshItem
 * is the entry point: the GameItem base stores the UIGameItem and sets icon, frame, count and
 * name, then each helper fills one part of the row from that item's Equip data and the equip and
 * gem configs. UpdateItem re-runs the same refresh only for the item already shown. ClickButton
 * sends the stored gameItem upward under the message name "ChooseEquip".
 */
using System;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.ClientConf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using com.zenmera.highlordserver.proto.config;

public class EquipChooseItem : GameItem
{
    public UILabel LabelLevel;
    public GameObject StarPrefab;
    public GameObject StarParent;
    /// <summary>
    /// Filled in the order of the equip config's attrList; attributes past the length of this array
    /// are not shown.
    /// </summary>
    public UILabel[] AttributeLabel;
    /// <summary>
    /// Indexed 0 to 3 by RefreshSlot; each entry's child 0 must carry the UISprite that shows the
    /// gem icon.
    /// </summary>
    public GameObject[] SlotIcons;

    public UILabel Label_Equip_Race;
    public UILabel Label_Equip_Distinction;

    /// <summary>
    /// Only hidden here, through HideConfirmButton.
    /// </summary>
    public GameObject Group_Btn_UseEquip;

    /// <summary>
    /// Ignores any item whose Gid differs from the one shown, so gameItem must already be set by an
    /// earlier RefreshItem.
    /// </summary>
    public void UpdateItem(UIGameItem uigi)
    {
        if (uigi.Gid == gameItem.Gid)
        {
            RefreshItem(uigi);
        }
    }

    public void HideConfirmButton()
    {
        Group_Btn_UseEquip.SetActive(false);
    }

    public override void RefreshItem(UIGameItem itemInfo)
    {
        // Runs first so gameItem holds itemInfo and the shared icon, frame, count and name widgets
        // are set before the equip-specific parts.
        base.RefreshItem(itemInfo);

        // Equip.level is shown plus one, so a stored level of 0 reads "Lv.1".
        LabelLevel.text = "Lv." + (itemInfo.Equip.level + 1);

        RefreshStar(itemInfo.Quality);

        // The item's Gid is used as the equip config id, and the level scales every attribute
        // value.
        RefreshEquipAtt(itemInfo.Gid, itemInfo.Equip.level);

        // The four slots always map to slot0 through slot3 of the Equip data, in the same order as
        // SlotIcons.
        RefreshSlot(0, itemInfo.Equip.slot0Gid, itemInfo.Equip.slot0Level);
        RefreshSlot(1, itemInfo.Equip.slot1Gid, itemInfo.Equip.slot1Level);
        RefreshSlot(2, itemInfo.Equip.slot2Gid, itemInfo.Equip.slot2Level);
        RefreshSlot(3, itemInfo.Equip.slot3Gid, itemInfo.Equip.slot3Level);

        // Empty when the equip has no wearer (heroId 0); see GameItem.GetWearerString.
        Label_Equip_Distinction.text = GetWearerString(itemInfo.Equip.heroId); ;
    }

    private void RefreshEquipAtt(int equipGid, int level)
    {
        //装备信息
        PBEquipConf conf = App.Instance.configMgr.GetEquipConf(equipGid);
        // With no config for this gid, the distinction and attribute labels keep whatever text
        // they had before.
        if (null == conf)
            return;

        // The localized text is a format string that receives the config's distinctionLevel as its
        // single argument.
        Label_Equip_Race.text = string.Format(App.Instance.TextMgr.GetMutiText("text_819"), conf.distinctionLevel);

        int i = 0;
        foreach (PBEquipAttributeConf equipAttr in conf.attrList)
        {
            if (i >= AttributeLabel.Length)
                break;

            UILabel uiLbl = AttributeLabel[i];
            string name = AttributeNameMap.Instance.GetAttrString(equipAttr.attrType);
            string operatSign = " + ";

            string attrValue;
            // Percentage types store hundredths: initValue 500, attrGrowth 50 at level 2 gives 500
            // + 2*50 = 600, shown as "6%".
            if (DataSysUser.IsAbilityTypePercentageShow(equipAttr.attrType))
            {
                attrValue = ((equipAttr.initValue + level * equipAttr.attrGrowth) / 100.0).ToString() + "%";
            }
            else
            {
                attrValue = (equipAttr.initValue + level * equipAttr.attrGrowth).ToString();
            }

            uiLbl.text = name + operatSign + attrValue;

            i++;
        }
    }


    private void RefreshStar(int quality)
    {
        // Old stars are destroyed first so repeated refreshes do not stack stars.
        Radical.DestroyChildren(StarParent.transform);

        // Quality n gives n+1 stars spaced 20 apart around 0 (quality 1: -10 and 10); qualities 4
        // and 5 both give five stars, and any other value leaves no stars.
        switch (quality)
        {
            case 1:
                AddStar(new Vector3(-10f, 0, 0));
                AddStar(new Vector3(10f, 0, 0));
                break;
            case 2:
                AddStar(new Vector3(-20f, 0, 0));
                AddStar(new Vector3(0f, 0, 0));
                AddStar(new Vector3(20f, 0, 0));
                break;
            case 3:
                AddStar(new Vector3(-30f, 0, 0));
                AddStar(new Vector3(-10f, 0, 0));
                AddStar(new Vector3(10f, 0, 0));
                AddStar(new Vector3(30f, 0, 0));
                break;
            case 4:
            case 5:
                AddStar(new Vector3(-40f, 0, 0));
                AddStar(new Vector3(-20f, 0, 0));
                AddStar(new Vector3(0f, 0, 0));
                AddStar(new Vector3(20f, 0, 0));
                AddStar(new Vector3(40f, 0, 0));
                break;
        }
    }

    private void AddStar(Vector3 pos)
    {
        GameObject star = UnityEngine.Object.Instantiate(StarPrefab) as GameObject;

        star.SetActive(true);
        star.transform.parent = StarParent.transform;
        star.transform.localScale = Vector3.one;

        // Only x is scaled by GameItem.scale (0.8), so a star at -40 sits at -32.
        star.transform.localPosition = new Vector3(pos.x * GameItem.scale, pos.y, pos.z);
    }

    public void RefreshSlot(int index, int gemGid, int gemLevel)
    {
        // -1 hides the slot, 0 shows an empty slot with its icon child hidden, and any other value
        // is a gem gid whose icon comes from its level config.
        if (gemGid == -1)
        {
            SlotIcons[index].SetActive(false);
        }
        else if (gemGid == 0)
        {
            SlotIcons[index].SetActive(true);
            SlotIcons[index].transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            SlotIcons[index].SetActive(true);
            PBGemConf pbCG = App.Instance.configMgr.GetGemConf(gemGid);

            if (null == pbCG)
                return;

            // gemLevel is used directly as an index into the gem's levels list.
            PBGemLevelConf pbCGL = pbCG.levels[gemLevel];

            if (null == pbCGL)
                return;

            SlotIcons[index].transform.GetChild(0).gameObject.SetActive(true);
            SlotIcons[index].transform.GetChild(0).GetComponent<UISprite>().spriteName = pbCGL.icon;
        }
    }

    public void ClickButton()
    {
        // Passes the UIGameItem itself, not this component, as the message payload.
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(new GUISendUpwardsMsg(this.gameObject, "ChooseEquip", gameItem, SendMessageOptions.RequireReceiver));
    }
}
