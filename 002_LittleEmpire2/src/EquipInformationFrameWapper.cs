/*
 * Fills an equipment detail panel from a PBViewEquip record and its configuration. InitUI is the
 * entry point: it sets button visibility from the static EquipInformationFrame.FromWhere, then
 * fills the icon, stars, attribute rows and four gem slots through the Refresh methods. Every
 * lookup goes through App.Instance's config and text managers. GemInlay takes the equipment from
 * the static EquipInformationFrame.viewEquip, not from the data given to InitUI. It checks the bag
 * for a usable gem, then passes the equipment and slot to GemChooseFrame through its static fields
 * before opening that frame.
 */
using System.Collections.Generic;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.ClientConf;
using LittleEmpire2.GameLogic.DataSystem;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;

public class EquipInformationFrameWapper : MonoBehaviour
{
    public UISprite Icon;
    public UISprite IconBackGound;
    public UISprite IconBackGoundTex;
    public UILabel Desc;
    public UILabel EquipName;
    public UILabel Level;

    public UILabel User;

    /// <summary>
    /// Paired by index with AttObject: row i shows the i-th attribute of the equipment config, so
    /// AttObject needs at least as many entries as Atts.
    /// </summary>
    public UILabel[] Atts;
    public GameObject[] AttObject;
    public GameObject Star;
    public GameObject StarParent;

    /// <summary>
    /// These four gem arrays are indexed by slot number 0 to 3, as passed to RefreshSlot.
    /// </summary>
    public GameObject[] GemSlots;
    public GameObject[] GemIcons;
    public UILabel[] GemAtts;
    public UILabel[] GemUnloadLabel;
    public GameObject ChangeButton;
    public GameObject UnloadButton;
    public GameObject StrengthButton;
    public GameObject InlayButton;

    public GameObject StrengthButton2;
    public GameObject InlayButton2;
    public UILabel superValue;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// The name is a text key resolved through the text manager. Its colour comes from the quality:
    /// 4 and 5 share one colour, and any other quality keeps white.
    /// </summary>
    void RefreshIcon(string iconName, string name, int quality) 
    {
        if (null != Icon) 
            Icon.spriteName = iconName;
        if (null != IconBackGound)
            IconBackGound.spriteName = UIUtils.GetSpriteNameByQuality(quality);
        if (null != IconBackGoundTex)
            IconBackGoundTex.spriteName = UIUtils.GetBackgroundNameByQuality(quality);
        if (null != EquipName)
        {
            Color c = Color.white;
            switch (quality)
            {
                case 1:
                    // Components are written as 0 to 255 values divided by 255, because Color
                    // takes 0 to 1.
                    c = new Color(255f / 255, 255f / 255, 255f / 255);
                    break;
                case 2:
                    c = new Color(111f / 255, 225f / 255, 93f / 255);
                    break;
                case 3:
                    c = new Color(40f / 255, 169f / 255, 225f / 255);
                    break;
                case 4:
                case 5:
                    c = new Color(188f / 255, 43f / 255, 255f / 255);
                    break;

            }

            EquipName.text = App.Instance.TextMgr.GetMutiText(name);
            EquipName.color = c;
        }
    }
    

    /// <summary>
    /// Button states are set only for the EquipTakeoff and EquipWear sources; any other FromWhere
    /// leaves them as they were. The inlay buttons are not touched here.
    /// </summary>
    public void InitUI(PBViewEquip data)
    {
       
        if (EquipInformationFrame.FromWhere == EquipInformationFrame.EquipTakeoff)
        {
            ChangeButton.SetActive(true);
            UnloadButton.SetActive(true);
            StrengthButton.SetActive(true);
            StrengthButton2.SetActive(false);
        }
        else if (EquipInformationFrame.FromWhere == EquipInformationFrame.EquipWear)
        {
            ChangeButton.SetActive(false);
            UnloadButton.SetActive(false);
            StrengthButton.SetActive(false);
            StrengthButton2.SetActive(false);
        }

		PBEquipConf equipConf = App.Instance.configMgr.GetEquipConf (data.gid);

        RefreshIcon(equipConf.icon, equipConf.nameId, equipConf.quality);
        Desc.text = App.Instance.TextMgr.GetMutiText(equipConf.information);
        // Stored levels start at 0, so level 0 shows as "Lv.1".
        Level.text = "Lv." + (data.level + 1);
        RefreshStar(equipConf.quality);
        
        // Receives the raw zero-based level, not the displayed one.
        RefreshEquipAtt(data.gid, data.level);
        
        // Each slot gid follows RefreshSlot's encoding: -1 hides the slot, 0 shows it empty, and
        // anything else is a gem id.
        RefreshSlot(0,data.slot0Gid,data.slot0Level);
        RefreshSlot(1, data.slot1Gid, data.slot1Level);
        RefreshSlot(2, data.slot2Gid, data.slot2Level);
        RefreshSlot(3, data.slot3Gid, data.slot3Level);

        if (EquipInformationFrame.FromWhere == EquipInformationFrame.EquipWear)
        {
            User.text = string.Empty;
        }
        else if (EquipInformationFrame.FromWhere == EquipInformationFrame.EquipTakeoff)
        {
			User.text = GetWearerString(data.heroId);
        }

		// distinctionLevel is passed as the only argument to the localized format string.
		superValue.text = string.Format (App.Instance.TextMgr.GetMutiText("text_819"),equipConf.distinctionLevel.ToString());
	}

