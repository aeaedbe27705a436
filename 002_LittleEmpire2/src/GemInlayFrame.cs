/*
 * Shows one equipment item for gem inlaying. InitUI takes a PBViewEquip, looks up its equipment
 * config and fills the icon, quality-coloured name, wearer, level, star row and attribute lines,
 * then refreshes its four gem slots. A slot's gid decides its state: -1 hides it, 0 shows an empty
 * slot with its buttons, and any other value shows the gem's icon and bonus for the stored level.
 * InlayIconData is a small holder pairing a view type with a slot number.
 */
using LittleEmpire2.GameLogic;
using LittleEmpire2;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic.UI.Utils;
using UnityEngine;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.ClientConf;
using LittleEmpire2.GameLogic.LogicObjs;
using System;

public class InlayIconData
{
    public int viewType;
    public int slot;
    /// <summary>
    /// The first argument becomes viewType and the second becomes slot.
    /// </summary>
    public InlayIconData(int i, int t)
    {
        viewType = i;
        slot = t;
    }

}

public class GemInlayFrameWrapper : MonoBehaviour
{
    //-------虹图图标------
    public UISprite Icon;
    public UISprite IconBackGound;
    public UISprite IconBackGoundTex;

    public UILabel EquipName;

    public UILabel Level;
    public UILabel User;


    /// <summary>
    /// One label per equipment attribute; RefreshEquipAtt fills them in config order and blanks the
    /// rest.
    /// </summary>
    public UILabel[] Atts;

    public GameObject Star;
    public GameObject StarParent;


    /// <summary>
    /// GemSlots, GemAtts, InlayButtons and UnloadButtons are parallel arrays indexed by slot
    /// number; InitUI uses indexes 0 to 3.
    /// </summary>
    public GameObject[] GemSlots;
    public UILabel[] GemAtts;

    public GameObject[] InlayButtons;
    public GameObject[] UnloadButtons;



