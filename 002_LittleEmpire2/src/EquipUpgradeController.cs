/*
 * Drives an equipment enhancement panel. SetEquip stores a PBViewEquip, and RefreshTotal looks up
 * its equip config to fill in the icon, the name color, the quality stars, the attribute values
 * before and after the next level, and the gold cost. UpgradeEquip applies one level locally: it
 * checks gold and the user-level cap, raises the equip level and deducts gold from the cached user
 * data. It then marks a pending request on the EquipUpgradeFrame singleton, recording the starting
 * level only once, and asks that frame to run OnUpgradeSuccess. A bClosed flag, cleared 0.2
 * seconds later through Invoke, drops repeated taps.
 */
using UnityEngine;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic.ClientConf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.Base.Sound;
using LittleEmpire2;

public class EquipUpgradeController : MonoBehaviour
{
    public UISprite Icon;
    public UISprite IconBackGound;
    public UISprite IconBackGoundTex;
    public UILabel EquipName;
    
    public UILabel MaxLevel;
    
    public GameObject Star;
    public GameObject StarParent;
    
    public GameObject[] Atts;
    public UILabel BeforeLevel;
    public UILabel AfterLevel;
    
    public UILabel Gold;
    
    public UILabel[] AttNames;
    public UILabel[] AttBefore;
    public UILabel[] AttAfter;
    
    /// <summary>
    /// Set only through SetEquip. RefreshTotal's helpers and UpgradeEquip read this field rather
    /// than a parameter.
    /// </summary>
    private PBViewEquip equip;
    public PBViewEquip Equip
    {
        get
        {
            return equip;
        }
    }
    
    // Use this for initialization
    void Start ()
    {
    }
    
    // Update is called once per frame
    void Update ()
    {
    }
    
