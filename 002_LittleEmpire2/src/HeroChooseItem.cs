/*
 * Draws one hero card whose click behaviour depends on `type`. In select mode a click posts a
 * HeroToFightMsg carrying the hero. In altar-cloud mode a click toggles the hero in
 * HeroAltarFrame's selection, capped by MAXCOUNT. In altar-material mode each click steps the
 * chosen fragment count up and wraps it back to 0. Fragment cards reuse the hero drawing path by
 * building a PBViewHero at star 0 and level 0 for the fragment's recruit hero. After a selection
 * changes, the altar modes call HeroAltarChooseFrame.instance.SetSelectedNumber so that frame can
 * update its totals.
 */
using UnityEngine;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2;



public class HeroChooseItem : MonoBehaviour
{
    /// <summary>
    /// These are the three values `type` can take. Set `type` before calling InitHeroChooseItem,
    /// because both the star layout and OnClick branch on it.
    /// </summary>
    public static int ImageTypeSelect = 1;
    public static int ImageTypeAltarCloud = 2;
    public static int ImageTypeAltarMaterial = 3;

    public int type = ImageTypeSelect;//判断用途（选择英雄用 or 选灵魂祭坛）

    public PBViewHero Info;//英雄详情
    public UISprite HeadIcon;//英雄头像Icon
    public UISprite LevelIcon;//英雄文字底色
    public UILabel Level;//等级
    public UILabel Name;//名称
    public UISprite BackIcon;//背景色
    public GameObject IconView;
    public GameObject GOSelected;
    public GameObject GOSoulFlag;//是否有碎片的标记
    public UILabel LabelSoulNumber;//每个卡片的碎片数

    /// <summary>
    /// Only the PBViewSoulFragment overload sets this. The material branch of OnClick reads it, so
    /// that mode needs cards built from a fragment.
    /// </summary>
    private PBViewSoulFragment soulFragment;


    // Use this for initialization
    void Start ()
    {
	    
	}
	
	// Update is called once per frame
	void Update ()
    {
        
	}

    /// <summary>
    /// 改变标签选中碎片数的显示
    /// </summary>
    public void SoulNumberSet(int id, int reqCount)
    {
        // The label shows the required count minus the count already picked in the altar. For
        // example, with reqCount 5 and 2 picked it shows 3. The card is marked selected whenever
        // at least one is picked.
        int count = HeroAltarFrame.Instance.GetSoulNumber(id);
        LabelSoulNumber.text = (reqCount - count).ToString();
        SetSelected(count > 0);
    }

    public void InitHeroChooseItem(PBViewSoulFragment pb)
    {
        soulFragment = pb;
        // The fragment's gid is mapped to the hero it recruits, so the card looks like that hero.
        PBSoulFragmentConf pBSoulFragmentConf = App.Instance.configMgr.GetSoulConf(pb.gid);
        PBViewHero pBViewHero = new PBViewHero();
        pBViewHero.star = 0;
        pBViewHero.gid = pBSoulFragmentConf.recruitHeroId;
        pBViewHero.level = 0;
        // This overwrites Info with the synthesized hero. The fragment-only widgets are turned on
        // afterwards.
        InitHeroChooseItem(pBViewHero);
        GOSoulFlag.SetActive(true);
        LabelSoulNumber.gameObject.SetActive(true);
        // The owned count is passed as reqCount, so the label shows how many owned fragments are
        // still unpicked.
        SoulNumberSet(pb.gid, pb.count);
    }

    public void SetSelected(bool s)
    {
        GOSelected.SetActive(s);
    }

    public void InitHeroChooseItem(PBViewHero pb)
    {
        Info = pb;
        // The config is looked up by both gid and star, so the icon and quality can differ by
        // star.
        PBWarriorConf pBWarriorConf = App.Instance.configMgr.GetHeroConf(pb.gid, pb.star);

        HeadIcon.spriteName = pBWarriorConf.icon;
        // Normal and Green share the card_green label sprite and differ only in background. A
        // quality outside these four leaves the previous sprite names in place.
        if (pBWarriorConf.hero.quality == (int)BattleHeroQuality.BattleHeroQualityNormal)
        {
            LevelIcon.spriteName = "card_green";
            BackIcon.spriteName = "icon_baidi";
        }
        else if (pBWarriorConf.hero.quality == (int)BattleHeroQuality.BattleHeroQualityGreen)
        {
            LevelIcon.spriteName = "card_green";
            BackIcon.spriteName = "icon_lvdi";
        }
        else if (pBWarriorConf.hero.quality == (int)BattleHeroQuality.BattleHeroQualityBlue)
        {
            LevelIcon.spriteName = "card_blue";
            BackIcon.spriteName = "icon_landi";
        }
        else if (pBWarriorConf.hero.quality == (int)BattleHeroQuality.BattleHeroQualityPurple)
        {
            LevelIcon.spriteName = "card_purple";
            BackIcon.spriteName = "icon_zidi";
        }

        // Level is stored zero-based, so a level of 0 is displayed as "Lv1".
        Level.text = "Lv"+(pb.level+1);
        Level.color = GetLvQualityColor(pBWarriorConf.hero.quality);

        Name.text = App.Instance.TextMgr.GetMutiText(pBWarriorConf.nameId);
        string s = string.Empty;
        // A star of 0 adds nothing to the name. A star of 2 appends " +2".
        if (pb.star != 0)
        {
            s = " +" + pb.star;
        }
        Name.text += s;

        RichIconView view = IconView.GetComponent<RichIconView>();
        if(type == ImageTypeSelect)//选择英雄
        {
            // The star count is quality + 1. For example, quality 3 shows 4 stars.
            view.SetStarCount(pBWarriorConf.hero.quality + 1, false);
        }
        else if(type == ImageTypeAltarCloud || type == ImageTypeAltarMaterial)//灵魂祭坛
        {
            // The altar layouts move the grid base and narrow each cell to 17 before the stars are
            // placed.
            view.StarGridBaseX = -40;
            view.StarGrid.cellWidth = 17;
            view.SetStarCount(pBWarriorConf.hero.quality + 1, false);
        }
    }