    #region
    // Use this for initialization
    void Start()
    {

      
      
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Each widget is optional and skipped when unassigned. Quality picks both sprites through
    /// UIUtils and sets the name colour: qualities 4 and 5 share one colour, and any value outside
    /// 1 to 5 leaves the name white.
    /// </summary>
    private void RefreshIcon(string icon, string name, int quality)
    {

        if (null != Icon)
        { 
            Icon.spriteName = icon;
                
        }

        if (null != IconBackGound)
        {
            IconBackGound.spriteName = UIUtils.GetSpriteNameByQuality(quality);

        }

        if (null != IconBackGoundTex)
        {
            IconBackGoundTex.spriteName = UIUtils.GetBackgroundNameByQuality(quality);

        }


        if (null != EquipName)
        {
            Color textColor = Color.white;
            switch (quality)
            {
                case 1:
                    textColor = new Color(1, 1, 1);
                    break;
                case 2:
                    textColor = new Color(111f / 255f, 225f / 255f, 93f / 255f);


                    break;
                case 3:
                    textColor = new Color(40f / 255f, 169f / 255f, 225f / 255f);
                    break;
                case 4:
                case 5:
                    textColor = new Color(188f / 255, 43f / 255, 255f / 255);
                    break;
                default:
                    break;
            }
            EquipName.text = name;
            EquipName.color = textColor;
        }
    }

    private void InitUI(PBViewEquip equip)
    {
      
     var conf= App.Instance.configMgr.GetEquipConf(equip.gid);
   
        RefreshIcon(conf.icon , conf.name, conf.quality);



        User.text = GetWearerString(equip.heroId);
        // Stored levels start at 0, so level 0 is shown as Lv.1.
        Level.text = "Lv." + (equip.level + 1).ToString();

        //属性刷新
        RefreshStar(conf.quality);


        RefreshEquipAtt(equip.gid, equip.level);

        RefreshSlot(0, equip.slot0Gid, equip.slot0Level);
        RefreshSlot(1, equip.slot1Gid, equip.slot1Level);
        RefreshSlot(2, equip.slot2Gid, equip.slot2Level);
        RefreshSlot(3, equip.slot3Gid, equip.slot3Level);

    }

    /// <summary>
    /// A heroId of 0 gives an empty string. Otherwise the result joins the localised text for key
    /// text_349, a colon and the hero's localised name.
    /// </summary>
    public static string GetWearerString(long heroId)
    {
        string Wearer;
        if (heroId == 0)
        {
            Wearer = string.Empty;
        }
        else
        {
            Wearer = App.Instance.TextMgr.GetMutiText("text_349") + ": " +
                App.Instance.TextMgr.GetMutiText(App.Instance.configMgr.GetHeroConf(heroId).nameId);
        }
        return Wearer;
    }

    //刷新该装备属性
    private void RefreshEquipAtt(int gid,int level)
    {
        var conf = App.Instance.configMgr.GetEquipConf(gid);
        // A missing config returns early and leaves the labels as they were.
        if (conf == null)
        {
            return;
        }


        int i = 0;
        foreach (var item in conf.attrList)
        {
            if (i >= Atts.Length)
            {
                return;
            }
            // The value is initValue + level * attrGrowth, and percentage types show it divided by
            // 100 with a % sign. E.g. initValue 150, growth 20 and level 3 give 210, shown as 2.1%
            // or as 210.
            Atts[i].text = AttributeNameMap.Instance.GetAttrString(item.attrType) +
                           " + " +
                           (DataSysUser.IsAbilityTypePercentageShow(item.attrType) ?
                                     ((item.initValue + (level * item.attrGrowth)) / 100d).ToString() + "%" :
                                     (item.initValue + (level * item.attrGrowth)).ToString()
                            );
            i++;
        }

        // Labels beyond the config's attributes are cleared so values from a previous item do not
        // linger.
        for (int j = i; j < Atts.Length; j++)
        
            Atts[j].text = string.Empty;
        
    }

    private void RefreshStar(int quality)
    {
        // Old stars are removed first so repeated refreshes do not stack them.
        Radical.DestroyChildren(StarParent.transform);

        // Qualities 1 to 3 give 2 to 4 stars, qualities 4 and 5 give five, and other values give
        // none. The x offsets are 20 apart and centred on 0 before AddStar scales them.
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

    private void AddStar(Vector3 v)
    {
        // The clone is switched on explicitly. Its local scale is reset after parenting because
        // setting the parent keeps the world scale.
        GameObject st = Instantiate(Star) as GameObject;
        st.SetActive(true);

        st.transform.parent = StarParent.transform;
        st.transform.localScale = Vector3.one;
        // Only x is scaled by GameItem.scale, so the horizontal spacing follows that factor while y
        // and z stay as given.
        st.transform.localPosition = new Vector3(v.x * GameItem.scale, v.y, v.z);
    }


    /// <summary>
    /// index must be valid in all four parallel arrays, and the slot's first child must carry the
    /// UISprite used for the gem icon.
    /// </summary>
    public void RefreshSlot(int index,int gemGid, int level)
    {
        Logger.Log("Index: "+index+"  gmeid:"+gemGid+"   level:"+level);

        if (gemGid == -1)
        {
            GemAtts[index].text = string.Empty;
            GemSlots[index].SetActive(false);
            UnloadButtons[index].SetActive(false);
            InlayButtons[index].SetActive(false);
        }
        else if (gemGid == 0)   //开着没有镶嵌
        {
            
            GemSlots[index].SetActive(true);
            GemSlots[index].transform.GetChild(0).gameObject.SetActive(false);

            GemAtts[index].text = App.Instance.TextMgr.GetMutiText("equip_gem_inlay_nogem");
            UnloadButtons[index].SetActive(true);
            InlayButtons[index].SetActive(true); 
        }
        else
        {

            GemSlots[index].SetActive(true);
            var gemconf = App.Instance.configMgr.GetGemConf(gemGid);

            // If the gem or its level config is missing, the method stops after activating the
            // slot, leaving the previous text, icon and button states in place.
            if (gemconf == null) return;
            var gemLevelConf = gemconf.levels[level];
            if (gemLevelConf == null) return;

            GemSlots[index].transform.GetChild(0).gameObject.SetActive(true);

            GemSlots[index].transform.GetChild(0).GetComponent<UISprite>().spriteName = gemLevelConf.icon;
            // The bonus comes from the level's abilityValue; percentage types divide it by 100 and
            // add a % sign, so 350 shows as 3.5%.
            GemAtts[index].text =
                AttributeNameMap.Instance.GetAttrString(gemconf.ablility) +
                " + " +
                (DataSysUser.IsAbilityTypePercentageShow(gemconf.ablility) ? (gemLevelConf.abilityValue / 100f).ToString() + "%" : gemLevelConf.abilityValue.ToString());
            UnloadButtons[index].SetActive(true);
            UnloadButtons[index].GetComponent<UIButton>().isEnabled = true;

            InlayButtons[index].SetActive(true);
       
        }


        
    }
    #endregion

    //------
    public void CloseUI()
    {
        // Closes this panel through the frame manager under GUIFrameID.GemInlay.
        App.Instance.GUIFrameMgr.DeActive(GUIFrameID.GemInlay);
    }
}