	/// <summary>
	/// A hero id of 0 means nobody wears the item and gives an empty string. Otherwise the result
	/// is the localized label, ": " and the hero's localized name.
	/// </summary>
	public static string GetWearerString(long heroID)
	{
		if (0 == heroID)
			return string.Empty;
		
		PBWarriorConf heroConf = App.Instance.configMgr.GetHeroConf (heroID);
		
		return App.Instance.TextMgr.GetMutiText("text_349") + ": " + App.Instance.TextMgr.GetMutiText(heroConf.nameId);
	}

    /// <summary>
    /// Each value is initValue + level * attrGrowth. For example, init 500, growth 50 and level 2
    /// give 600, which a percentage-type attribute shows as "6%". Rows beyond the config's
    /// attribute count are cleared and hidden.
    /// </summary>
    void RefreshEquipAtt(int equipID, int level)
    {
		PBEquipConf conf = App.Instance.configMgr.GetEquipConf (equipID);
        if (null == conf)
            return;

        int i = 0;
        foreach (PBEquipAttributeConf attConf in conf.attrList)
        {
            // Extra config attributes are dropped once all label rows are used. In that case the
            // clearing loop below never runs.
            if (i >= Atts.Length)
                return;
            AttObject[i].SetActive(true);
            PBAttributeConf att = App.Instance.configMgr.GetAttributeConf(attConf.attrType);
            AttObject[i].GetComponent<UISprite>().spriteName = att.icon;
            string valueText;
            if (DataSysUser.IsAbilityTypePercentageShow(attConf.attrType))
                valueText = ((attConf.initValue + level * attConf.attrGrowth) / 100d).ToString() + "%";
            else
                valueText = (attConf.initValue + level * attConf.attrGrowth).ToString();
            Atts[i].text = AttributeNameMap.Instance.GetAttrString(attConf.attrType) + " + " + valueText;
            i++;
        }
        for (int j = i; j < Atts.Length; j++)
        {
            Atts[j].text = string.Empty;
            AttObject[j].SetActive(false);
        }
    }

    /// <summary>
    /// Existing stars are destroyed first, so repeated calls don't pile them up. Qualities 1 to 3
    /// get quality + 1 stars, 4 and 5 get five, and other values get none. They are spaced 20 apart
    /// and centred on 0.
    /// </summary>
    void RefreshStar(int quality)
    {
        Radical.DestroyChildren(StarParent.transform);

        switch (quality)
        {
            case 1:
                AddStar(new Vector3(-10, 0, 0));
                AddStar(new Vector3(10, 0, 0));
                break;
            case 2:
                AddStar(new Vector3(-20, 0, 0));
                AddStar(new Vector3(0, 0, 0));
                AddStar(new Vector3(20, 0, 0));
                break;
            case 3:
                AddStar(new Vector3(-30, 0, 0));
                AddStar(new Vector3(-10, 0, 0));
                AddStar(new Vector3(10, 0, 0));
                AddStar(new Vector3(30, 0, 0));
                break;
            case 4:
            case 5:
                AddStar(new Vector3(-40, 0, 0));
                AddStar(new Vector3(-20, 0, 0));
                AddStar(new Vector3(0, 0, 0));
                AddStar(new Vector3(20, 0, 0));
                AddStar(new Vector3(40, 0, 0));
                break;
            default:
                break;
        }
    }

    void AddStar(Vector3 localPosition)
    {
        // Star is a template: each call clones it and parents the clone under StarParent.
        GameObject star = Instantiate(Star) as GameObject;
        star.SetActive(true);
        star.transform.parent = StarParent.transform;
        // Scale is reset after reparenting so the clone is not left at a size inherited from its
        // previous place.
        star.transform.localScale = Vector3.one;
        // Only x is scaled, by GameItem.scale * 2. With coe 1, the five-star offsets -40..40 become
        // -80..80.
        star.transform.localPosition = new Vector3(localPosition.x * GameItem.scale * 2, localPosition.y, localPosition.z);
    }

