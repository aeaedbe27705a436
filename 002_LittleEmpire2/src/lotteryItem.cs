/*
 * Renders one reward entry as an icon cell: sprite and atlas, quality background, count label,
 * name colored by quality, and a row of star copies. RefreshRewardItem and RefreshItem accept the
 * two reward message types and run the same chain of type checks. The first matching check loads
 * that kind's config into the private fields, and RefreshIcon then draws everything from those
 * fields. RefreshItemByGid wraps a bare gid in a reward message so that callers without a message
 * share the same path. Subclasses such as LootFragmentItem change how counts appear through
 * _isNumAlways.
 */
using System;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.UnityEx;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;

public class LotteryItem : MonoBehaviour
{
	public float StarPosScaleX = 1.0f;
    public UIAtlas HeadAtlas;			//头像，魂魄
    public UIAtlas HighlordAtlas;		//物品
    public UIAtlas ArtifactAtlas;		//法宝
    public UIAtlas IconAtlas;			//装备，宝石
    public UISprite Icon;				//图标
    public UISprite SoulIcon;			//魂魄角标
    public UISprite IconBackGoundTex;	//图标背景图
    public UISprite IconBackGound;		//图标背景图
    public UISprite IconSoulFlag;		//图标魂魄标志
    public UILabel NumText;				//文本数目
    public UISprite SelectSprite;		//选中图标为以上
    public UILabel NameText;			//名称
    public GameObject Star;				//星星
    public GameObject StarParent;		//星星背景
    public GameObject ArtifactBoarder;	//法宝边框

    protected bool _isNumAlways = false;        //是否永远显示文本数目

    private string _iconSpriteName;		//图标名称
    private string _name;				//图标姓名
    private int _quality;				//品质
    private bool _isShowStar;			//显示星星
    private int _itemCount;				//个数
    private int _cutId;					//chipId 部分装备碎片id

    private PBViewReward RewardView;  //视图
    private PBViewUserReward _userRewardView;

    public LotteryItem()
    {
    }

    /// <summary>
    /// Writes the number as given and bypasses the threshold in RefreshIcon, so 0 and 1 also appear
    /// as digits.
    /// </summary>
    public virtual void RefreshNum(int num)
    {
        if (null != NumText)
            NumText.text = num.ToString();
    }
    public void Select(bool bIsSelect)
    {
        if (null != SelectSprite)
            SelectSprite.gameObject.SetActive(bIsSelect);
    }
    /// <summary>
    /// 通过GID刷新物品
    /// </summary>
    /// <param name="gid"></param>
    /// <param name="level"></param>
    /// <param name="count"></param>
    public virtual void RefreshItemByGid(int gid, int level = 0, int count = 0)
    {
        // The gid becomes the reward type, so it is classified like any other reward. With the
        // default count of 0, the count label ends up blank.
        PBViewReward data = new PBViewReward();
        data.type = gid;
        data.level = level;
        data.count = count;
        RefreshRewardItem(data);
    }

