/*
 * Fills an equipment enhancement panel from a PBViewEquip. InitUI looks up the equipment config by
 * gid, then sets the icon, quality-colored name, level, stars, a max-level line built from the
 * user's level, attribute rows for the current and next level, and the gold cost. The cost label
 * is colored by comparing the user's gold with the enhanceGold of the config matching the
 * equipment's type, quality and level. Stars are spawned from a template under StarParent and
 * destroyed on each redraw.
 */
using JsonFx.Json;
using com.zenmera.highlordserver.proto;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2;
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.ClientConf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using UnityEngine;

public class EquipStrengthenFrameWrapper : MonoBehaviour
{

    [SerializeField]
    public UISprite Icon;
    [SerializeField]
    public UISprite IconBackGound;
    [SerializeField]
    public UISprite IconBackGoundTex;
    [SerializeField]
    public UILabel EquipName;
    [SerializeField]
    public UILabel Level;
    [SerializeField]
    public UILabel MaxLevel;
    [SerializeField]
    public UILabel User;
    [SerializeField]
    public GameObject Star;
    [SerializeField]
    public GameObject StarParent;
    [SerializeField]
    public UILabel BeforeLevel;
    [SerializeField]
    public UILabel AfterLevel;
    [SerializeField]
    public UILabel Gold;
    /// <summary>
    /// AttNames, AttBefore and AttAfter are parallel rows; AttNames.Length bounds how many
    /// attributes can be shown.
    /// </summary>
    [SerializeField]
    public UILabel[] AttNames;
    [SerializeField]
    public UILabel[] AttBefore;
    [SerializeField]
    public UILabel[] AttAfter;

    void Start()
    {

    }


    void Update()
    {

    }