    /// <summary>
    /// Each component is n/255, so 255 gives 1.0. Qualities 0 and 1 are white, 4 and 5 share one
    /// colour, and any other value stays white.
    /// </summary>
    Color GetQualityColor(int cmd)
    {
        Color ret = Color.white;
        switch (cmd)
        {
            case 0:
            case 1:
                ret = new Color(1f / 255 * 255, 1f / 255 * 255, 1f / 255 * 255);
                break;
            case 2:
                ret = new Color(1f / 255 * 111, 1f / 255 * 225, 1f / 255 * 93);
                break;
            case 3:
                ret = new Color(1f / 255 * 40, 1f / 255 * 169, 1f / 255 * 225);
                break;
            case 4:
            case 5:
                ret = new Color(1f / 255 * 188, 1f / 255 * 43, 1f / 255 * 255);
                break;
        }
        return ret;
    }



    /// <summary>
    /// This is the palette used for the level label. It has the same case grouping as
    /// GetQualityColor but darker tones.
    /// </summary>
    Color GetLvQualityColor(int hero)
    {
        Color ret = Color.white;
        switch(hero)
        {
            case 0:
            case 1:
                ret = new Color(1f / 255 * 255, 1f / 255 * 255, 1f / 255 * 255);
                break;
            case 2:
                ret = new Color(1f / 255 * 87, 1f / 255 * 184, 1f / 255 * 0);
                break;
            case 3:
                ret = new Color(1f / 255 * 16, 1f / 255 * 89, 1f / 255 * 153);
                break;
            case 4:
            case 5:
                ret = new Color(1f / 255 * 183, 1f / 255 * 0, 1f / 255 * 224);
                break;
        }
        return ret;
    }

    void OnClick()
    {
        if(type == ImageTypeSelect)//选择英雄
        {
            HeroToFightMsg msg = new HeroToFightMsg("HeroToFightMsg");
            msg.Hero = Info;
            App.Instance.GUIFrameMgr.MsgMgr.SendMsg(msg);
        }
        else if(type == ImageTypeAltarCloud)//可选获得碎片的标签
        {
            // A click on a hero already in the altar removes it by setting its count to 0.
            // Otherwise the hero is added with count 1 when room remains.
            bool isContainsItem = HeroAltarFrame.Instance.ContainsItem(Info);
            if (isContainsItem)
            {
                HeroAltarFrame.Instance.SetNumberChange(Info, 0);
                this.SetSelected(false);
            }
            else
            {
                int count = HeroAltarFrame.Instance.GetAlreadyCount();
                // Once MAXCOUNT distinct entries are picked, a new one is refused with a toast.
                if(count >= HeroAltarFrame.MAXCOUNT)
                {
                    UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_818"));
                }
                else
                {
                    HeroAltarFrame.Instance.SetNumberChange(Info, 1);
                    this.SetSelected(true);
                }
            }
           
            // This runs after every branch above, including the toast case.
            HeroAltarChooseFrame.instance.SetSelectedNumber();
        }
        else if(type == ImageTypeAltarMaterial)//可祭坛铸造的标签
        {
            DataSysUser dataSysUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;

            bool isContainsItem = HeroAltarFrame.Instance.ContainsItem(soulFragment);

            // The number of this fragment the user owns. It bounds how many can be picked.
            int maxNumber = dataSysUser.GetSoulNumber(soulFragment.gid);
            if(isContainsItem)
            {
                int count = HeroAltarFrame.Instance.GetSoulNumber(soulFragment.gid);
                // The cap is the smaller of owned and MaxAltarCount, and reaching it wraps the
                // count to 0. For example, with 3 owned and a limit of 5, clicks give 1, 2, 3 and
                // then 0.
                if (count == Mathf.Min(maxNumber, HeroAltarFrame.MaxAltarCount/*该类灵魂碎片的最大用量*/))
                {
                    HeroAltarFrame.Instance.SetNumberChange(soulFragment, 0);
                }
                else
                {
                    HeroAltarFrame.Instance.SetNumberChange(soulFragment, ++count);
                }
                SoulNumberSet(soulFragment.gid, maxNumber);
            }
            else
            {

                int count = HeroAltarFrame.Instance.GetAlreadyCount();
                if (count >= HeroAltarFrame.MAXCOUNT)
                {
                    UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_818"));
                    // This return skips SetSelectedNumber, unlike the full-altar case in the cloud
                    // branch.
                    return;
                }
                HeroAltarFrame.Instance.SetNumberChange(soulFragment, 1);
                SoulNumberSet(soulFragment.gid, maxNumber);
            }
            
            HeroAltarChooseFrame.instance.SetSelectedNumber();
        }

    }


}