    /// <summary>
    /// 刷新空白显示
    /// </summary>
    public virtual void RefreshEmpty()
    {
        // Resets to placeholder sprites and blank labels. Stars, the soul badge and the artifact
        // border keep their current state, and each widget is optional.
        if (null != Icon)
            Icon.spriteName = string.Empty;
        if (null != IconBackGound)
            IconBackGound.spriteName = "bar_kuang";
        if (null != IconBackGoundTex)
            IconBackGoundTex.spriteName = "icon_baidi";
        if (null != NumText)
            NumText.text = string.Empty;
        if (null != NameText)
            NameText.text = string.Empty;
    }
    /// <summary>
    /// Unlike RefreshEmpty, this needs IconSoulFlag, NumText, StarParent and NameText all assigned,
    /// and it keeps the icon sprite. Destroy removes the stars at the end of the frame, not
    /// immediately.
    /// </summary>
    public void ClearItemInfoForAltar()
    {
		RewardView = null;
        IconSoulFlag.gameObject.SetActive(false);
        NumText.text = string.Empty;
        _isShowStar = false;
        foreach (Transform child in StarParent.transform)
        {
            UnityEngine.Object.Destroy(child.gameObject);
        }
        NameText.text = string.Empty;
    }
    /// <summary>
    /// The checks run in a fixed order and the first match wins. If the equipment or gem config is
    /// missing, the method returns early and the cell keeps its previous fields and display. By
    /// that point the soul badge and border have already been updated.
    /// </summary>
    public void RefreshRewardItem(PBViewReward data)
    {
        RewardView = data;
        if (null != SoulIcon)
        {
            SoulIcon.gameObject.SetActive(DataSysUser.IsSoul(data.type));
        }
        if (null != ArtifactBoarder)
        {
            // The border starts hidden on every call; only the artifact and artifact fragment
            // branches turn it back on.
            ArtifactBoarder.SetActive(false);
        }
        if (DataSysUser.IsEquip(data.type))
        {
            PBEquipConf itemInfo = App.Instance.configMgr.GetEquipConf(data.type);
            if (null == itemInfo)
                return;

            _iconSpriteName = itemInfo.icon;
            _quality = itemInfo.quality;
            _isShowStar = true;
            Icon.atlas = IconAtlas;
            _name = App.Instance.TextMgr.GetMutiText(itemInfo.nameId);
        }
        else if (DataSysUser.IsGem(data.type))
        {
            PBGemConf itemInfo = App.Instance.configMgr.GetGemConf(data.type);
            if (null == itemInfo)
                return;

            // data.level indexes the gem's level list directly, so it must fall inside that list.
            // The level 0 default from RefreshItemByGid picks the first entry.
            PBGemLevelConf level = itemInfo.levels[data.level];
            if (level == null)
                return;

            _iconSpriteName = level.icon;
            _name = App.Instance.TextMgr.GetMutiText(level.nameId);
            // Gems always use quality 1, which gives a white name, the quality-1 background and no
            // stars.
            _quality = 1;
            _isShowStar = false;
            Icon.atlas = IconAtlas;
        }
        else if (DataSysUser.IsHero(data.type))
        {
            PBWarriorConf itemInfo = App.Instance.configMgr.GetHeroConf(data.type);
            _iconSpriteName = itemInfo.icon;
            _name = App.Instance.TextMgr.GetMutiText(itemInfo.nameId);
            _quality = itemInfo.hero.quality;
            _isShowStar = true;
            Icon.atlas = HeadAtlas;
        }
        else if (DataSysUser.IsSoul(data.type))
        {
            PBSoulFragmentConf itemInfo = App.Instance.configMgr.GetSoulConf(data.type);
            // A soul shows the icon and quality of the hero it recruits. Its name is used as
            // stored in the config, whereas RefreshItem localizes nameId.
            PBWarriorConf heroInfo = App.Instance.configMgr.GetHeroConf(itemInfo.recruitHeroId);
            _iconSpriteName = heroInfo.icon;
            _name = itemInfo.name;
            _quality = heroInfo.hero.quality;
            _isShowStar = true;
            Icon.atlas = HeadAtlas;
        }
        else if (DataSysUser.IsArtifact(data.type))
        {
            PBArtifactConf itemInfo = App.Instance.configMgr.GetArtifactConf(data.type);
            _iconSpriteName = itemInfo.icon;
            _name = App.Instance.TextMgr.GetMutiText(itemInfo.nameId);
            _quality = itemInfo.quality;
            _isShowStar = true;
            Icon.atlas = ArtifactAtlas;
            if (null != ArtifactBoarder)
            {
                ArtifactBoarder.SetActive(true);
            }
        }
        else if (DataSysUser.IsArtifactFragment(data.type))
        {
            PBArtifactFragmentConf itemInfo = App.Instance.configMgr.GetArtifactFragmentConf(data.type);
            // Fragment quality comes from the artifact it combines into; cutId is kept for the
            // icon cut applied after RefreshIcon.
            PBArtifactConf artifactInfo = App.Instance.configMgr.GetArtifactConf(itemInfo.synthesisArtifactGid);
            _iconSpriteName = itemInfo.icon;
            _name = App.Instance.TextMgr.GetMutiText(itemInfo.nameId);
            _quality = artifactInfo.quality;
            _isShowStar = true;
            Icon.atlas = ArtifactAtlas;
            _cutId = itemInfo.cutId;
            if (null != ArtifactBoarder)
            {
                ArtifactBoarder.SetActive(true);
            }
        }
        else if (DataSysUser.IsItem(data.type))
        {
            PBItemConf itemInfo = App.Instance.configMgr.GetItemConf(data.type);
            Icon.atlas = HighlordAtlas;
            _iconSpriteName = itemInfo.icon;
            _name = App.Instance.TextMgr.GetMutiText(itemInfo.nameId);
            _quality = itemInfo.quality;
            _isShowStar = false;
        }
        else if (((GlobalType)data.type).IsEquipFragment())
        {
            var itemInfo = App.Instance.configMgr.GetEquipFragmentConf(data.type);
            // An equipment fragment borrows its icon and quality from the equipment it builds;
            // only the name is its own.
            var equipInfo = App.Instance.configMgr.GetEquipConf(itemInfo.equipGid);
            Icon.atlas = IconAtlas;
            _iconSpriteName = equipInfo.icon;
            _name = App.Instance.TextMgr.GetMutiText(itemInfo.nameId);
            _quality = equipInfo.quality;
            _isShowStar = true;
        }
        else
        {
            // An unknown type is only logged. The lines below still set the count and redraw using
            // the fields left by the previous refresh.
            Logger.LogError("error lottery reward item " + data.type);
        }
        _itemCount = data.count;
        RefreshIcon();
        // Runs after RefreshIcon, which assigns the sprite name, so whatever
        // ChangeArtifactIconByIndex sets on Icon for the cut index is applied last.
        if (DataSysUser.IsArtifactFragment(data.type))
        {
            UIUtils.ChangeArtifactIconByIndex(ref Icon, _cutId); 
        }
    }
    /// <summary>
    /// Uses the same classification as RefreshRewardItem, but for the user reward message, which is
    /// kept in _userRewardView. It does not hide ArtifactBoarder first, so the border keeps
    /// whatever state an earlier refresh left unless an artifact branch turns it on.
    /// </summary>
    public void RefreshItem(PBViewUserReward data)
    {
        _userRewardView = data;
        if (null != SoulIcon)
        {
            SoulIcon.gameObject.SetActive(DataSysUser.IsSoul(data.type));
        }
        //装备
        if (DataSysUser.IsEquip(data.type))
        {
            PBEquipConf itemInfo = App.Instance.configMgr.GetEquipConf(data.type);
            if (null == itemInfo)
                return;

            _iconSpriteName = itemInfo.icon;
            _name = App.Instance.TextMgr.GetMutiText(itemInfo.nameId);
            _quality = itemInfo.quality;
            _isShowStar = true;
            Icon.atlas = IconAtlas;
        }
        //宝石
        else if (DataSysUser.IsGem(data.type))
        {
            PBGemConf itemInfo = App.Instance.configMgr.GetGemConf(data.type);
            if (null == itemInfo)
                return;

            PBGemLevelConf level = itemInfo.levels[data.level];
            if (level == null)
                return;

            _iconSpriteName = level.icon;
            _name = App.Instance.TextMgr.GetMutiText(level.nameId);
            _quality = 1;
            _isShowStar = false;
            Icon.atlas = IconAtlas;
        }
        //英雄
        else if (DataSysUser.IsHero(data.type))
        {
            PBWarriorConf itemInfo = App.Instance.configMgr.GetHeroConf(data.type);
            _iconSpriteName = itemInfo.icon;
            _name = App.Instance.TextMgr.GetMutiText(itemInfo.nameId);
            _quality = itemInfo.hero.quality;
            _isShowStar = true;
            Icon.atlas = HeadAtlas;
        }
        //魂
        else if (DataSysUser.IsSoul(data.type))
        {
            PBSoulFragmentConf itemInfo = App.Instance.configMgr.GetSoulConf(data.type);
            PBWarriorConf heroInfo = App.Instance.configMgr.GetHeroConf(itemInfo.recruitHeroId);
            _iconSpriteName = heroInfo.icon;
            // Here the soul's name is localized through nameId.
            _name = App.Instance.TextMgr.GetMutiText(itemInfo.nameId);
            _quality = heroInfo.hero.quality;
            _isShowStar = true;
            Icon.atlas = HeadAtlas;
        }
        //法宝
        else if (DataSysUser.IsArtifact(data.type))
        {
            PBArtifactConf itemInfo = App.Instance.configMgr.GetArtifactConf(data.type);
            _iconSpriteName = itemInfo.icon;
            _name = App.Instance.TextMgr.GetMutiText(itemInfo.nameId);
            _quality = itemInfo.quality;
            _isShowStar = true;
            Icon.atlas = ArtifactAtlas;
            if (null != ArtifactBoarder)
            {
                ArtifactBoarder.SetActive(true);
            }

        }
        //法宝碎片
        else if (DataSysUser.IsArtifactFragment(data.type))
        {
            PBArtifactFragmentConf itemInfo = App.Instance.configMgr.GetArtifactFragmentConf(data.type);
            PBArtifactConf artifactInfo = App.Instance.configMgr.GetArtifactConf(itemInfo.synthesisArtifactGid);
            _iconSpriteName = itemInfo.icon;
            _name = App.Instance.TextMgr.GetMutiText(itemInfo.nameId);
            _quality = artifactInfo.quality;
            _isShowStar = true;
            Icon.atlas = ArtifactAtlas;
            _cutId = itemInfo.cutId;
            if (null != ArtifactBoarder)
            {
                ArtifactBoarder.SetActive(true);
            }
        }
        //物品
        else if (DataSysUser.IsItem(data.type))
        {
            PBItemConf itemInfo = App.Instance.configMgr.GetItemConf(data.type);
            Icon.atlas = HighlordAtlas;
            _iconSpriteName = itemInfo.icon;
            _name = App.Instance.TextMgr.GetMutiText(itemInfo.nameId);
            _quality = itemInfo.quality;
            _isShowStar = false;
        }
		//装备碎片
		else if(((GlobalType)data.type).IsEquipFragment())
		{
            var itemInfo = App.Instance.configMgr.GetEquipFragmentConf(data.type);
			var equipInfo = App.Instance.configMgr.GetEquipConf(itemInfo.equipGid);
			Icon.atlas = IconAtlas;
			_iconSpriteName = equipInfo.icon;
		    _name = App.Instance.TextMgr.GetMutiText(itemInfo.nameId);
			_quality = equipInfo.quality;
			_isShowStar = true;
		}
        else
        {
            Logger.LogError("error lottery reward item " + data.type);
        }
        _itemCount = data.count;
        RefreshIcon();
        if (DataSysUser.IsArtifactFragment(data.type))
        {
            UIUtils.ChangeArtifactIconByIndex(ref Icon, _cutId); 
        }
    }
    /// <summary>
    /// Toggles the label component rather than its text, so later refreshes still write the count
    /// while the label stays hidden. NumText must be assigned.
    /// </summary>
    public void SetNumberVisible(bool bIsVisible)
    {
        NumText.enabled = bIsVisible;
    }
    /// <summary>
    /// Draws only from the fields set by the last refresh and skips any widget that is not
    /// assigned. When stars are off, RefreshStar is not called, so stars from an earlier refresh
    /// remain under StarParent.
    /// </summary>
    void RefreshIcon()
    {
        //刷新图标
        if (null != Icon)
            Icon.spriteName = _iconSpriteName;
        //刷新背景图
        if (null != IconBackGound)
            IconBackGound.spriteName = UIUtils.GetSpriteNameByQuality(_quality);
        if (null != IconBackGoundTex)
            IconBackGoundTex.spriteName = UIUtils.GetBackgroundNameByQuality(_quality);
        //刷新数目
        if (null != NumText)
        {
            // A count of 0 is always blank. A count of 1 shows as "1" only when _isNumAlways is
            // set; otherwise only counts above 1 appear. For example, 1 is blank and 5 shows "5".
            if (_isNumAlways)
            {
                NumText.text = _itemCount > 0 ? _itemCount.ToString() : string.Empty;
            }
            else
            {
                NumText.text = _itemCount > 1 ? _itemCount.ToString() : string.Empty;
            }
        }
        //刷新名称
        if (null != NameText)
        {
            NameText.color = GetQualityColor(_quality);
            NameText.text = _name;
        }
        //是否显示星星
        if (_isShowStar)
            RefreshStar(_quality);
    }
    //刷新星星
    void RefreshStar(int quality)
    {
        if (null == Star || null == StarParent)
            return;

        // Old stars are cleared first so that repeated refreshes do not stack them.
        StarParent.RemoveAllChildren();

        // Quality 1 gives 2 stars, 2 gives 3, 3 gives 4, and 4 or 5 give 5. The stars are spaced
        // 20 apart and centered on 0; quality 3, for example, places them at -30, -10, 10 and 30.
        // Any other quality leaves the row empty after the clear above.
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

    /// <summary>
    /// The Star template may stay inactive, because each copy is activated. Only x is scaled, by
    /// GameItem.scale and StarPosScaleX. With both at 1, an offset of 20 stays 20; with
    /// StarPosScaleX at 0.5 it becomes 10.
    /// </summary>
    void AddStar(Vector3 localPosition)
    {
        GameObject starClone = Instantiate(Star) as GameObject;
        starClone.SetActive(true);
        // Scale is reset after parenting, so the copy gets unit scale relative to StarParent.
        starClone.transform.parent = StarParent.transform;
        starClone.transform.localScale = Vector3.one;
		starClone.transform.localPosition = new Vector3(localPosition.x * GameItem.scale * StarPosScaleX, localPosition.y , localPosition.z);
    }
    //获取色
    private Color GetQualityColor(int quality)
    {
        // Maps quality to the name color, with RGB components divided by 255: 0 and 1 white, 2 a
        // green, 3 a blue, 4 and 5 a purple. Any other quality keeps the white default.
        Color c = Color.white;
        switch (quality)
        {
            case 0:
            case 1:
                c = new Color(255.0f / 255.0f, 255f / 255.0f, 255f / 255.0f);
                break;
            case 2:
                c = new Color(111.0f / 255.0f, 225f / 255.0f, 93f / 255.0f);
                break;
            case 3:
                c = new Color(40f / 255.0f, 169f / 255.0f, 225f / 255.0f);
                break;
            case 4:
            case 5:
                c = new Color(188f / 255.0f, 43f / 255.0f, 255f / 255.0f);
                break;
        }
        return c;
    }
}
