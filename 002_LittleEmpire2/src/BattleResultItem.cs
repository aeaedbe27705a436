/*
 * Draws one reward entry of a battle result: an icon, optional quality background sprites, and a
 * label with name and count. InitResultInfo tests the reward's gid against each category in a
 * fixed order, and the first match picks the atlas, sprite, display name and quality. Quality then
 * drives the background sprites and, when Star is assigned, RefreshIconStar. Four fixed gids get
 * their own icon with no name and no background.
 */
using UnityEngine;
using LittleEmpire2;
using System;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.UI.Utils;

public class BattleResultItem : MonoBehaviour {

    /// <summary>
    /// Four atlases assigned in the scene; the reward's category decides which one the icon draws
    /// from.
    /// </summary>
    public UIAtlas HeadAtlas;
    public UIAtlas HighlordAtlas;
    public UIAtlas IconAtlas;
    public UIAtlas ArtifactAtlas;

    public UILabel NumberLabel;
    public UISprite Icon;
    public UISprite IconBackGoundTex;
    /// <summary>
    /// Both background sprites are optional, and InitResultInfo checks each for null before use.
    /// </summary>
    public UISprite IconBackGound;
    public GameObject Star;
    public GameObject StarParent;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void InitResultInfo(BattleResultInfo b)
    {
        // Defaults used when a branch does not override them: background on, quality 1 and an
        // empty name. A config lookup that returns null leaves all three at these values.
        var showBackGround = true;
        var quality = 1;
        var name = string.Empty;
        if (DataSysUser.IsWarrior(b.Gid))
        {
            var warriorConf = App.Instance.configMgr.GetWarriorConf(b.Gid);
            if (warriorConf != null)
            {
                Icon.spriteName = warriorConf.icon;
                // Atlas, quality and name are set only when the warrior config has hero data;
                // otherwise the sprite name changes but the icon keeps whatever atlas it had.
                if (warriorConf.hero != null)
                {
                    Icon.atlas = HeadAtlas;
                    quality = warriorConf.hero.quality;
                    name = App.Instance.TextMgr.GetMutiText(warriorConf.nameId);
                }
            }
        }
        else if (DataSysUser.IsItem(b.Gid))
        {
            var conf = App.Instance.configMgr.GetItemConf(b.Gid);
            if (conf != null)
            {
                Icon.atlas = HighlordAtlas;
                Icon.spriteName = conf.icon;
                name = App.Instance.TextMgr.GetMutiText(conf.nameId);
                quality = conf.quality;
            }
        }
        else if (DataSysUser.IsGem(b.Gid))
        {
            var gemConf = App.Instance.configMgr.GetGemConf(b.Gid);
            if (gemConf != null)
            {
                Icon.atlas = IconAtlas;
                // Gem icon and name come from the entry for b.Level in the gem's levels list, and
                // quality stays at the default 1.
                Icon.spriteName = gemConf.levels[b.Level].icon;
                name = App.Instance.TextMgr.GetMutiText(gemConf.levels[b.Level].nameId);
            }
        }
        else if (DataSysUser.IsEquip(b.Gid))
        {
            var conf = App.Instance.configMgr.GetEquipConf(b.Gid);
            if (conf != null)
            {
                Icon.atlas = IconAtlas;
                Icon.spriteName = conf.icon;
                quality = conf.quality;
                name = App.Instance.TextMgr.GetMutiText(conf.nameId);
            }
        }
        else if (DataSysUser.IsSoul(b.Gid))
        {
            var conf = App.Instance.configMgr.GetSoulConf(b.Gid);
            if (conf != null)
            {
                Icon.atlas = HeadAtlas;
                Icon.spriteName = conf.icon;
                quality = conf.quality;
                name = App.Instance.TextMgr.GetMutiText(conf.nameId);
            }
        }
        else if (DataSysUser.IsArtifact(b.Gid))
        {
            var conf = App.Instance.configMgr.GetArtifactConf(b.Gid);
            if (conf != null)
            {
                Icon.atlas = ArtifactAtlas;
                Icon.spriteName = conf.icon;
                quality = conf.quality;
                name = App.Instance.TextMgr.GetMutiText(conf.nameId); 
            }
        }
        else if (DataSysUser.IsArtifactFragment(b.Gid))
        {
            var conf = App.Instance.configMgr.GetArtifactFragmentConf(b.Gid);
            // A fragment is drawn with the icon and quality of the artifact it builds into, but is
            // named by the fragment's own text.
            var ra = App.Instance.configMgr.GetArtifactConf(conf.synthesisArtifactGid);
            if (ra != null)
            {
                Icon.atlas = ArtifactAtlas;
                Icon.spriteName = ra.icon;
                quality = ra.quality;
                name = App.Instance.TextMgr.GetMutiText(conf.nameId);
                UIUtils.ChangeArtifactIconByIndex(ref Icon, 13);
            }
        }
        else if (((GlobalType)b.Gid).IsEquipFragment())
        {
            var conf = App.Instance.configMgr.GetEquipFragmentConf(b.Gid);
            // Likewise, an equipment fragment borrows the icon and quality of the equipment named
            // by equipGid while keeping its own name.
            var ra = App.Instance.configMgr.GetEquipConf(conf.equipGid);
            Icon.atlas = IconAtlas;
            Icon.spriteName = ra.icon;
            name = App.Instance.TextMgr.GetMutiText(conf.nameId);
            quality = ra.quality;
        }//金币98000001  魔晶98000002  体力98000005   研究值98000009
        else if (b.Gid == 98000001)//金币
        {
            Icon.atlas = HighlordAtlas;
            Icon.spriteName = "icon_gold";

            showBackGround = false;

        }
        else if (b.Gid == 98000005)//体力
        {
            Icon.atlas = HighlordAtlas;
            Icon.spriteName = "icon_fatigue";

            showBackGround = false;
        }
        else if (b.Gid == 98000002)//魔晶
        {
            Icon.atlas = HighlordAtlas;
            Icon.spriteName = "icon_mojo";

            showBackGround = false;
        }
        else if (b.Gid == 98000009)//研究值
        {
            Icon.atlas = HighlordAtlas;
            Icon.spriteName = "icon_rank9";

            showBackGround = false;

        }
        else
        {
            // Any gid that matches no category falls back to a generic sprite, keeps the
            // background and uses quality 1.
            Icon.atlas = HighlordAtlas;
            Icon.spriteName = "icon_technology2";
        }

        if (null != IconBackGound)
        {
            // Both backgrounds take their sprite from quality but are visible only while
            // showBackGround is still true.
            IconBackGound.spriteName = UIUtils.GetSpriteNameByQuality(quality);
            IconBackGound.enabled = showBackGround;
        }
        if (null != IconBackGoundTex)
        {
            IconBackGoundTex.spriteName = UIUtils.GetBackgroundNameByQuality(quality);
            IconBackGoundTex.enabled = showBackGround;
        }

        if (null != Star)
        {
            RefreshIconStar(quality);
        }

        // The count is appended only when it is above one: name "Sword" with count 3 gives
        // "Swordx3", while a count of 1 or less shows just the name.
        if (b.Count > 1)
        {
            NumberLabel.text = name + "x" + b.Count.ToString();
        }
        else
        {
            NumberLabel.text = name;
        }
    }

    private void RefreshIconStar(int stepNumber)
    {

    }

    private void AddStar(Vector3 position, int index, GameObject frameIconSprite, GameObject pre, bool isHero)
    {
        var star = UnityEngine.Object.Instantiate(pre) as GameObject;
        star.SetActive(true);
        star.transform.parent = frameIconSprite.transform;
        star.transform.localScale = Vector3.one;
        star.transform.localPosition = new Vector3(position.x * 0.4f, position.y, position.z);
    }
}