    void RefreshIcon(string icon, string name, int quality)
    {
        // Null widgets are skipped; name is written to the label as given, without a TextMgr
        // lookup, and qualities outside 1 to 5 keep Color.white.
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
            Color bgColor = Color.white;
            switch (quality)
            {
                case 1:
                    {
                        bgColor = new Color(1.0f, 1.0f, 1.0f);
                    }
                    break;
                case 2:
                    {
                        bgColor = new Color(111.0f / 255, 225.0f / 255.0f, 93.0f / 255);
                    }
                    break;
                case 3:
                    {
                        bgColor = new Color(40.0f / 255, 169.0f / 255.0f, 225.0f / 255);
                    }
                    break;
                case 4:
                case 5:
                    {
                        bgColor = new Color(188.0f / 255, 43.0f / 255.0f, 1f);
                        break;
                    }
            }
            EquipName.text = name;
            EquipName.color = bgColor;

        }
    }

    //刷新数据
    private void InitUI(PBViewEquip pBViewEquip)
    {
        PBEquipConf pBEquipConf = App.Instance.configMgr.GetEquipConf(pBViewEquip.gid);
        RefreshIcon(pBEquipConf.icon, pBEquipConf.name, pBEquipConf.quality);
        // Level is zero-based in the data, so level 3 shows as Lv.4.
        Level.text = "Lv." + (pBViewEquip.level + 1).ToString();
        DataSysUser user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        // The max-level text fills a localized format string with the user's level plus one.
        MaxLevel.text = string.Format(App.Instance.TextMgr.GetMutiText("equip_strengthen_max_level"), user.user.level + 1);
        RefreshStar(pBEquipConf.quality);
        RefreshEquipAtt(pBViewEquip.gid, pBViewEquip.level);
        // The enhance config is keyed by equipment type, quality and current level; without one
        // the gold text is cleared and its color left as it was.
        PBEquipEnhanceConf enhanceConf = App.Instance.configMgr.GetEquipEnhanceConf(pBEquipConf.type, pBEquipConf.quality, pBViewEquip.level);
        if (enhanceConf != null)
        {
            // Gold below the cost switches the label to a distinct color; enough gold sets it back
            // to white.
            if (user.user.gold < enhanceConf.enhanceGold)
            {
                Gold.color = new Color(1f, 64f / 255f, 0f);
            }
            else
            {
                Gold.color = Color.white;
            }
            Gold.text = enhanceConf.enhanceGold.ToString();
        }
        else
        {
            Gold.text = string.Empty;
        }
    }

    /// <summary>
    /// 刷新强化面板的装备属性显示
    /// </summary>
    /// <param name="gid"></param>
    /// <param name="level"></param>
    private void RefreshEquipAtt(int gid, int level)
    {
        // Level labels are set before the config check, so a missing config leaves them updated
        // but the attribute rows unchanged.
        BeforeLevel.text = "Lv." + (level + 1).ToString();
        AfterLevel.text = "Lv." + (level + 2).ToString();

        PBEquipConf equipConf = App.Instance.configMgr.GetEquipConf(gid);
        if (equipConf == null)
        {
            return;
        }
        int index = 0;
        foreach (PBEquipAttributeConf attConf in equipConf.attrList)
        {
            // Attributes beyond the label count are dropped; returning here also skips the
            // clearing loop, which has nothing left to clear then.
            if (index >= AttNames.Length)
            {
                return;
            }
            AttNames[index].text = AttributeNameMap.Instance.GetAttrString(attConf.attrType);
            // A value at a level is initValue + level * attrGrowth, and the After column uses
            // level + 1. Example: initValue 100, attrGrowth 20 and level 2 give 140 then 160; a
            // percentage type divides by 100 and shows 1.4% and 1.6%.
            AttBefore[index].text = DataSysUser.IsAbilityTypePercentageShow(attConf.attrType) ? (((attConf.initValue + level * attConf.attrGrowth) / 100d).ToString() + "%") : (attConf.initValue + level * attConf.attrGrowth).ToString();
            AttAfter[index].text = DataSysUser.IsAbilityTypePercentageShow(attConf.attrType) ? (((attConf.initValue + (level + 1) * attConf.attrGrowth) / 100d).ToString() + "%") : (attConf.initValue + (level + 1) * attConf.attrGrowth).ToString();
            index++;
        }
        // Rows past the config's attribute count are blanked so values from an earlier equipment
        // do not linger.
        for (int i = index; i < AttNames.Length; i++)
        {
            AttNames[i].text = string.Empty;
            AttBefore[i].text = string.Empty;
            AttAfter[i].text = string.Empty;
        }
    }

    //刷新星星
    private void RefreshStar(int quality)
    {
        Radical.DestroyChildren(StarParent.transform);

        // Qualities 1 to 3 add 2, 3 and 4 stars and 4 and 5 add five, 20 apart and centered on 0;
        // any other value only clears the old stars.
        switch (quality)
        {
            case 1:
                {
                    AddStar(new Vector3(-10, 0, 0));
                    AddStar(new Vector3(10, 0, 0));
                }
                break;
            case 2:
                {
                    AddStar(new Vector3(-20, 0, 0));
                    AddStar(new Vector3(0, 0, 0));
                    AddStar(new Vector3(20, 0, 0));
                }
                break;
            case 3:
                {
                    AddStar(new Vector3(-30, 0, 0));
                    AddStar(new Vector3(-10, 0, 0));
                    AddStar(new Vector3(10, 0, 0));
                    AddStar(new Vector3(30, 0, 0));
                }
                break;
            case 4:
            case 5:
                {
                    AddStar(new Vector3(-40, 0, 0));
                    AddStar(new Vector3(-20, 0, 0));
                    AddStar(new Vector3(0, 0, 0));
                    AddStar(new Vector3(20, 0, 0));
                    AddStar(new Vector3(40, 0, 0));
                }
                break;
        }
    }

    //添加星星了
    private void AddStar(Vector3 pos)
    {
        GameObject go = GameObject.Instantiate(Star) as GameObject;
        go.SetActive(true);
        go.transform.parent = StarParent.transform;
        // localScale is reset because assigning transform.parent keeps world scale.
        go.transform.localScale = Vector3.one;
        // The offset is used as given, without the GameItem.scale factor that the inlay panel's
        // AddStar applies.
        go.transform.localPosition = pos;
    }

    public void CloseUI()
    {
        App.Instance.GUIFrameMgr.DeActive(GUIFrameID.EquipStrengthen);
    }
}