    /// <summary>
    /// Quality chooses both background sprites through UIUtils and also the name color. Qualities
    /// outside 1 to 5 keep the name white.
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
            Color color = Color.white;
            switch (quality)
            {
                case 1:
                    color = new Color(1.0f, 1.0f, 1.0f);
                    break;
                case 2:
                    color = new Color(111.0f / 255.0f, 225.0f / 255.0f, 93.0f / 255.0f);
                    break;
                case 3:
                    color = new Color(40.0f / 255.0f, 169.0f / 255.0f, 225.0f / 255.0f);
                    break;
                // Qualities 4 and 5 share the same purple tint.
                case 4:
                case 5:
                    color = new Color(188.0f / 255.0f, 43.0f / 255.0f, 255.0f / 255.0f);
                    break;
                default:
                    break;
            }
            EquipName.text = name;
            EquipName.color = color;
        }
    }
    
    public void SetEquip(PBViewEquip equip)
    {
        this.equip = equip;
        if (null != equip)
        {
            RefreshTotal(this.equip);
        }
    }
    /// <summary>
    /// Icon, name and stars come from the passed item, but the attribute rows and the gold cost
    /// read the stored equip field. Both must therefore be the same object, as when SetEquip passes
    /// its own field.
    /// </summary>
    public void RefreshTotal(PBViewEquip item)
    {
        PBEquipConf oconf = App.Instance.configMgr.GetEquipConf(item.gid);
        DataSysUser userinfo = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        
        RefreshIcon(oconf.icon, oconf.name, oconf.quality);
        RefreshStar(oconf.quality);
        RefreshEquipAtt(this.equip.gid, this.equip.level);
        
        RefreshGold(userinfo.user.gold, oconf.type, oconf.quality, this.equip.level);
    }
    
    /// <summary>
    /// Looks up the enhance cost for the equip's type, quality and current level. The label turns
    /// orange-red when the user's gold is below that cost, and it is emptied when the config has no
    /// row for that combination.
    /// </summary>
    private void RefreshGold(int currentGold,int type,int quality,int level)
    {
        PBEquipEnhanceConf conf = App.Instance.configMgr.GetEquipEnhanceConf(type,quality,level);
        if(conf != null)
        {
            if (currentGold < conf.enhanceGold)
            {
                Gold.color = new Color(255.0f / 255.0f, 64.0f / 255.0f, 0.0f / 255.0f);
            }
            else
            {
                Gold.color = Color.white;
            }
            Gold.text = conf.enhanceGold.ToString();
        }
        else
        {
            Gold.text = string.Empty;
        }
    }

    private void RefreshEquipAtt(int gid, int level)
    {
        PBEquipConf oconf = App.Instance.configMgr.GetEquipConf(gid);
        if (null == oconf)
        {
            return;
        }
        DataSysUser userinfo = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        
        // Enhancement is capped at the user's level: an equip at level 5 with user level 5 counts
        // as maxed, and no "after" values are shown.
        bool isMax = equip.level >= userinfo.user.level;
        
        // Levels are stored from zero and shown from one, so level 3 shows Lv.4 now and Lv.5 after
        // the upgrade.
        BeforeLevel.text = "Lv." + (level + 1);
        if (isMax)
        {
            MaxLevel.text = App.Instance.TextMgr.GetMutiText("text_209");
            
            AfterLevel.gameObject.SetActive(false);
        }
        else
        {
            MaxLevel.text = string.Empty;
            
            AfterLevel.text = "Lv." + (level + 2);
            AfterLevel.gameObject.SetActive(true);
        }
        int idx = 0;
        // Each configured attribute fills one row, and attributes beyond the length of AttNames
        // are skipped. Atts, AttBefore and AttAfter use the same index, so each must be at least
        // as long as AttNames.
        foreach (PBEquipAttributeConf attr in oconf.attrList)
        {
            if (idx >= AttNames.Length)
            {
                break;
            }
            Atts[idx].SetActive(true);
            PBAttributeConf conf = App.Instance.configMgr.GetAttributeConf(attr.attrType);
            Atts[idx].GetComponent<UISprite>().spriteName = conf.icon;
            AttNames[idx].text = AttributeNameMap.Instance.GetAttrString(attr.attrType);
            // Values grow linearly as initValue + level * attrGrowth. Percentage-type attributes
            // are stored in hundredths, so initValue 500, growth 50 and level 2 give 600 / 100 and
            // show +6%.
            AttBefore[idx].text = "+" + (DataSysUser.IsAbilityTypePercentageShow(attr.attrType) ? ((attr.initValue + (level) * attr.attrGrowth) / 100.0) + "%" : (attr.initValue + (level) * attr.attrGrowth).ToString());
            if (isMax)
            {
                AttAfter[idx].text = string.Empty;
            }
            else
            {
                AttAfter[idx].text = "+" + (DataSysUser.IsAbilityTypePercentageShow(attr.attrType) ? ((attr.initValue + (level + 1) * attr.attrGrowth) / 100.0) + "%" : (attr.initValue + (level + 1) * attr.attrGrowth).ToString());
            }
            ++idx;
        }
        
        // Rows left over from a previous equip with more attributes are blanked and hidden.
        for (int i = idx; i < AttNames.Length; ++i)
        {
            AttNames[i].text = string.Empty;
            AttBefore[i].text = string.Empty;
            AttAfter[i].text = string.Empty;
            Atts[i].SetActive(false);
        }
    }
    
    /// <summary>
    /// Star count is quality + 1, and qualities 4 and 5 both get five stars. Stars are spaced 20
    /// units apart and centered on zero. Old stars are destroyed first so that repeated refreshes
    /// do not pile them up.
    /// </summary>
    private void RefreshStar(int quality)
    {
        Radical.DestroyChildren(StarParent.transform);
        switch (quality)
        {
            case 1:
                AddStar(new Vector3(-10.0f, 0.0f,0.0f));
                AddStar(new Vector3(10.0f, 0.0f, 0.0f));
                break;
            case 2:
                AddStar(new Vector3(-20.0f, 0.0f, 0.0f));
                AddStar(new Vector3(0.0f, 0.0f, 0.0f));
                AddStar(new Vector3(20.0f, 0.0f, 0.0f));
                break;
            case 3:
                AddStar(new Vector3(-30.0f, 0.0f, 0.0f));
                AddStar(new Vector3(-10.0f, 0.0f, 0.0f));
                AddStar(new Vector3(10.0f, 0.0f, 0.0f));
                AddStar(new Vector3(30.0f, 0.0f, 0.0f));
                break;
            case 4:
            case 5:
                AddStar(new Vector3(-40.0f, 0.0f, 0.0f));
                AddStar(new Vector3(-20.0f, 0.0f, 0.0f));
                AddStar(new Vector3(0.0f, 0.0f, 0.0f));
                AddStar(new Vector3(20.0f, 0.0f, 0.0f));
                AddStar(new Vector3(40.0f, 0.0f, 0.0f));
                break;
            default:
                break;
        }
    }
    
    private void AddStar(Vector3 pos)
    {
        // Star is a template object. Each clone is activated and reparented, and its scale is
        // reset to one, because assigning transform.parent keeps the world scale.
        GameObject card = Instantiate(Star) as GameObject;
        card.SetActive(true);
        card.transform.parent = StarParent.transform;
        card.transform.localScale = Vector3.one;
        card.transform.localPosition = pos;
    }
    
    /// <summary>
    /// Debounce flag, set by UpgradeEquip and cleared by CloseIgnore after 0.2 seconds. Invoke
    /// finds CloseIgnore by its name string, so renaming that method stops the reset.
    /// </summary>
    bool bClosed;
    void CloseIgnore()
    {
        bClosed = false;
    }
    
    public void UpgradeEquip()
    {
        if (bClosed)
        {
            return;
        }
        bClosed = true;
        Invoke("CloseIgnore", 0.2f);
        
        DataSysUser userinfo = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        
        PBEquipConf oconf = App.Instance.configMgr.GetEquipConf(equip.gid);
        // Cost is read for the level before the increment, which matches the figure RefreshGold
        // displayed.
        PBEquipEnhanceConf conf = App.Instance.configMgr.GetEquipEnhanceConf(oconf.type, oconf.quality, equip.level);
        // Gold is checked before the level cap, so a user short on gold sees the shop prompt even
        // when the equip is also maxed.
        if (conf.enhanceGold > userinfo.user.gold)
        {
            ShopFrame.Instance.DealInsufficientGold(App.Instance.TextMgr.GetMutiText("text_210"));
            return;
        }
        // Uses the same key, text_209, that RefreshEquipAtt shows when the equip is maxed.
        if (Equip.level >= userinfo.user.level)
        {
            UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_209"));
            return;
        }
        
        // The level and gold changes happen only in client data here. No request is sent in this
        // method.
        equip.level = equip.level + 1;
        
        EquipUpgradeFrame.instance.curEquip = equip;
        userinfo.user.gold -= conf.enhanceGold;
        // The main UI's gold display is refreshed only when that frame is active.
        if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.MainUI))
        {
            MainUIFrame.mThis.UpdateGold();
        }
        // originalLevel is recorded only while no request is pending, so several upgrades in a row
        // keep the level from before the first one.
        if (!EquipUpgradeFrame.instance.isNeedSendRequest)
        {
            EquipUpgradeFrame.instance.isNeedSendRequest = true;
            EquipUpgradeFrame.instance.originalLevel = equip.level - 1;
            EquipUpgradeFrame.instance.curEquip = equip;
        }
        
        EquipUpgradeFrame eq = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.EquipUpgrade) as EquipUpgradeFrame;
        // OnUpgradeSuccess is dispatched by name through CallWapperFunction, with the updated
        // equip as its argument.
        eq.CallWapperFunction("OnUpgradeSuccess",EquipUpgradeFrame.instance.curEquip);
        
        App.Instance.SoundMgr.Play(AudioResources.technology);
    }
}
