/*
 * Shows one equipment entry in a selectable list, with level, quality stars, level-scaled
 * attributes, four gem slots, wearer and a highlight for the chosen entry. The static
 * currentEquipId is shared by every EquipItem: a click stores its Equip id there and sends the
 * component upward as "ChooseEquip", and each RefreshItem compares its own Equip id with it to
 * turn the highlight on or off. For a new highlight to show on the other entries, the parent has
 * to refresh them or call SelectEquip. RefreshItem otherwise follows the same order as the
 * choose-list entry: base fields first, then level, stars, attributes, slots and wearer.
 */
using System;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.ClientConf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using com.zenmera.highlordserver.proto.config;

public class EquipItem : GameItem
{
    public UILabel LabelLevel;
    public GameObject StarPrefab;
    public GameObject StarParent;
    public UILabel[] AttributeLabel;
    public GameObject[] SlotIcons;

    public UILabel Label_Equip_Race;
    public UILabel Label_Equip_Distinction;

    /// <summary>
    /// Highlight object; it may be left unassigned, and SetSelected then does nothing.
    /// </summary>
    public GameObject GO_Equip_Choose;

    /// <summary>
    /// Static, so one value is shared by every EquipItem; 0 until the first click.
    /// </summary>
    public static long currentEquipId = 0;

    /// <summary>
    /// Refreshes only when the passed item has the same Gid as the one shown, which needs gameItem
    /// already set.
    /// </summary>
    public void UpdateItem( UIGameItem uigi)
    {
        if (uigi.Gid == gameItem.Gid)
        {
            RefreshItem(uigi);
        }
    }

    public override void RefreshItem(UIGameItem itemInfo)
    {
        base.RefreshItem(itemInfo);

        LabelLevel.text = "Lv." + (itemInfo.Equip.level + 1);

        RefreshStar(itemInfo.Quality);

        RefreshEquipAtt(itemInfo.Gid, itemInfo.Equip.level);

        RefreshSlot(0, itemInfo.Equip.slot0Gid, itemInfo.Equip.slot0Level);
        RefreshSlot(1, itemInfo.Equip.slot1Gid, itemInfo.Equip.slot1Level);
        RefreshSlot(2, itemInfo.Equip.slot2Gid, itemInfo.Equip.slot2Level);
        RefreshSlot(3, itemInfo.Equip.slot3Gid, itemInfo.Equip.slot3Level);

        Label_Equip_Distinction.text = GetWearerString(itemInfo.Equip.heroId);

        // Runs last so the highlight matches the shared selection whenever the row is redrawn.
        SelectEquip(currentEquipId);
    }

    /// <summary>
    /// Takes an untyped object and casts it, so the argument must be a UIGameItem.
    /// </summary>
    private void InitiateByData(object obj)
    {
        UIGameItem itemInfo = (UIGameItem)obj;

        RefreshItem(itemInfo);

        // Turning the object off and on makes Unity run the OnDisable and OnEnable handlers on its
        // components again after the data changes.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }

    private void RefreshEquipAtt(int equipGid, int level)
    {
        //装备信息
        PBEquipConf conf = App.Instance.configMgr.GetEquipConf(equipGid);
        // With no config, the labels keep their earlier text.
        if (null == conf)
            return;

        Label_Equip_Race.text = string.Format(App.Instance.TextMgr.GetMutiText("text_819"), conf.distinctionLevel);

        //最初清空属性信息
        for (int j = 0; j < AttributeLabel.Length; j++)
        {
            AttributeLabel[j].text = string.Empty;
        }

        int i = 0;
        foreach (PBEquipAttributeConf equipAttr in conf.attrList)
        {
            // Stops once every label is used; extra attributes are not shown.
            if (i >= AttributeLabel.Length)
                return;

            UILabel uiLbl = AttributeLabel[i];
            string name = AttributeNameMap.Instance.GetAttrString(equipAttr.attrType);
            string operatSign = " + ";

            string attrValue;
            if (DataSysUser.IsAbilityTypePercentageShow(equipAttr.attrType))
            {
                // Percentage types store hundredths: initValue 1200 with attrGrowth 100 at level 3
                // gives 1500, shown as "15%".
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
        // Existing stars are removed first so a refresh does not add to them.
        Radical.DestroyChildren(StarParent.transform);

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

        // GameItem.scale is 0.8, so the outer five-star positions of ±40 become ±32.
        star.transform.localPosition = new Vector3(pos.x * GameItem.scale, pos.y, pos.z);
    }

    public void RefreshSlot(int index, int gemGid, int gemLevel)
    {
        // -1 hides the slot, 0 shows an empty socket with the icon child hidden, and any other
        // value is a gem gid looked up in the gem config.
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

            // The stored gem level indexes the levels list directly.
            PBGemLevelConf pbCGL = pbCG.levels[gemLevel];

            if (null == pbCGL)
                return;

            SlotIcons[index].transform.GetChild(0).gameObject.SetActive(true);
            SlotIcons[index].transform.GetChild(0).GetComponent<UISprite>().spriteName = pbCGL.icon;
        }
    }

    public void SelectEquip(long id)
    {
        // Does nothing before a RefreshItem has set an item with Equip data.
        if (null == gameItem || null == gameItem.Equip)
        {
            return;
        }
        SetSelected(gameItem.Equip.id == id);
    }
    
    public void SetSelected(bool value)
    {
        if (null != GO_Equip_Choose)
        {
            GO_Equip_Choose.SetActive(value);
        }
    }


    public void OnEquipItemClick()
    {
        // The selection is stored before the message is sent, so the receiver can already read the
        // new currentEquipId.
        currentEquipId = gameItem.Equip.id;
        // Uses Unity's SendMessageUpwards directly with this component as the payload, and needs
        // some ancestor to handle "ChooseEquip".
        SendMessageUpwards("ChooseEquip", this, SendMessageOptions.RequireReceiver);
    }
}