    /// <summary>
    /// When a gem id has no config, or its level has no entry, the method returns after activating
    /// the slot. The icon, unload label and text keep their earlier state.
    /// </summary>
    public void RefreshSlot(int slotID, int gemID, int gemLevel)
    {
        if (gemID == -1)
        {
            GemAtts[slotID].text = string.Empty;
            GemUnloadLabel[slotID].gameObject.SetActive(false);
            GemSlots[slotID].SetActive(false);
            return;
        }

        if (gemID == 0)
        {
            GemSlots[slotID].SetActive(true);
            GemIcons[slotID].SetActive(false);
            GemUnloadLabel[slotID].gameObject.SetActive(true);
            GemAtts[slotID].text = string.Empty;
        }
        else
        {
            GemSlots[slotID].SetActive(true);

			PBGemConf gemConf = App.Instance.configMgr.GetGemConf (gemID);
            if (null == gemConf)
                return;

            // gemLevel is used directly as an index into the gem's level list.
            PBGemLevelConf levelConf = gemConf.levels[gemLevel];
            if (null == levelConf)
                return;

            GemIcons[slotID].SetActive(true);
            GemIcons[slotID].GetComponent<UISprite>().spriteName = levelConf.icon;
            GemUnloadLabel[slotID].gameObject.SetActive(false);

            string valueText;
            if (DataSysUser.IsAbilityTypePercentageShow(gemConf.ablility))
                valueText = (levelConf.abilityValue / 100f).ToString() + "%";
            else
                valueText = levelConf.abilityValue.ToString();
            GemAtts[slotID].text = AttributeNameMap.Instance.GetAttrString(gemConf.ablility) + " + " + valueText;
        }
    }

    /// <summary>
    /// Worn equipment (EquipWear) can't be inlaid. The bag is rebuilt first so the gem list
    /// reflects current items.
    /// </summary>
    public void GemInlay(int slotID)
    {
        if (EquipInformationFrame.FromWhere == EquipInformationFrame.EquipWear)
            return;

        DataSysItem dataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;

        dataSys.ReBuildBagList();
        List<UIGameItem> gemList = dataSys.GetGemList ();

        int existGemID = 0;
        List<int> otherGemList = new List<int>();

        // A slotID outside 0 to 3 leaves existGemID at 0 and otherGemList empty.
        if (slotID == 0)
        {
            existGemID = EquipInformationFrame.viewEquip.slot0Gid;
            otherGemList.Add(EquipInformationFrame.viewEquip.slot1Gid);
            otherGemList.Add(EquipInformationFrame.viewEquip.slot2Gid);
            otherGemList.Add(EquipInformationFrame.viewEquip.slot3Gid);
        }
        else if (slotID == 1)
        {
            existGemID = EquipInformationFrame.viewEquip.slot1Gid;
            otherGemList.Add(EquipInformationFrame.viewEquip.slot0Gid);
            otherGemList.Add(EquipInformationFrame.viewEquip.slot2Gid);
            otherGemList.Add(EquipInformationFrame.viewEquip.slot3Gid);
        }
        else if (slotID == 2)
        {
            existGemID = EquipInformationFrame.viewEquip.slot2Gid;
            otherGemList.Add(EquipInformationFrame.viewEquip.slot0Gid);
            otherGemList.Add(EquipInformationFrame.viewEquip.slot1Gid);
            otherGemList.Add(EquipInformationFrame.viewEquip.slot3Gid);
        }
        else if (slotID == 3)
        {
            existGemID = EquipInformationFrame.viewEquip.slot3Gid;
            otherGemList.Add(EquipInformationFrame.viewEquip.slot0Gid);
            otherGemList.Add(EquipInformationFrame.viewEquip.slot1Gid);
            otherGemList.Add(EquipInformationFrame.viewEquip.slot2Gid);
        }
        if (gemList.Count!=0)
        {
            // Becomes true if any bag gem's gid is not held in one of the other three slots. For
            // example, if the bag's only gem has gid 7 and slot 1 holds gid 7, opening empty slot
            // 0 shows the toast.
            bool gemNoInOtherSlot = false;
            foreach(UIGameItem item in gemList)
            {
                if (otherGemList.Contains(item.Gem.gid))
                    continue;
                gemNoInOtherSlot = true;
            }
            // existGemID <= 0 covers both an empty (0) and a locked (-1) slot. A slot that already
            // holds a gem opens the chooser even with no candidates.
            if (!gemNoInOtherSlot && existGemID<=0)
            {
                UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("gem_inlay_no_gem"));
                return;
            }
        }
        // Covers an empty bag, which the block above skips.
        if (gemList.Count == 0 && existGemID <= 0)
        {
            UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("gem_inlay_no_gem"));
            return;
        }
        // The chooser's static inputs are set before the frame is activated.
        GemChooseFrame.curEquip = EquipInformationFrame.viewEquip;
        GemChooseFrame.filterType = 206;
		GemChooseFrame.selectIndex = slotID;
		App.Instance.GUIFrameMgr.Active (GUIFrameID.GemChoose);
    }

    public void CloseUI()
    {
		// Closes this panel's frame through the frame manager, passing false as the second
		// argument.
		App.Instance.GUIFrameMgr.DeActive(GUIFrameID.EquipInformation, false);
    }

}
