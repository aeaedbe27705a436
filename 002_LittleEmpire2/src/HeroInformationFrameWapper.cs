/*
 * Drives a hero detail panel: it loads the selected hero's model and a fixed target model, fills
 * labels and scaled progress bars from config and user data, and switches between the attribute,
 * skill and group tabs. SetHeroModel must run first, because it stores _curHeroMsg, which the
 * skill methods and both model-load callbacks read later. Stats come from Warrior objects built by
 * ArmyHelper, either from the whole deployed army (heroes with heroState 1) or from this hero
 * alone. Choosing a skill may first start a camera transfer through heroCameraController, then,
 * after timed Invoke calls, plays the skill from the hero model onto the target model. Closing
 * resets the camera and destroys both models.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VALRORIO;
using LittleEmpire2;
using LittleEmpire2.SkillPlayer;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using VALRORIO.Data;
using VALRORIO.Utils;
using VALRORIO.Configs;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.Conf.Extension;
using VALRORIO.Highlord;

/// <summary>
/// 武将详细信息界面
/// </summary>
public class HeroInformationFrameWapper : MonoBehaviour
{
    // 当前武将ID
    private long _curHeroMsgId;

    // 当前武将信息
    private PBViewHero _curHeroMsg;

    // 描述信息
    public UILabel Desc;

    // 武将名
    public UILabel Name;

    // 武将等级
    public UILabel Lv;

    // 激活武将按钮
    public GameObject ChooseHeroBtn;

    // 去战斗Flag
    public GameObject BattleFlag;

    // 升级按钮
    public GameObject AdvBtn;

    // 传承按钮
    public GameObject InheritBtn;

    // 武将头像
    public GameObject IconView;

    // 属性红点
    public GameObject AttrTab;

    // 技能红点
    public GameObject SkillTab;

    // 组合红点
    public GameObject GroupTab;

    // 阴影
    public GameObject Shadow;

    // 战斗力
    public UILabel BattlePower;

    // 生命
    public UILabel Hp;

    // 攻击
    public UILabel Atk;

    // 法强
    public UILabel Fq;

    // 物防
    public UILabel Def;

    // 魔抗
    public UILabel Mk;

    // 攻击距离
    public UILabel AtkDistance;

    // 经验滚动条
    public UISprite ExpPro;

    // 生命滚动条
    public UISprite HpPro;

    // 攻击滚动条
    public UISprite AtkPro;

    // 法强滚动条
    public UISprite FqPro;

    // 防御滚动条
    public UISprite DefPro;

    // 魔抗滚动条
    public UISprite MkPro;

    // 攻击距离滚动条
    public UISprite AtkDistancePro;

    // 荣誉滚动条
    public UISprite Honor;

    // 荣誉数值
    public UILabel HonorLabel;

    // 精魂滚动条
    public UISprite Soul;

    // 精魂数值
    public UILabel SoulLabel;

    // 经验条
    public UISprite Xp;

    // 经验数值
    public UILabel XpLabel;

    // 荣誉背景
    public GameObject HonorBack;

    // 精魂背景
    public GameObject SoulBack;

    // 技能偏转
    public HeroCameraController heroCameraController;

    // 技能组件
    public GameObject Skill1;

    // 技能图标
    public UISprite Icon1;
    /// <summary>
    /// Highlight for skill slot 1; UpdateSkill hides all four Hit sprites and then shows only the
    /// one for the chosen slot.
    /// </summary>
    public UISprite Hit1;

    // 技能组件
    public GameObject Skill2;

    // 技能图片
    public UISprite Icon2;
    /// <summary>
    /// Highlight for skill slot 2, switched on by UpdateSkill when slot 2 is chosen.
    /// </summary>
    public UISprite Hit2;

    // 技能组件
    public GameObject Skill3;

    // 图片
    public UISprite Icon3;
    /// <summary>
    /// Highlight for skill slot 3, switched on by UpdateSkill when slot 3 is chosen.
    /// </summary>
    public UISprite Hit3;

    // 技能组件
    public GameObject Skill4;

    // 图片
    public UISprite Icon4;
    /// <summary>
    /// Highlight for skill slot 4, switched on by UpdateSkill when slot 4 is chosen.
    /// </summary>
    public UISprite Hit4;

    // 当前技能等级
    public UILabel LvSkill;

    // 下级技能等级
    public UILabel LvNextSkill;

    // 技能名称
    public UILabel NameSkill;

    // 技能描述
    public UILabel DescSkill;

    // 技能下一级描述
    public UILabel NextDescSkill;

    // 升级技能按钮
    public GameObject BtnUpgradeSkill;

    // 金币
    public UILabel Gold;

    // 碎片
    public UILabel SkillFrag;

    // 等级
    public UILabel NeedLv;

    // 升级根节点
    public GameObject UpgradeGroup;

    // 武将组合部件Grid
    public GameObject GridComponentItem;

    // 武将组合部件节点
    public GameObject ComponentItem;

    // 组合武将模型挂点
    public GameObject HeroRoot;

    // 组合武将模型挂点
    public GameObject TargetRoot;

    // 组合武将部件集
    public Dictionary<int, GameObject> ComponentItems = new Dictionary<int, GameObject>();

    /// <summary>
    /// 当前技能
    /// </summary>
    private int _curSkill = -1;

    /// <summary>
    /// 目标武将
    /// </summary>
    private int _targetHeroGId = 22000004;

    /// <summary>
    /// 出招目标武将模型
    /// </summary>
    private GameObject _curTarget;

    // 武将属性页签
    private const int PAGE_ATTR = 0;

    // 武将技能页签
    private const int PAGE_SKILL = 1;

    // 武将组合页签
    private const int PAGE_GROUP = 2;

    /// <summary>
    /// 当前武将模型
    /// </summary>
    private GameObject _curHeroModel;

    // 编辑器支持
    public GameObject effect;

    /// <summary>
    /// Particle systems found under effect in Start; they are stopped there and replayed from time
    /// zero by PlayEffect.
    /// </summary>
    private ParticleSystem[] _particles;

    /// <summary>
    /// 当前页签
    /// </summary>
    private int _curTab;

    /// <summary>
    /// Warrior units from the last CreateAllVALRORIOHeroInfos call, one per deployed hero;
    /// GetVALRORIOHero and GetFriends read it, so they see the army as it was at that call.
    /// </summary>
    private Warrior[] _HeroInfos = new Warrior[1];

    /// <summary>
    /// 效果
    /// </summary>
    private GameObject _effectEffect;

    /// <summary>
    /// Runs once before the first frame: collects the particle systems under effect and stops them,
    /// so the effect stays silent until PlayEffect is called.
    /// </summary>
    private void Start()
    {
        _particles = effect.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < _particles.Length; i++)
        {
            _particles[i].Stop();
        }
    }

    /// <summary>
    /// Simulate(0) rewinds each system to its start before Play, so a repeated call restarts the
    /// effect from the beginning instead of continuing where it was.
    /// </summary>
    public void PlayEffect()
    {
        for (int i = 0; i < _particles.Length; i++)
        {
            _particles[i].Simulate(0.0f);
            _particles[i].Play();
        }
    }

    private void Update()
    {
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void OnClose()
    {
        // The camera is reset first, then both the hero and the target model are destroyed, so a
        // later SetHeroModel starts with empty roots.
        heroCameraController.ResetCamera();
        DestroyModel();
    }

    /// <summary>
    /// 设置活动页签
    /// </summary>
    /// <param name="newIndex"></param>
    private void SetActiveTab(int newIndex)
    {
        // All three toggles are cleared first so that at most one ends up active; an index other
        // than the three page constants leaves none active but is still stored in _curTab.
        AttrTab.GetComponent<UIToggle>().mIsActive = false;
        SkillTab.GetComponent<UIToggle>().mIsActive = false;
        GroupTab.GetComponent<UIToggle>().mIsActive = false;

        _curTab = newIndex;

        if (newIndex == PAGE_ATTR)
        {
            AttrTab.GetComponent<UIToggle>().mIsActive = true;
        }
        else if (newIndex == PAGE_SKILL)
        {
            SkillTab.GetComponent<UIToggle>().mIsActive = true;
        }
        else if (newIndex == PAGE_GROUP)
        {
            GroupTab.GetComponent<UIToggle>().mIsActive = true;
        }
    }

    /// <summary>
    /// 删除模型
    /// </summary>
    private void DestroyModel()
    {
        // The fields are nulled after destruction so the null checks in PlayAnimation and
        // ResetHeroState skip the model.
        DestroyGo(_curHeroModel);
        _curHeroModel = null;

        DestroyGo(_curTarget);
        _curTarget = null;
    }

    /// <summary>
    /// 摧毁游戏对象
    /// </summary>
    /// <param name="go">游戏对象</param>
    private void DestroyGo(GameObject go)
    {
        if (go != null)
        {
            // DestroyImmediate removes the object within this call rather than at the end of the
            // frame.
            DestroyImmediate(go);
        }
    }

    /// <summary>
    /// 显示激活武将按钮
    /// </summary>
    /// <param name="state">武将状态</param>
    private void ShowChooseHero(int state)
    {
        // State 0 hides all three buttons, 1 shows only the upgrade button, and 2 shows the choose
        // and upgrade buttons; any other value leaves the buttons as they were. The inherit button
        // is hidden in every handled state.
        if (0 == state)
        {
            ChooseHeroBtn.SetActive(false);
            AdvBtn.SetActive(false);
            InheritBtn.SetActive(false);
        }
        else if (1 == state)
        {
            ChooseHeroBtn.SetActive(false);
            AdvBtn.SetActive(true);
            InheritBtn.SetActive(false);
        }
        else if (2 == state)
        {
            ChooseHeroBtn.SetActive(true);
            AdvBtn.SetActive(true);
            InheritBtn.SetActive(false);
        }
    }

    /// <summary>
    /// 设置武将模型
    /// </summary>
    /// <param name="curHeroMsg">武将静态信息</param>
    private void SetHeroModel(PBViewHero curHeroMsg)
    {
        // Stored first because the model-load callbacks and all skill methods read _curHeroMsg
        // instead of taking the hero as a parameter.
        _curHeroMsg = curHeroMsg;

        // Old models are removed before new ones are requested, so each load callback attaches its
        // model to an empty root.
        DestroyModel();

        // The hero config is keyed by both gid and star.
        PBWarriorConf conf = App.Instance.configMgr.GetHeroConf(curHeroMsg.gid, curHeroMsg.star);

        // CharMaker is handed the callback that places the loaded model; OnLoadHeroModel ignores
        // the result if this panel's object is inactive or the model is null.
        CharMaker charMaker = new CharMaker(conf, OnLoadHeroModel);

        charMaker.Make();

        // The target model is always built from the fixed _targetHeroGId with star 0, whichever
        // hero is shown.
        PBWarriorConf targetConf = App.Instance.configMgr.GetWarriorConf(_targetHeroGId, 0);

        CharMaker targetCharMaker = new CharMaker(targetConf, OnLoadTargetModel);

        targetCharMaker.Make();

        Name.text = App.Instance.TextMgr.GetMutiText(conf.nameId.ToString());

        // Levels are stored zero-based and shown one-based: a stored level 4 displays as Lv5.
        Lv.text = "Lv" + (curHeroMsg.level + 1).ToString();

        string appendtag = string.Empty;
        // A nonzero star is appended to the name with three leading spaces, e.g. star 2 adds "
        // +2"; star 0 adds nothing.
        if (curHeroMsg.star != 0)
        {
            appendtag = "   +" + curHeroMsg.star.ToString();
        }

        Name.text += appendtag;

        // Quality is zero-based as well, so quality 3 shows four stars.
        IconView.GetComponent<RichIconView>().SetStarCount(conf.hero.quality + 1, false);

        // 武将描述
        Desc.text = App.Instance.TextMgr.GetMutiText(conf.hero.descId);

        // The xp table is treated as cumulative: the cost of this level is the difference between
        // the entries for level and level - 1, scaled by the hero's expFactor, e.g. thresholds 300
        // and 500 with factor 1.5 give (500 - 300) * 1.5 = 300.
        PBHeroLevelConf nextLevelConf = App.Instance.configMgr.GetHeroLevelConf(curHeroMsg.level);
        PBHeroLevelConf preLevelConf = App.Instance.configMgr.GetHeroLevelConf(curHeroMsg.level - 1);
        float xpCost = 0;
        // When no entry is found for level - 1, the whole threshold of the current entry is used
        // as the cost.
        if (preLevelConf == null)
        {
            xpCost = nextLevelConf.xp * conf.hero.expFactor;
        }
        else
        {
            xpCost = (nextLevelConf.xp - preLevelConf.xp) * conf.hero.expFactor;
        }

        XpLabel.text = curHeroMsg.xp.ToString() + "/" + xpCost.ToString();

        // The bar fill is xp over cost, clamped to 1: 450 xp against a cost of 300 gives 1.5 and
        // is drawn as a full bar; a cost of 0 with positive xp gives infinity, which the clamp
        // also turns into a full bar.
        float xpScale = (float)curHeroMsg.xp / xpCost;

        if (xpScale > 1)
        {
            xpScale = 1.0f;
        }

        // Only the x scale changes, so the bar sprite shrinks horizontally while keeping its
        // height.
        Xp.transform.localScale = new Vector3(xpScale, 1.0f, 1.0f);

        // heroState 1 is the deployed state used throughout this class; only then is the battle
        // flag shown.
        if (1 == curHeroMsg.heroState)
        {
            BattleFlag.SetActive(true);
        }
        else
        {
            BattleFlag.SetActive(false);
        }
    }

    /// <summary>
    /// 显示英雄详细属性
    /// </summary>
    /// <param name="curHeroMsg">当前武将状态</param>
    private void ShowHeroInfoDetailAttr(PBViewHero curHeroMsg)
    {
        var dataSysEquip = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;

        PBWarriorConf conf = App.Instance.configMgr.GetHeroConf(curHeroMsg.gid, curHeroMsg.star);

        // The deployed army is rebuilt first so that a deployed hero's Warrior carries values that
        // depend on its teammates; a hero not found there is built on its own below.
        CreateAllVALRORIOHeroInfos();

        Warrior info = GetVALRORIOHero(curHeroMsg);

        // Null means the gid is not among the deployed heroes, so a single Warrior is made from
        // the hero's own equipment, gems and artifact.
        if (info == null)
        {
            HeroInfo heroInfo = CreateHeroInfo(curHeroMsg);

            info = ArmyHelper.CreateSingle(heroInfo);
        }

        // The detail frame's singleton fields are filled before the frame is activated.
        HeroAttrDetailFrame.Instance.HeroFinalProps = info.AbilityValues;
        HeroAttrDetailFrame.Instance.RangeOfGeneral = conf.attackRange;
        HeroAttrDetailFrame.Instance.currentHp = info.CurrHp;
        HeroAttrDetailFrame.Instance.ap = info.GetShowingAbility(AbilityType.ap);
        HeroAttrDetailFrame.Instance.att = info.Attack;
        HeroAttrDetailFrame.Instance.armor = info.GetShowingAbility(AbilityType.physicalArmor);

        App.Instance.GUIFrameMgr.Active(GUIFrameID.HeroAttrDetail);
    }

    /// <summary>
    /// 创建所有战斗单位
    /// </summary>
    private void CreateAllVALRORIOHeroInfos()
    {
        // Only heroes with heroState 1 are collected; with none deployed, CreateAll receives an
        // empty array.
        List<HeroInfo> forValrorioHeroInfoList = new List<HeroInfo>();

        DataSysUser dataSysUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;

        foreach (PBViewHero up in dataSysUser.user.heroes)
        {
            if (up.heroState == 1)
            {
                forValrorioHeroInfoList.Add(CreateHeroInfo(up));
            }
        }

        HeroInfo[] heroInfos = forValrorioHeroInfoList.ToArray();

        // _HeroInfos is replaced as a whole, so units from an earlier call are dropped.
        _HeroInfos = ArmyHelper.CreateAll(heroInfos);
    }

    /// <summary>
    /// 获取当前最新的战斗单位
    /// </summary>
    /// <param name="curHeroMsg">当前武将服务器信息</param>
    /// <returns>战斗单位</returns>
    private Warrior GetVALRORIOHero(PBViewHero curHeroMsg)
    {
        // Linear search by gid over the last built army; the first match wins and null is returned
        // when there is none.
        Warrior info = null;

        for (int i = 0; i < _HeroInfos.Length; i++)
        {
            if (_HeroInfos[i].TypeConfigID == curHeroMsg.gid)
            {
                info = _HeroInfos[i];
                break;
            }
        }

        return info;
    }

    /// <summary>
    /// 创建武将数据
    /// </summary>
    /// <param name="curHeroMsg">武将静态数据</param>
    /// <returns>武将数据</returns>
    private HeroInfo CreateHeroInfo(PBViewHero curHeroMsg)
    {
        // Equipment is packed into flat int arrays: equips holds a gid, level pair per equipped
        // slot, jewels holds triples of equipment gid, gem gid and gem level, and artifacts holds
        // one gid, level pair.
        HeroInfo heroInfo = new HeroInfo(curHeroMsg.gid, curHeroMsg.level, curHeroMsg.star);

        var dataSysEquip = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;

        List<int> equips = new List<int>();
        List<int> artifacts = new List<int>();
        List<int> jewels = new List<int>();

        // A slot id of 0 means nothing is equipped there; the order weapon, armet, left
        // decoration, right decoration, cloth fixes the order of pairs in equips.
        if (curHeroMsg.weaponId != 0)
        {
            PBViewEquip up = dataSysEquip.GetEquip(curHeroMsg.weaponId);

            equips.Add(up.gid);
            equips.Add(up.level);

            // Gem slots with a gid of 0 or below are skipped, so a piece with gems in slots 0 and
            // 2 adds two triples, e.g. [equipGid, gemA, lvA, equipGid, gemB, lvB].
            if (up.slot0Gid > 0)
            {
                jewels.Add(up.gid);
                jewels.Add(up.slot0Gid);
                jewels.Add(up.slot0Level);
            }

            if (up.slot1Gid > 0)
            {
                jewels.Add(up.gid);
                jewels.Add(up.slot1Gid);
                jewels.Add(up.slot1Level);
            }

            if (up.slot2Gid > 0)
            {
                jewels.Add(up.gid);
                jewels.Add(up.slot2Gid);
                jewels.Add(up.slot2Level);
            }

            if (up.slot3Gid > 0)
            {
                jewels.Add(up.gid);
                jewels.Add(up.slot3Gid);
                jewels.Add(up.slot3Level);
            }
        }

        // Same packing as the weapon, for the armet: one pair in equips and one triple in jewels
        // per filled gem slot.
        if (curHeroMsg.armetId != 0)
        {
            PBViewEquip pbViewEquip = dataSysEquip.GetEquip(curHeroMsg.armetId);

            equips.Add(pbViewEquip.gid);
            equips.Add(pbViewEquip.level);

            if (pbViewEquip.slot0Gid > 0)
            {
                jewels.Add(pbViewEquip.gid);
                jewels.Add(pbViewEquip.slot0Gid);
                jewels.Add(pbViewEquip.slot0Level);
            }

            if (pbViewEquip.slot1Gid > 0)
            {
                jewels.Add(pbViewEquip.gid);
                jewels.Add(pbViewEquip.slot1Gid);
                jewels.Add(pbViewEquip.slot1Level);
            }

            if (pbViewEquip.slot2Gid > 0)
            {
                jewels.Add(pbViewEquip.gid);
                jewels.Add(pbViewEquip.slot2Gid);
                jewels.Add(pbViewEquip.slot2Level);
            }

            if (pbViewEquip.slot3Gid > 0)
            {
                jewels.Add(pbViewEquip.gid);
                jewels.Add(pbViewEquip.slot3Gid);
                jewels.Add(pbViewEquip.slot3Level);
            }
        }

        // Same packing as the weapon, for the left decoration.
        if (curHeroMsg.decorationLeftId != 0)
        {
            PBViewEquip pbViewEquip = dataSysEquip.GetEquip(curHeroMsg.decorationLeftId);

            equips.Add(pbViewEquip.gid);
            equips.Add(pbViewEquip.level);

            if (pbViewEquip.slot0Gid > 0)
            {
                jewels.Add(pbViewEquip.gid);
                jewels.Add(pbViewEquip.slot0Gid);
                jewels.Add(pbViewEquip.slot0Level);
            }

            if (pbViewEquip.slot1Gid > 0)
            {
                jewels.Add(pbViewEquip.gid);
                jewels.Add(pbViewEquip.slot1Gid);
                jewels.Add(pbViewEquip.slot1Level);
            }

            if (pbViewEquip.slot2Gid > 0)
            {
                jewels.Add(pbViewEquip.gid);
                jewels.Add(pbViewEquip.slot2Gid);
                jewels.Add(pbViewEquip.slot2Level);
            }

            if (pbViewEquip.slot3Gid > 0)
            {
                jewels.Add(pbViewEquip.gid);
                jewels.Add(pbViewEquip.slot3Gid);
                jewels.Add(pbViewEquip.slot3Level);
            }
        }

        // Same packing as the weapon, for the right decoration.
        if (curHeroMsg.decorationRightId != 0)
        {
            PBViewEquip pbViewEquip = dataSysEquip.GetEquip(curHeroMsg.decorationRightId);

            equips.Add(pbViewEquip.gid);
            equips.Add(pbViewEquip.level);

            if (pbViewEquip.slot0Gid > 0)
            {
                jewels.Add(pbViewEquip.gid);
                jewels.Add(pbViewEquip.slot0Gid);
                jewels.Add(pbViewEquip.slot0Level);
            }

            if (pbViewEquip.slot1Gid > 0)
            {
                jewels.Add(pbViewEquip.gid);
                jewels.Add(pbViewEquip.slot1Gid);
                jewels.Add(pbViewEquip.slot1Level);
            }

            if (pbViewEquip.slot2Gid > 0)
            {
                jewels.Add(pbViewEquip.gid);
                jewels.Add(pbViewEquip.slot2Gid);
                jewels.Add(pbViewEquip.slot2Level);
            }

            if (pbViewEquip.slot3Gid > 0)
            {
                jewels.Add(pbViewEquip.gid);
                jewels.Add(pbViewEquip.slot3Gid);
                jewels.Add(pbViewEquip.slot3Level);
            }
        }

        // Same packing as the weapon, for the cloth.
        if (curHeroMsg.clothId != 0)
        {
            PBViewEquip pbViewEquip = dataSysEquip.GetEquip(curHeroMsg.clothId);

            equips.Add(pbViewEquip.gid);
            equips.Add(pbViewEquip.level);

            if (pbViewEquip.slot0Gid > 0)
            {
                jewels.Add(pbViewEquip.gid);
                jewels.Add(pbViewEquip.slot0Gid);
                jewels.Add(pbViewEquip.slot0Level);
            }

            if (pbViewEquip.slot1Gid > 0)
            {
                jewels.Add(pbViewEquip.gid);
                jewels.Add(pbViewEquip.slot1Gid);
                jewels.Add(pbViewEquip.slot1Level);
            }

            if (pbViewEquip.slot2Gid > 0)
            {
                jewels.Add(pbViewEquip.gid);
                jewels.Add(pbViewEquip.slot2Gid);
                jewels.Add(pbViewEquip.slot2Level);
            }

            if (pbViewEquip.slot3Gid > 0)
            {
                jewels.Add(pbViewEquip.gid);
                jewels.Add(pbViewEquip.slot3Gid);
                jewels.Add(pbViewEquip.slot3Level);
            }
        }

        // The artifact is read from the user data system rather than the item system and adds a
        // single gid, level pair.
        if (curHeroMsg.artifactId != 0)
        {
            PBViewHeroArtifact up = null;

            DataSysUser dataSysUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;

            up = dataSysUser.GetArtifactByID(curHeroMsg.artifactId);

            artifacts.Add(up.gid);
            artifacts.Add(up.level);
        }

        // With nothing equipped all three arrays are empty rather than null.
        heroInfo.equipDatas = equips.ToArray();
        heroInfo.artifactData = artifacts.ToArray();
        heroInfo.equipGemDatas = jewels.ToArray();

        return heroInfo;
    }

    /// <summary>
    /// 获取属性值
    /// </summary>
    /// <param name="at">属性类型</param>
    /// <param name="abilities">属性</param>
    /// <returns>属性值</returns>
    private int GetValue(AbilityType at, Ability[] abilities)
    {
        // Scans every entry without stopping, so if a type appears twice the last value wins; a
        // missing type yields 0. The float is truncated toward zero, e.g. 123.9 shows as 123.
        float r = 0;

        for (int i = 0; i < abilities.Length; i++)
        {
            if (at == abilities[i].type)
            {
                r = abilities[i].value;
            }
        }

        return (int)r;
    }

    /// <summary>
    /// 武将战力计算辅助方法
    /// </summary>
    /// <param name="index">武将index</param>
    /// <returns></returns>
    private int[] GetFriends(int index)
    {
        // The argument is matched against TypeConfigID; every unit in the last built army with a
        // different id is returned, in army order.
        List<int> friends = new List<int>();

        foreach (Warrior _data in _HeroInfos)
        {
            if (_data.TypeConfigID != index)
            {
                friends.Add(_data.TypeConfigID);
            }
        }

        return friends.ToArray();
    }

    /// <summary>
    /// 设置武将属性信息
    /// </summary>
    /// <param name="curHeroMsg">武将静态信息</param>
    private void SetHeroAttr(PBViewHero curHeroMsg)
    {
        // Marks the attribute tab current and returns the model to idle and the camera to its
        // default view before the labels are filled.
        _curTab = PAGE_ATTR;

        ResetHeroState();

        PBWarriorConf conf = App.Instance.configMgr.GetHeroConf(curHeroMsg.gid, curHeroMsg.star);

        DataSysItem dataSysItem = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;

        // 战斗属性
        if (curHeroMsg.heroState == 1)//是否已出战
        {
            // The whole deployed army is rebuilt so that this hero's stats and power include
            // effects from its teammates. GetVALRORIOHero then looks the hero up by gid.
            CreateAllVALRORIOHeroInfos();

            // After the rebuild, the hero is looked up by gid in the deployed army.
            Warrior heroInfo = GetVALRORIOHero(curHeroMsg);

            Ability[] ats = null;

            // Outside trial mode the decoration bonus is added through the logic scene manager; in
            // trial mode the raw ability values are shown.
            if (!HeroToBattleFrame.strThis.isTrial)
            {
                ats = App.Instance.LogicSceneMgr.GetAddDecorateAbility(heroInfo.AbilityValues);
            }
            else
            {
                ats = heroInfo.AbilityValues;
            }

            // The power is computed against the other deployed heroes as friends; GetFriends
            // leaves out the hero's own gid.
            float power = PowerRankManager.Instance.Compute(heroInfo.inf_, GetFriends(curHeroMsg.gid));

            // The float power is truncated to int for display, e.g. 1520.7 shows as 1520.
            BattlePower.text = ((int)power).ToString();
            Hp.text = GetValue(AbilityType.hp, ats).ToString();
            Atk.text = GetValue(AbilityType.attack, ats).ToString();
            Def.text = GetValue(AbilityType.physicalArmor, ats).ToString();
            Fq.text = GetValue(AbilityType.ap, ats).ToString();
            Mk.text = GetValue(AbilityType.magicArmor, ats).ToString();
            AtkDistance.text = conf.attackRange.ToString();
        }
        else//武将未参战
        {
            HeroInfo heroInfo = CreateHeroInfo(curHeroMsg);

            Warrior info = ArmyHelper.CreateSingle(heroInfo);

            Ability[] ats = info.AbilityValues;

            // Here the power is computed with a null friends list and shown with the float's own
            // formatting, unlike the truncated value in the deployed branch.
            BattlePower.text = PowerRankManager.Instance.Compute(info.inf_, null).ToString();
            Hp.text = GetValue(AbilityType.hp, ats).ToString();
            Atk.text = GetValue(AbilityType.attack, ats).ToString();
            Def.text = GetValue(AbilityType.physicalArmor, ats).ToString();
            Fq.text = GetValue(AbilityType.ap, ats).ToString();
            Mk.text = GetValue(AbilityType.magicArmor, ats).ToString();
            AtkDistance.text = conf.attackRange.ToString();
        }

        // 荣誉显示
        PBWarriorConf pbConf = App.Instance.configMgr.GetHeroConf(curHeroMsg);

        // Holds the soul counts read further down.
        DataSysWarrior dataSysHero = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;

        // Honor held is compared with the config's costHonor; the bar is hidden when that cost is
        // 0, which also keeps the division below from running on zero.
        float maxHonorCount = dataSysItem.GetCurHonorCount();

        float preHonoucCount = pbConf.hero.costHonor;

        if (0 != preHonoucCount)
        {
            HonorLabel.text = maxHonorCount.ToString() + "/" + preHonoucCount.ToString();

            // e.g. 30 held against a cost of 120 draws a quarter bar; holding more than the cost
            // is clamped to a full bar.
            float honorScale = maxHonorCount / preHonoucCount;

            if (honorScale > 1)
            {
                honorScale = 1.0f;
            }

            Honor.transform.localScale = new Vector3(honorScale, 1, 1);

            HonorBack.SetActive(true);
        }
        else
        {
            HonorBack.SetActive(false);
        }

        // The soul count is read from the warrior data system by the config's sfId; when no soul
        // entry exists the count stays 0.
        int soulIndex = pbConf.hero.sfId;

        float maxSoulCount = 0.0f;

        if (dataSysHero.GetSoul(soulIndex) != null)
        {
            maxSoulCount = dataSysHero.GetSoul(soulIndex).count;
        }

        float preSoulCount = pbConf.hero.evolveSfCount;

        // Same rule as honor: a required count of 0 hides the soul bar instead of dividing by it;
        // e.g. 5 of 20 draws a quarter bar.
        if (0 != preSoulCount)
        {
            SoulBack.SetActive(true);

            float soulScale = maxSoulCount / preSoulCount;

            if (soulScale > 1)
            {
                soulScale = 1.0f;
            }

            SoulLabel.text = maxSoulCount.ToString() + "/" + preSoulCount.ToString();

            Soul.transform.localScale = new Vector3(soulScale, 1, 1);
        }
        else
        {
            SoulBack.SetActive(false);
        }
    }

    /// <summary>
    /// 武将晋级
    /// </summary>
    /// <param name="curHeroMsg">升级武将</param>
    private void HeroAdv(PBViewHero curHeroMsg)
    {
        // Checks run in the order level, honor, soul; the first one that fails shows its message
        // and returns, and only when all pass is the evolve request sent.
        PBWarriorConf conf = App.Instance.configMgr.GetHeroConf(curHeroMsg.gid, curHeroMsg.star);

        // Both sides are zero-based, so the message adds 1: an evolveLevel of 9 asks for level 10.
        if (curHeroMsg.level < conf.hero.evolveLevel)
        {
            UICommon.ShowMessageBox(string.Format(App.Instance.TextMgr.GetMutiText("hero_evolve_need_hero_level"), conf.hero.evolveLevel + 1));
            return;
        }

        DataSysItem dataSysItem = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;

        int maxHonorCount = dataSysItem.GetCurHonorCount();

        int preHonoucCount = conf.hero.costHonor;

        if (maxHonorCount < preHonoucCount)
        {
            UICommon.ShowMessageBox(App.Instance.TextMgr.GetMutiText("text_415"));
            return;
        }

        // The soul id comes from the config found with the hero message itself, while the required
        // count below comes from conf.
        PBWarriorConf pbConf = App.Instance.configMgr.GetHeroConf(curHeroMsg);

        DataSysWarrior dataSysHero = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;

        int soulIndex = pbConf.hero.sfId;

        int maxSoulCount = 0;

        if (dataSysHero.GetSoul(soulIndex) != null)
        {
            maxSoulCount = dataSysHero.GetSoul(soulIndex).count;
        }

        int preSoulCount = conf.hero.evolveSfCount;

        if (maxSoulCount < preSoulCount)
        {
            UICommon.ShowMessageBox(App.Instance.TextMgr.GetMutiText("text_416"));
            return;
        }

        // heroId is set on the confirm frame's static field before sending, and the request asks
        // for one star above the current one, e.g. star 2 requests 3.
        HeroEvolveConformFrame.heroId = curHeroMsg.id;
        Http_HeroManagemnet_Sender.SendHeroEvolveRequest(pbConf.hero.sfId, curHeroMsg.star + 1);
    }

    /// <summary>
    /// 获得技能解锁等级
    /// </summary>
    /// <param name="heroGid">武将Gid</param>
    /// <param name="skillGid">技能Gid</param>
    /// <returns></returns>
    int GetSkillUnlockGrade(int heroGid, int skillGid)
    {
        // skillinfo is read as a flat list of triples whose first entry is a skill gid and whose
        // third is the unlock grade; the middle entry is not read here. A gid that is not found
        // returns 0.
        int grade = 0;

        PBHeroSkillConf pBHeroSkillConf = App.Instance.configMgr.GetHeroSkillConf(heroGid);

        // Steps by 3 so that only the first entry of each triple is compared with the skill gid.
        for (int i = 0; i < pBHeroSkillConf.skillinfo.Count; i = i + 3)
        {
            if (skillGid == pBHeroSkillConf.skillinfo[i])
            {
                grade = pBHeroSkillConf.skillinfo[i + 2];
                break;
            }
        }

        return grade;
    }

    /// <summary>
    /// 武将技能升级
    /// </summary>
    /// <param name="curSkill">技能信息</param>
    private void UpdateSkill(int curSkill)
    {
        // Every highlight is cleared first so only the chosen slot's highlight stays on; a slot
        // number outside 1 to 4 just clears them all.
        Hit1.gameObject.SetActive(false);
        Hit2.gameObject.SetActive(false);
        Hit3.gameObject.SetActive(false);
        Hit4.gameObject.SetActive(false);

        if (curSkill == 1)
        {
            // ShowSkill1 runs before the labels are filled; it only plays something when the skill
            // tab is current and the skill is unlocked.
            ShowSkill1();
            Hit1.gameObject.SetActive(true);

            PBSkillConf pBSkillConf = App.Instance.configMgr.GetSkillConf(_curHeroMsg.skill1Gid);

            Icon1.spriteName = pBSkillConf.icon;

            // Skill levels are zero-based with -1 meaning locked: level 0 shows Lv1, with Lv2 as
            // the next level.
            LvSkill.text = "Lv" + (_curHeroMsg.skill1Level + 1).ToString();
            LvNextSkill.text = "Lv" + (_curHeroMsg.skill1Level + 2).ToString();

            NameSkill.text = App.Instance.TextMgr.GetMutiText(pBSkillConf.nameId);

            DescSkill.text = pBSkillConf.GetDescription(_curHeroMsg.skill1Level);
            NextDescSkill.text = pBSkillConf.GetDescription(_curHeroMsg.skill1Level + 1);

            // An unlocked skill shows the cost stored in the levelConfs entry at its current
            // level, e.g. level 2 reads levelConfs[2].
            if (_curHeroMsg.skill1Level != -1)//已解锁
            {
                NeedLv.gameObject.SetActive(false);
                UpgradeGroup.SetActive(true);
                Gold.text = pBSkillConf.levelConfs[_curHeroMsg.skill1Level].costGold.ToString();
                SkillFrag.text = pBSkillConf.levelConfs[_curHeroMsg.skill1Level].costItemCount.ToString();
            }
            else if (_curHeroMsg.skill1Gid > 0)//已获得但未解锁
            {
                // A locked skill the hero owns overrides the labels set above (which for -1 would
                // read Lv0 and Lv1) and the descriptions with those of levels 0 and 1, and swaps
                // the cost group for the unlock-level text.
                LvSkill.text = "Lv1";
                LvNextSkill.text = "Lv2";

                DescSkill.text = pBSkillConf.GetDescription(0);
                NextDescSkill.text = pBSkillConf.GetDescription(1);

                string text = App.Instance.TextMgr.GetMutiText("text_363");
                // The {0} placeholder in the localized text is replaced with the unlock grade from
                // GetSkillUnlockGrade.
                text = text.Replace("{0}", GetSkillUnlockGrade(_curHeroMsg.gid,_curHeroMsg.skill1Gid).ToString());
                NeedLv.gameObject.SetActive(true);
                NeedLv.text = text;
                UpgradeGroup.SetActive(false);
            }
        }
        else if (curSkill == 2)
        {
            // Same flow as slot 1, for skill 2.
            ShowSkill2();
            Hit2.gameObject.SetActive(true);
            PBSkillConf pBSkillConf = App.Instance.configMgr.GetSkillConf(_curHeroMsg.skill2Gid);

            Icon2.spriteName = pBSkillConf.icon;

            LvSkill.text = "Lv" + (_curHeroMsg.skill2Level + 1).ToString();
            LvNextSkill.text = "Lv" + (_curHeroMsg.skill2Level + 2).ToString();

            NameSkill.text = App.Instance.TextMgr.GetMutiText(pBSkillConf.nameId);

            DescSkill.text = pBSkillConf.GetDescription(_curHeroMsg.skill2Level);
            NextDescSkill.text = pBSkillConf.GetDescription(_curHeroMsg.skill2Level + 1);

            if (_curHeroMsg.skill2Level != -1)
            {
                NeedLv.gameObject.SetActive(false);
                UpgradeGroup.SetActive(true);
                Gold.text = pBSkillConf.levelConfs[_curHeroMsg.skill2Level].costGold.ToString();
                SkillFrag.text = pBSkillConf.levelConfs[_curHeroMsg.skill2Level].costItemCount.ToString();
            }
            else if (_curHeroMsg.skill2Gid > 0)//已获得但未解锁
            {
                LvSkill.text = "Lv1";
                LvNextSkill.text = "Lv2";

                DescSkill.text = pBSkillConf.GetDescription(0);
                NextDescSkill.text = pBSkillConf.GetDescription(1);

                string text = App.Instance.TextMgr.GetMutiText("text_363");
                text = text.Replace("{0}", GetSkillUnlockGrade(_curHeroMsg.gid, _curHeroMsg.skill2Gid).ToString());
                NeedLv.gameObject.SetActive(true);
                NeedLv.text = text;
                UpgradeGroup.SetActive(false);
            }
        }
        else if (curSkill == 3)
        {
            // Same flow as slot 1, for skill 3.
            ShowSkill3();
            Hit3.gameObject.SetActive(true);
            PBSkillConf pBSkillConf = App.Instance.configMgr.GetSkillConf(_curHeroMsg.skill3Gid);

            Icon3.spriteName = pBSkillConf.icon;

            LvSkill.text = "Lv" + (_curHeroMsg.skill3Level + 1).ToString();
            LvNextSkill.text = "Lv" + (_curHeroMsg.skill3Level + 2).ToString();

            NameSkill.text = App.Instance.TextMgr.GetMutiText(pBSkillConf.nameId);

            DescSkill.text = pBSkillConf.GetDescription(_curHeroMsg.skill3Level);
            NextDescSkill.text = pBSkillConf.GetDescription(_curHeroMsg.skill3Level + 1);

            if (_curHeroMsg.skill3Level != -1)
            {
                NeedLv.gameObject.SetActive(false);
                UpgradeGroup.SetActive(true);
                Gold.text = pBSkillConf.levelConfs[_curHeroMsg.skill3Level].costGold.ToString();
                SkillFrag.text = pBSkillConf.levelConfs[_curHeroMsg.skill3Level].costItemCount.ToString();
            }
            else if (_curHeroMsg.skill3Gid > 0)//已获得但未解锁
            {
                LvSkill.text = "Lv1";
                LvNextSkill.text = "Lv2";

                DescSkill.text = pBSkillConf.GetDescription(0);
                NextDescSkill.text = pBSkillConf.GetDescription(1);

                string text = App.Instance.TextMgr.GetMutiText("text_363");
                text = text.Replace("{0}", GetSkillUnlockGrade(_curHeroMsg.gid, _curHeroMsg.skill3Gid).ToString());
                NeedLv.gameObject.SetActive(true);
                NeedLv.text = text;
                UpgradeGroup.SetActive(false);
            }
        }
        else if (curSkill == 4)
        {
            // Same flow as slot 1, for skill 4.
            ShowSkill4();
            Hit4.gameObject.SetActive(true);
            PBSkillConf pBSkillConf = App.Instance.configMgr.GetSkillConf(_curHeroMsg.skill4Gid);

            Icon4.spriteName = pBSkillConf.icon;

            LvSkill.text = "Lv" + (_curHeroMsg.skill4Level + 1).ToString();
            LvNextSkill.text = "Lv" + (_curHeroMsg.skill4Level + 2).ToString();

            NameSkill.text = App.Instance.TextMgr.GetMutiText(pBSkillConf.nameId);

            DescSkill.text = pBSkillConf.GetDescription(_curHeroMsg.skill4Level);
            NextDescSkill.text = pBSkillConf.GetDescription(_curHeroMsg.skill4Level + 1);

            if (_curHeroMsg.skill4Level != -1)
            {
                NeedLv.gameObject.SetActive(false);
                UpgradeGroup.SetActive(true);
                Gold.text = pBSkillConf.levelConfs[_curHeroMsg.skill4Level].costGold.ToString();
                SkillFrag.text = pBSkillConf.levelConfs[_curHeroMsg.skill4Level].costItemCount.ToString();
            }
            else if (_curHeroMsg.skill4Gid > 0)//已获得但未解锁
            {
                LvSkill.text = "Lv1";
                LvNextSkill.text = "Lv2";

                DescSkill.text = pBSkillConf.GetDescription(0);
                NextDescSkill.text = pBSkillConf.GetDescription(1);

                string text = App.Instance.TextMgr.GetMutiText("text_363");
                text = text.Replace("{0}", GetSkillUnlockGrade(_curHeroMsg.gid, _curHeroMsg.skill4Gid).ToString());
                NeedLv.gameObject.SetActive(true);
                NeedLv.text = text;
                UpgradeGroup.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 设置武将技能信息
    /// </summary>
    /// <param name="curHeroMsg">武将静态信息</param>
    private void SetHeroSkill(PBViewHero curHeroMsg)
    {
        // A lingering play effect from PlayAnimation is destroyed and the shadow it hid is shown
        // again at once, without waiting for the pending Invoke.
        if (null != _effectEffect)
        {
            Destroy(_effectEffect);
            _effectEffect = null;

            ShowShadow();
        }

        // Set before ShowSkill1 at the end, because ShowSkill returns early unless the skill tab
        // is current.
        _curTab = PAGE_SKILL;

        // 技能
        if (curHeroMsg.skill1Gid > 0)
        {
            Skill1.SetActive(true);
            PBSkillConf skillConf = App.Instance.configMgr.GetSkillConf(curHeroMsg.skill1Gid);

            Icon1.spriteName = skillConf.icon;

            if (curHeroMsg.skill1Level == -1)
            {
                // Locked skills (level -1) are dimmed to a 30% grey; unlocked ones are drawn
                // untinted.
                Icon1.color = new Color(0.3f, 0.3f, 0.3f);
            }
            else
            {
                Icon1.color = Color.white;
            }
        }
        else
        {
            // A gid of 0 or below hides the slot entirely.
            Skill1.SetActive(false);
        }

        if (curHeroMsg.skill2Gid > 0)
        {
            Skill2.SetActive(true);
            PBSkillConf skillConf = App.Instance.configMgr.GetSkillConf(curHeroMsg.skill2Gid);

            Icon2.spriteName = skillConf.icon;

            if (curHeroMsg.skill2Level == -1)
            {
                Icon2.color = new Color(0.3f, 0.3f, 0.3f);
            }
            else
            {
                Icon2.color = Color.white;
            }
        }
        else
        {
            Skill2.SetActive(false);
        }

        if (curHeroMsg.skill3Gid > 0)
        {
            Skill3.SetActive(true);
            PBSkillConf skillConf = App.Instance.configMgr.GetSkillConf(curHeroMsg.skill3Gid);

            Icon3.spriteName = skillConf.icon;

            if (curHeroMsg.skill3Level == -1)
            {
                Icon3.color = new Color(0.3f, 0.3f, 0.3f);
            }
            else
            {
                Icon3.color = Color.white;
            }
        }
        else
        {
            Skill3.SetActive(false);
        }

        if (curHeroMsg.skill4Gid > 0)
        {
            Skill4.SetActive(true);
            PBSkillConf skillConf = App.Instance.configMgr.GetSkillConf(curHeroMsg.skill4Gid);

            Icon4.spriteName = skillConf.icon;

            if (curHeroMsg.skill4Level == -1)
            {
                Icon4.color = new Color(0.3f, 0.3f, 0.3f);
            }
            else
            {
                Icon4.color = Color.white;
            }
        }
        else
        {
            Skill4.SetActive(false);
        }

        // Tries to demonstrate the first skill as the tab opens; it plays only if slot 1 is owned
        // and unlocked.
        ShowSkill1();
    }

    /// <summary>
    /// 设置武将组合信息
    /// </summary>
    /// <param name="curHeroMsg">当前武将信息</param>
    private void SetHeroGroup(PBViewHero curHeroMsg)
    {
        // Same effect cleanup as SetHeroSkill, so a play effect does not linger on the group tab.
        if (null != _effectEffect)
        {
            Destroy(_effectEffect);
            _effectEffect = null;

            ShowShadow();
        }

        _curTab = PAGE_GROUP;

        ResetHeroState();

        // Old entries are removed before building, since AddComponentItems keys the dictionary by
        // gid and Dictionary.Add throws on a repeated key.
        ClearComponentItems();

        PBWarriorConf conf = App.Instance.configMgr.GetHeroConf(curHeroMsg.gid, curHeroMsg.star);

        // Entries come from compositeId first and then teamid; a gid that appears in both lists,
        // or twice in one, makes Add throw.
        foreach (int itemInt in conf.hero.compositeId)
        {
            AddComponentItems(itemInt);
        }

        foreach (int itemInt in conf.hero.teamid)
        {
            AddComponentItems(itemInt);
        }
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, while the dictionary is cleared at once.
    /// </summary>
    void ClearComponentItems()
    {
        if (ComponentItems.Count != 0)
        {
            foreach (GameObject go in ComponentItems.Values)
            {
                Destroy(go);
            }
        }

        ComponentItems.Clear();
    }

    /// <summary>
    /// Clones the template, activates the clone, parents it under the grid with zero position and
    /// unit scale, then asks it to initialise itself with the gid through SendMessage.
    /// </summary>
    void AddComponentItems(int heroGid)
    {
        GameObject go = Instantiate(ComponentItem) as GameObject;

        go.SetActive(true);

        go.transform.parent = GridComponentItem.transform;

        go.transform.localPosition = Vector3.zero;

        go.transform.localScale = Vector3.one;

        // SendMessage with default options logs an error if no component on the clone has an
        // InitComponentItem method.
        go.SendMessage("InitComponentItem", heroGid);

        UIGrid uIGrid = GridComponentItem.GetComponent<UIGrid>();

        // repositionNow asks the grid to lay out its children again so the new entry takes its
        // place.
        uIGrid.repositionNow = true;

        ComponentItems.Add(heroGid, go);
    }

    /// <summary>
    /// 加载目标武将GameOjbect
    /// </summary>
    /// <param name="go"></param>
    void OnLoadTargetModel(GameObject go)
    {
        // A model that arrives while the panel's own object is inactive, or a null one, is ignored
        // and never stored in _curTarget.
        if (!this.gameObject.activeSelf)
        {
            return;
        }

        if (go == null)
        {
            return;
        }

        _curTarget = go;
        go.transform.parent = TargetRoot.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        // The root and every skinned mesh child are moved to the HeroInfo layer; other child
        // objects keep their layers.
        go.layer = LayerMask.NameToLayer("HeroInfo");

        foreach (SkinnedMeshRenderer smr in go.GetComponentsInChildren<SkinnedMeshRenderer>())
        {
            if (null != smr)
            {
                smr.gameObject.layer = LayerMask.NameToLayer("HeroInfo");
            }
        }

        // The target is scaled by 1.5 and the shadow set to a fixed 10 by 10 footprint;
        // OnLoadHeroModel also sets the shadow size, so whichever callback runs last decides it.
        Vector3 localScale = go.transform.localScale * 1.5f;
        go.transform.localScale = localScale;

        Shadow.transform.localScale = new Vector3(10.0f, 1.0f, 10.0f);

        // HitEffectPlayer and a WarriorComp for the fixed target gid are attached here.
        go.AddComponent<HitEffectPlayer>();

        WarriorComp wc = go.AddComponent<WarriorComp>();
        wc.gid = _targetHeroGId;
        wc.conf = App.Instance.configMgr.GetWarriorConf(_targetHeroGId, 0);
    }

    /// <summary>
    /// 加载武将GameOjbect
    /// </summary>
    /// <param name="go"></param>
    void OnLoadHeroModel(GameObject go)
    {
        // Same guard as the target callback: the model is dropped when this panel's object is
        // inactive or the model is null.
        if (!this.gameObject.activeSelf)
        {
            return;
        }

        if (go == null)
        {
            return;
        }

        _curHeroModel = go;
        go.transform.parent = HeroRoot.transform;
        go.transform.localPosition = Vector3.zero;
        // Turns the model 90 degrees about y inside HeroRoot; HeroRoot itself is turned below by
        // the config's uiDirection minus 90.
        go.transform.localRotation = Quaternion.Euler(new Vector3(0, 90, 0));
        go.layer = LayerMask.NameToLayer("HeroInfo");

        WarriorComp wc = go.AddComponent<WarriorComp>();
        go.AddComponent<HitEffectPlayer>();
        wc.gid = _targetHeroGId;
        wc.conf = App.Instance.configMgr.GetWarriorConf(_targetHeroGId, 0);

        foreach (SkinnedMeshRenderer smr in go.GetComponentsInChildren<SkinnedMeshRenderer>())
        {
            if (null != smr)
            {
                // The renderer's own copy is edited, so other models using the material keep it.
                Material material = smr.material;
                // Each skinned mesh gets the self-illuminated diffuse shader with a 60% grey tint.
                material.shader = Shader.Find("Self-Illumin/Diffuse");
                material.color = new Color(0.6f, 0.6f, 0.6f, 1.0f);
                smr.gameObject.layer = LayerMask.NameToLayer("HeroInfo");
            }
        }

        // The config is looked up again from _curHeroMsg, which SetHeroModel stored before the
        // load was requested.
        PBWarriorConf pBWarriorConf = App.Instance.configMgr.GetHeroConf(_curHeroMsg.gid, _curHeroMsg.star);
             
        // The scale combines the fixed 1.5 with the config's uiSize, e.g. a base scale of 1 and
        // uiSize 0.8 gives 1.2; the shadow uses four times shadowX and shadowY.
        Vector3 localScale = go.transform.localScale * 1.5f;
        localScale *= pBWarriorConf.uiSize;
        go.transform.localScale = localScale;
        Shadow.transform.localScale = new Vector3(pBWarriorConf.shadowX * 4, 1, pBWarriorConf.shadowY * 4);
        // e.g. uiDirection 180 turns HeroRoot to 90 degrees; Drag later rotates the same root from
        // there.
        HeroRoot.transform.rotation = Quaternion.Euler(0, pBWarriorConf.uiDirection - 90, 0);
        heroCameraController.UpdateCameraViewport();
    }

    /// <summary>
    /// 拖拽
    /// </summary>
    /// <param name="delta"></param>
    void Drag(Vector2 delta)
    {
        // The horizontal drag delta is applied as a negated rotation in degrees about the root's
        // own up axis; vertical movement is ignored.
        HeroRoot.transform.Rotate(Vector3.up, -delta.x);
    }

    /// <summary>
    /// Starts only while idle is playing, so a request during another animation is ignored; the
    /// requested clip then plays and idle is queued after it.
    /// </summary>
    void PlayAnimation(string animationName)
    {
        if (null != _curHeroModel)
        {
            Animation ani = _curHeroModel.GetComponent<Animation>();

            if (!ani.IsPlaying("idle"))
            {
                return;
            }

            ani.Play(animationName);
            ani.PlayQueued("idle");

            // For the clip named play, the warrior config's playEffect prefab, if any, is spawned
            // at HeroRoot and the shadow is hidden for the length of that clip.
            if (animationName.Equals("play"))
            {
                var wconf = App.Instance.configMgr.GetHeroConf(_curHeroMsg.gid, _curHeroMsg.star);

                if (wconf != null)
                {
                    var wwconf = App.Instance.configMgr.GetWarriorConf(wconf.gid, 0);

                    if (!string.IsNullOrEmpty(wwconf.playEffect))
                    {
                        _effectEffect = Instantiate(Resources.Load(wwconf.playEffect)) as GameObject;
                        _effectEffect.transform.position = HeroRoot.transform.position;
                        Deleter deleter = _effectEffect.AddComponent<Deleter>();

                        Shadow.SetActive(false);
                        // Invoke calls ShowShadow by name after the play clip's length in seconds;
                        // SetHeroSkill and SetHeroGroup restore it earlier when they clear the
                        // effect.
                        Invoke("ShowShadow", ani["play"].length);
                    }
                }
            }
        }
    }

    void ShowShadow()
    {
        Shadow.SetActive(true);
    }

    /// <summary>
    /// Returns the model to idle and resets the camera; with no model only the camera is reset.
    /// </summary>
    void ResetHeroState()
    {
        if (null != _curHeroModel)
        {
            _curHeroModel.animation.Play("idle");
        }

        heroCameraController.ResetCamera();
    }

    /// <summary>
    /// Plays only for an owned skill (gid above 0) that is unlocked (level not -1); ShowSkill then
    /// also requires the skill tab.
    /// </summary>
    public void ShowSkill1()
    {
        Logger.Log("ShowSkill1");
        if (_curHeroMsg.skill1Gid > 0 && _curHeroMsg.skill1Level != -1)
        {
            ShowSkill(_curHeroMsg.skill1Gid);
        }
    }

    /// <summary>
    /// Same checks as ShowSkill1, for slot 2.
    /// </summary>
    public void ShowSkill2()
    {
        if (_curHeroMsg.skill2Gid > 0 && _curHeroMsg.skill2Level != -1)
        {
            ShowSkill(_curHeroMsg.skill2Gid);
        }
    }

    /// <summary>
    /// Same checks as ShowSkill1, for slot 3.
    /// </summary>
    public void ShowSkill3()
    {
        if (_curHeroMsg.skill3Gid > 0 && _curHeroMsg.skill3Level != -1)
        {
            ShowSkill(_curHeroMsg.skill3Gid);
        }
    }

    /// <summary>
    /// Same checks as ShowSkill1, for slot 4.
    /// </summary>
    public void ShowSkill4()
    {
        if (_curHeroMsg.skill4Gid > 0 && _curHeroMsg.skill4Level != -1)
        {
            ShowSkill(_curHeroMsg.skill4Gid);
        }
    }

    /// <summary>
    /// When the camera is not yet in its skill view, the transfer starts after 0.1 s and the skill
    /// plays after 2 s; otherwise it plays at once. Quick repeated calls each schedule their own
    /// pair of Invokes, and each delayed play uses whatever _curSkill holds when it fires.
    /// </summary>
    void ShowSkill(int skillGid)
    {
        if (_curTab != PAGE_SKILL)
        {
            return;
        }

        _curSkill = skillGid;

        if (!heroCameraController.IzOn)
        {
            Invoke("StartTransferInvoke", 0.1f);
            Invoke("ShowSkillWithoutTrans", 2.0f);
        }
        else
        {
            ShowSkillWithoutTrans();
        }
    }

    /// <summary>
    /// Exists so that StartTransfer can be scheduled by name through Invoke.
    /// </summary>
    void StartTransferInvoke()
    {
        heroCameraController.StartTransfer();
    }

    void ShowSkillWithoutTrans()
    {
        // Plays only when a skill is chosen, the camera has reached its skill view, and no
        // StartEffectPlayer is attached to the hero model; while any is attached, further plays
        // are skipped.
        if (_curSkill != -1 && heroCameraController.IzOn && _curHeroModel.GetComponents<StartEffectPlayer>().Length == 0)
        {
            PBSkillConf skillConf = App.Instance.configMgr.GetSkillConf(_curSkill);

            // The config's trigger enum is converted by name, ignoring case, into
            // SpellConfig.TriggerType; passive skills are not played.
            SpellConfig.TriggerType triggerType = (SpellConfig.TriggerType)System.Enum.Parse(typeof(SpellConfig.TriggerType), skillConf.triggerTypeEnum.ToString(), true);

            if (triggerType == SpellConfig.TriggerType.passive)
            {
                return;
            }

            // The target is set to idle and HeroRoot turned to 90 degrees over one second as the
            // skill starts.
            _curTarget.animation.Play("idle");
            iTween.RotateTo(HeroRoot, new Vector3(0, 90, 0), 1);

            // An existing SkillPlayer is reused; one is added only if the model has none.
            SkillPlayer player = _curHeroModel.GetComponent<SkillPlayer>();

            if (player == null)
            {
                player = _curHeroModel.AddComponent<SkillPlayer>();
            }

            player.StartSkill(skillConf, _curTarget, false);

            // One StartEffectPlayer is added per effect detail entry, each given the hero config's
            // shadowY; these are the components the check above looks for.
            foreach (PBSkillEffectDetailConf detailConf in skillConf.effectDetailList)
            {
                StartEffectPlayer p = _curHeroModel.AddComponent<StartEffectPlayer>();
                p.Execute(null, detailConf, _curHeroModel, true, App.Instance.configMgr.GetHeroConf(_curHeroMsg.gid, _curHeroMsg.star).shadowY);
            }
        }
    }
}
