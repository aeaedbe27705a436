/*
 * Runs a hero panel for picking heroes for battle. It fills NGUI grids with hero, hero-group and
 * model items. For the chosen hero it fills labels for stats, battle power, composite and team
 * bonuses, equipment slots and the artifact. Stats come from building a HeroInfo record (hero plus
 * equipment, gem and artifact data) for every hero whose heroState is 1, turning the records into
 * Warrior objects through ArmyHelper, then finding the chosen hero's Warrior by config id. Almost
 * every lookup branches on HeroToBattleFrame.strThis.isTrial: trial mode reads heroes, equipment
 * and artifacts from lists on HeroToBattleFrame, and normal mode reads them from the user and item
 * data systems. The 3D model is built only after the mesh, animation and texture load callbacks
 * have all reported success while this object is active.
 */
using UnityEngine;
using System.Collections.Generic;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using VALRORIO;
using VALRORIO.Utils;
using VALRORIO.Data;
using VALRORIO.Highlord;


public class HeroToBattleFrameWrapper : MonoBehaviour
{
    /// <summary>
    /// Group items keyed by the hero they were built from; AddHeroGroupObjs adds to it and
    /// ClearHeroGroupObjs destroys the values and empties it.
    /// </summary>
    public Dictionary<PBViewHero, GameObject> HeroGroupObjs = new Dictionary<PBViewHero, GameObject>();
    /// <summary>
    /// Model items keyed by hero; entries are added by AddHeroModelObjs and destroyed by
    /// ClearHeroModelObjs.
    /// </summary>
    public Dictionary<PBViewHero, GameObject> HeroModelObjs = new Dictionary<PBViewHero, GameObject>();
    /// <summary>
    /// Battle hero list items keyed by their BattleHeroInfo. SetHeroSelected walks these keys to
    /// move the selection flag and redraw each item.
    /// </summary>
    public Dictionary<BattleHeroInfo, GameObject> HeroObjs = new Dictionary<BattleHeroInfo, GameObject>();
    /// <summary>
    /// Warriors built from every hero with heroState 1. It starts as a one-slot array, so
    /// CreateAllVALRORIOHeroInfos must run before GetVALRORIOHero, GetFriends or GetBattlePowerAll
    /// read it; SetHeroData and ShowHeroDetailAttr keep that order.
    /// </summary>
    private Warrior[] m_Warriors = new Warrior[1];

    public UISprite ArmetAdd;
    public UISprite ArtifactAdd;
    public UISprite DecorationLeftAdd;
    public UISprite DecorationRightAdd;
    public UISprite ClothAdd;
    public UISprite WeaponAdd;
    public UISprite Armet;
    public UILabel ArmetLv;
    public UISprite ArmetQuality;
    public UISprite ArmetQualityBack;
    public UISprite Artifact;
    public UIAtlas ArtifactAtlas;
    public UILabel ArtifactLv;
    public UISprite ArtifactQuality;
    public UISprite ArtifactQualityBack;
    public UILabel Atk;
    public UILabel AtkDistance;
    public UILabel BattlePower;
    public UILabel BattlePowerAll;
    public GameObject ChangeHeroBtn;
    public UISprite Cloths;
    public UILabel ClothsLv;
    public UISprite ClothsQuality;
    public UISprite ClothsQualityBack;
    public UISprite DecorationLeft;
    public UILabel DecorationLeftLv;
    public UISprite DecorationLeftQuality;
    public UISprite DecorationLeftQualityBack;
    public UISprite DecorationRight;
    public UILabel DecorationRightLv;
    public UISprite DecorationRightQuality;
    public UISprite DecorationRightQualityBack;
    public UILabel Def;
    public UILabel Desc;
    public UIAtlas EquipAtlas;
    public UILabel Fq;
    public GameObject Grid;
    public GameObject GridHeroGroup;
    public GameObject HeroAttr;
    public UILabel HeroCom1;
    public UILabel HeroCom2;
    public UILabel HeroCom3;
    public UILabel HeroCom4;
    public GameObject HeroDesc;
    public GameObject HeroEquip;
    public GameObject HeroGroupDesc;
    public GameObject HeroGroupItem;
    public GameObject HeroItem;
    public GameObject HeroModel;
    public GameObject HeroModelItem;
    public GameObject HeroModelPanel;
    public GameObject HeroRoot;
    public UILabel Hp;
    public GameObject IconView;

    public GameObject IconViewArmet;
    public GameObject IconViewArt;
    public GameObject IconViewCloths;
    public GameObject IconViewDL;
    public GameObject IconViewDR;
    public GameObject IconViewWeapon;
    public UILabel Lv;
    public UILabel Mk;
    public GameObject ModelGrid;
    public UILabel Name;
    public UISprite Weapon;
    public UILabel WeaponLv;
    public UISprite WeaponQuality;
    public UISprite WeaponQualityBack;

    /// <summary>
    /// Releases the material instance that ResReadyNotify took from the hero's SkinnedMeshRenderer,
    /// then clears the field so it is not destroyed twice.
    /// </summary>
    private void OnDestory()
    {
        if (m_renderMaterial != null)
        {
            DestroyImmediate(m_renderMaterial);
            m_renderMaterial = null;
        }
    }

    /// <summary>
    /// Switches the panel between group view (flag true) and single-hero view (flag false), and
    /// mirrors the choice in HeroToBattleFrame.strThis.isChangeHeroGroup. Widgets are hidden by
    /// scaling to zero rather than by SetActive, so they stay active while invisible.
    /// </summary>
    private void ShowGroup(bool flag)
    {
        if (flag)
        {
            // Keeps the shared frame's flag in step with what is shown, since other code reads
            // isChangeHeroGroup instead of looking at these scales.
            HeroToBattleFrame.strThis.isChangeHeroGroup = true;

            HeroAttr.transform.localScale = Vector3.zero;
            HeroDesc.transform.localScale = Vector3.zero;
            HeroModel.transform.localScale = Vector3.zero;
            HeroEquip.transform.localScale = Vector3.zero;
            HeroModelPanel.transform.localScale = Vector3.zero;

            ChangeHeroBtn.transform.localScale = Vector3.zero;

            // The group description is the only widget that is visible in group view and hidden in
            // hero view.
            HeroGroupDesc.transform.localScale = Vector3.one;
        }
        else
        {
            HeroToBattleFrame.strThis.isChangeHeroGroup = false;

            HeroAttr.transform.localScale = Vector3.one;
            HeroDesc.transform.localScale = Vector3.one;
            HeroModel.transform.localScale = Vector3.one;
            HeroEquip.transform.localScale = Vector3.one;
            HeroModelPanel.transform.localScale = Vector3.one;

            ChangeHeroBtn.transform.localScale = Vector3.one;

            HeroGroupDesc.transform.localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// Destroys every model item and empties the dictionary. Unity's Destroy takes effect at the
    /// end of the frame, but the dictionary is cleared at once, so a later Add with the same hero
    /// key does not collide.
    /// </summary>
    private void ClearHeroModelObjs()
    {
        if (HeroModelObjs.Count != 0)
        {
            foreach (GameObject obj2 in HeroModelObjs.Values)
            {
                Destroy(obj2);
            }
        }
        HeroModelObjs.Clear();
    }

    /// <summary>
    /// Same teardown as ClearHeroModelObjs, for the battle hero list items in HeroObjs.
    /// </summary>
    private void ClearHeroToBattleObjs()
    {
        if (HeroObjs.Count != 0)
        {
            foreach (GameObject obj2 in HeroObjs.Values)
            {
                Destroy(obj2);
            }
        }
        HeroObjs.Clear();
    }

    /// <summary>
    /// Same teardown for the hero group items in HeroGroupObjs.
    /// </summary>
    private void ClearHeroGroupObjs()
    {
        if (HeroGroupObjs.Count != 0)
        {
            foreach (GameObject obj2 in HeroGroupObjs.Values)
            {
                Destroy(obj2);
            }
        }
        HeroGroupObjs.Clear();
    }

    /// <summary>
    /// Clones the HeroModelItem template under ModelGrid, resets its local position and scale, and
    /// passes the hero to the clone's InitHeroModelItem handler. Dictionary.Add throws if the same
    /// hero is already present, so ClearHeroModelObjs must run before the list is rebuilt.
    /// </summary>
    private void AddHeroModelObjs(PBViewHero pbvHero)
    {
        GameObject gameObject = Instantiate(this.HeroModelItem) as GameObject;
        // The template may sit inactive in the scene, so each clone is activated explicitly.
        gameObject.SetActive(true);
        gameObject.transform.parent = ModelGrid.transform;
        // Reparenting keeps the world transform, so local position and scale are reset before the
        // grid lays the item out.
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localScale = Vector3.one;
        // RequireReceiver makes Unity log an error when no script on the clone handles
        // InitHeroModelItem.
        gameObject.SendMessage("InitHeroModelItem", pbvHero, SendMessageOptions.RequireReceiver);
        UIGrid component = ModelGrid.GetComponent<UIGrid>();
        // repositionNow asks the NGUI grid to lay out its children again on its next update, which
        // picks up the new clone.
        component.repositionNow = true;
        HeroModelObjs.Add(pbvHero, gameObject);
    }

    /// <summary>
    /// Clones HeroItem into Grid, initialises it with the BattleHeroInfo, records it in HeroObjs
    /// and rewinds the enclosing scroll view. Adding the same BattleHeroInfo twice throws, because
    /// Dictionary.Add rejects duplicate keys.
    /// </summary>
    private void AddHeroObjs(BattleHeroInfo pbvHero)
    {
        GameObject obj2 = Instantiate(HeroItem) as GameObject;
        obj2.SetActive(true);
        // For the newbie-guide auto-battle entry the clone gets the fixed name
        // "HeroItemNewbieGuide" instead of the default name Unity gives clones.
        if (pbvHero.NewbieGuideAutoBattle)
        {
            obj2.name = "HeroItemNewbieGuide";
        }
        obj2.transform.parent = Grid.transform;
        obj2.transform.localPosition = Vector3.zero;
        obj2.transform.localScale = Vector3.one;
        obj2.SendMessage("InitBattleHeroItem", pbvHero, SendMessageOptions.RequireReceiver);
        UIGrid component = Grid.GetComponent<UIGrid>();
        component.repositionNow = true;
        HeroObjs.Add(pbvHero, obj2);
        // The scroll view is looked up on Grid's parent, so the grid must sit directly under the
        // object that holds the UIScrollView.
        UIScrollView scrollview = Grid.transform.parent.gameObject.GetComponent<UIScrollView>();
        scrollview.ResetPosition();
    }

    /// <summary>
    /// Clones HeroGroupItem into GridHeroGroup in the same way. Here the dictionary entry is made
    /// before the grid reposition, and the group scroll view is then reset to its start.
    /// </summary>
    private void AddHeroGroupObjs(PBViewHero pbvHero)
    {
        GameObject obj2 = Instantiate(this.HeroGroupItem) as GameObject;
        obj2.SetActive(true);
        obj2.transform.parent = GridHeroGroup.transform;
        obj2.transform.localPosition = Vector3.zero;
        obj2.transform.localScale = Vector3.one;
        obj2.SendMessage("InitHeroGroupItem", pbvHero, SendMessageOptions.RequireReceiver);
        HeroGroupObjs.Add(pbvHero, obj2);
        UIGrid component = GridHeroGroup.GetComponent<UIGrid>();
        component.repositionNow = true;


        // As in AddHeroObjs, the scroll view has to be on GridHeroGroup's direct parent.
        UIScrollView scrollview = GridHeroGroup.transform.parent.gameObject.GetComponent<UIScrollView>();
        scrollview.ResetPosition();
    }

    /// <summary>
    /// Moves the selection highlight to pbvHero. Every entry is cleared first, then set again only
    /// when its hero compares equal to pbvHero with ==. InitBattleHeroItem is re-sent to each item
    /// so its visual updates. Only fields of the keys change, not the dictionary, so iterating Keys
    /// here is allowed.
    /// </summary>
    private void SetHeroSelected(PBViewHero pbvHero)
    {
        foreach (BattleHeroInfo info in this.HeroObjs.Keys)
        {
            info.HeroItemSelected = false;
            if (pbvHero == info.hero)
            {
                info.HeroItemSelected = true;
            }
            HeroObjs[info].SendMessage("InitBattleHeroItem", info, SendMessageOptions.RequireReceiver);
        }
    }

    /// <summary>
    /// Rebuilds m_Warriors from scratch. Trial mode reads HeroToBattleFrame.strThis.allHeros;
    /// otherwise the heroes come from the user data system. In both cases only heroes with
    /// heroState 1 are kept. If none qualify, ArmyHelper.CreateAll receives an empty array.
    /// </summary>
    private void CreateAllVALRORIOHeroInfos()
    {
        List<HeroInfo> heroInfoList = new List<HeroInfo>();
        if (!HeroToBattleFrame.strThis.isTrial)
        {
            DataSysUser dataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            foreach (PBViewHero hero in dataSys.user.heroes)
            {
                if (hero.heroState == 1)
                {
                    heroInfoList.Add(CreateHeroInfo(hero));
                }
            }
        }
        else
        {
            foreach (PBViewHero hero2 in HeroToBattleFrame.strThis.allHeros)
            {
                if (hero2.heroState == 1)
                {
                    heroInfoList.Add(this.CreateHeroInfo(hero2));
                }
            }
        }
        // Every qualifying hero is converted by CreateHeroInfo before the whole batch goes to
        // ArmyHelper.CreateAll at once.
        HeroInfo[] src = heroInfoList.ToArray();
        this.m_Warriors = ArmyHelper.CreateAll(src);
    }

    /// <summary>
    /// Returns the first warrior whose TypeConfigID equals the hero's gid, or null when none
    /// matches. Callers then build a single warrior for heroes that were filtered out by heroState.
    /// </summary>
    private Warrior GetVALRORIOHero(PBViewHero ehero)
    {
        Warrior warrior = null;
        for (int i = 0; i < this.m_Warriors.Length; i++)
        {
            if (this.m_Warriors[i].TypeConfigID == ehero.gid)
            {
                warrior = this.m_Warriors[i];
                break;
            }
        }
        return warrior;
    }

    /// <summary>
    /// Turns a hero into a HeroInfo made of flat int arrays. equipDatas holds [gid, level] pairs in
    /// the order weapon, armet, left decoration, right decoration, cloth, for each slot whose id is
    /// non-zero. equipGemDatas holds [equip gid, gem gid, gem level] triples for each gem slot with
    /// a positive gid. artifactData holds [gid, level] when an artifact is found. Example: a weapon
    /// with gid 101 at level 3 and one gem (gid 501, level 2) in slot 0 gives equipDatas [101, 3]
    /// and equipGemDatas [101, 501, 2].
    /// </summary>
    private HeroInfo CreateHeroInfo(PBViewHero ehero)
    {
        HeroInfo heroInfo = new HeroInfo(ehero.gid, ehero.level, ehero.star);

        DataSysItem item = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
        // warriorConf is fetched here but not read by the rest of this method.
        PBWarriorConf warriorConf = App.Instance.configMgr.GetHeroConf(ehero.gid, ehero.star);
        List<int> list = new List<int>();
        List<int> list2 = new List<int>();
        List<int> list3 = new List<int>();
        // An id of 0 means the slot is empty, and the slot adds nothing to any list.
        if (ehero.weaponId != 0L)
        {
            PBViewEquip pbvEquip;
            // Non-trial equipment is read from the item data system by instance id; trial
            // equipment comes from GetEquip, which searches HeroToBattleFrame.strThis.allEquips.
            if (!HeroToBattleFrame.strThis.isTrial)
            {
                pbvEquip = item.GetEquip(ehero.weaponId);
            }
            else
            {
                pbvEquip = GetEquip(ehero.weaponId);
            }
            list.Add(pbvEquip.gid);
            list.Add(pbvEquip.level);

            // Each of the four gem slots is checked separately, and only gids above 0 add a
            // triple. The owning equipment gid is repeated in each triple, so the triples can be
            // read without the pair list.
            if (pbvEquip.slot0Gid > 0)
            {
                list3.Add(pbvEquip.gid);
                list3.Add(pbvEquip.slot0Gid);
                list3.Add(pbvEquip.slot0Level);
            }
            if (pbvEquip.slot1Gid > 0)
            {
                list3.Add(pbvEquip.gid);
                list3.Add(pbvEquip.slot1Gid);
                list3.Add(pbvEquip.slot1Level);
            }
            if (pbvEquip.slot2Gid > 0)
            {
                list3.Add(pbvEquip.gid);
                list3.Add(pbvEquip.slot2Gid);
                list3.Add(pbvEquip.slot2Level);
            }
            if (pbvEquip.slot3Gid > 0)
            {
                list3.Add(pbvEquip.gid);
                list3.Add(pbvEquip.slot3Gid);
                list3.Add(pbvEquip.slot3Level);
            }

        }
        // The armet uses the same pair and gem-triple layout as the weapon.
        if (ehero.armetId != 0L)
        {
            PBViewEquip equip2;
            if (!HeroToBattleFrame.strThis.isTrial)
            {
                equip2 = item.GetEquip(ehero.armetId);
            }
            else
            {
                equip2 = GetEquip(ehero.armetId);
            }
            list.Add(equip2.gid);
            list.Add(equip2.level);

            if (equip2.slot0Gid > 0)
            {
                list3.Add(equip2.gid);
                list3.Add(equip2.slot0Gid);
                list3.Add(equip2.slot0Level);
            }
            if (equip2.slot1Gid > 0)
            {
                list3.Add(equip2.gid);
                list3.Add(equip2.slot1Gid);
                list3.Add(equip2.slot1Level);
            }
            if (equip2.slot2Gid > 0)
            {
                list3.Add(equip2.gid);
                list3.Add(equip2.slot2Gid);
                list3.Add(equip2.slot2Level);
            }
            if (equip2.slot3Gid > 0)
            {
                list3.Add(equip2.gid);
                list3.Add(equip2.slot3Gid);
                list3.Add(equip2.slot3Level);
            }

        }
        // The left decoration follows the same pattern.
        if (ehero.decorationLeftId != 0L)
        {
            PBViewEquip equip3;
            if (!HeroToBattleFrame.strThis.isTrial)
            {
                equip3 = item.GetEquip(ehero.decorationLeftId);
            }
            else
            {
                equip3 = GetEquip(ehero.decorationLeftId);
            }
            list.Add(equip3.gid);
            list.Add(equip3.level);
            if (equip3.slot0Gid > 0)
            {
                list3.Add(equip3.gid);
                list3.Add(equip3.slot0Gid);
                list3.Add(equip3.slot0Level);
            }
            if (equip3.slot1Gid > 0)
            {
                list3.Add(equip3.gid);
                list3.Add(equip3.slot1Gid);
                list3.Add(equip3.slot1Level);
            }
            if (equip3.slot2Gid > 0)
            {
                list3.Add(equip3.gid);
                list3.Add(equip3.slot2Gid);
                list3.Add(equip3.slot2Level);
            }
            if (equip3.slot3Gid > 0)
            {
                list3.Add(equip3.gid);
                list3.Add(equip3.slot3Gid);
                list3.Add(equip3.slot3Level);
            }
        }
        // The right decoration follows the same pattern.
        if (ehero.decorationRightId != 0L)
        {
            PBViewEquip equip4;
            if (!HeroToBattleFrame.strThis.isTrial)
            {
                equip4 = item.GetEquip(ehero.decorationRightId);
            }
            else
            {
                equip4 = GetEquip(ehero.decorationRightId);
            }
            list.Add(equip4.gid);
            list.Add(equip4.level);

            if (equip4.slot0Gid > 0)
            {
                list3.Add(equip4.gid);
                list3.Add(equip4.slot0Gid);
                list3.Add(equip4.slot0Level);
            }
            if (equip4.slot1Gid > 0)
            {
                list3.Add(equip4.gid);
                list3.Add(equip4.slot1Gid);
                list3.Add(equip4.slot1Level);
            }
            if (equip4.slot2Gid > 0)
            {
                list3.Add(equip4.gid);
                list3.Add(equip4.slot2Gid);
                list3.Add(equip4.slot2Level);
            }
            if (equip4.slot3Gid > 0)
            {
                list3.Add(equip4.gid);
                list3.Add(equip4.slot3Gid);
                list3.Add(equip4.slot3Level);
            }

        }
        // Cloth is appended last, so a hero with every slot filled produces ten ints in
        // equipDatas.
        if (ehero.clothId != 0L)
        {
            PBViewEquip equip5;
            if (!HeroToBattleFrame.strThis.isTrial)
            {
                equip5 = item.GetEquip(ehero.clothId);
            }
            else
            {
                equip5 = GetEquip(ehero.clothId);
            }
            list.Add(equip5.gid);
            list.Add(equip5.level);

            if (equip5.slot0Gid > 0)
            {
                list3.Add(equip5.gid);
                list3.Add(equip5.slot0Gid);
                list3.Add(equip5.slot0Level);
            }
            if (equip5.slot1Gid > 0)
            {
                list3.Add(equip5.gid);
                list3.Add(equip5.slot1Gid);
                list3.Add(equip5.slot1Level);
            }
            if (equip5.slot2Gid > 0)
            {
                list3.Add(equip5.gid);
                list3.Add(equip5.slot2Gid);
                list3.Add(equip5.slot2Level);
            }
            if (equip5.slot3Gid > 0)
            {
                list3.Add(equip5.gid);
                list3.Add(equip5.slot3Gid);
                list3.Add(equip5.slot3Level);
            }



        }
        // The artifact lookup may return null. In that case artifactData stays empty rather than
        // holding zeros.
        if (ehero.artifactId != 0L)
        {
            PBViewHeroArtifact artifact = null;
            if (!HeroToBattleFrame.strThis.isTrial)
            {
                DataSysUser user = 
                    (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
                artifact = 
                    user.GetArtifactByID(ehero.artifactId);
            }
            else
            {
                artifact = GetArt(ehero.artifactId);
            }
            if (artifact != null)
            {
                list2.Add(artifact.gid);
                list2.Add(artifact.level);
            }
        }
        // The arrays are built from the lists only after all slots are processed, so their order
        // is fixed by the order of the checks above.
        heroInfo.equipDatas = list.ToArray();
        heroInfo.artifactData = list2.ToArray();
        heroInfo.equipGemDatas = list3.ToArray();
        return heroInfo;
    }

    /// <summary>
    /// Returns the value of the last ability in abs whose type equals ID, truncated toward zero. It
    /// returns 0 when none matches or abs is empty. Example: an hp entry of 1234.7 yields 1234.
    /// </summary>
    private int GetValue(AbilityType ID, Ability[] abs)
    {
        float num = 0f;
        for (int i = 0; i < abs.Length; i++)
        {
            if (ID == abs[i].type)
            {
                num = abs[i].value;
            }
        }
        return (int)num;
    }

    /// <summary>
    /// Fills HeroAttrDetailFrame's property fields from the hero's warrior and then opens that
    /// frame. The warrior comes from the fresh m_Warriors array, or is built alone with
    /// ArmyHelper.CreateSingle when the hero was filtered out.
    /// </summary>
    private void ShowHeroDetailAttr(PBViewHero ehero)
    {
        DataSysItem item = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
        PBWarriorConf warriorConf = 
            App.Instance.configMgr.GetHeroConf(ehero.gid, ehero.star);

        CreateAllVALRORIOHeroInfos();
        Warrior heroById = GetVALRORIOHero(ehero);
        if (heroById == null)
        {
            HeroInfo heroInfo = this.CreateHeroInfo(ehero);
            heroById = ArmyHelper.CreateSingle(heroInfo);
        }

        // All five property slots get the same AbilityValues reference, so the detail frame sees
        // identical final, base, added and temporary values.
        HeroAttrDetailFrame.Instance.HeroFinalProps = heroById.AbilityValues;
        HeroAttrDetailFrame.Instance.RangeOfGeneral = warriorConf.attackRange;
        HeroAttrDetailFrame.Instance.HeroBaseProps = heroById.AbilityValues;
        HeroAttrDetailFrame.Instance.HeroBaseFinalProps = heroById.AbilityValues;
        HeroAttrDetailFrame.Instance.HeroAddProps = heroById.AbilityValues;
        HeroAttrDetailFrame.Instance.HeroTempProps = heroById.AbilityValues;
        // The frame is activated only after its fields are set, so it opens with this hero's data
        // in place.
        App.Instance.GUIFrameMgr.Active(0x33);
    }

    /// <summary>
    /// Collects the TypeConfigID of every warrior except those equal to heroId.
    /// PowerRankManager.Compute uses this list as the hero's teammates. Duplicate ids in m_Warriors
    /// stay duplicated here.
    /// </summary>
    private int[] GetFriends(int heroId)
    {
        List<int> list = new List<int>();
        foreach (Warrior warrior in this.m_Warriors)
        {
            if (warrior.TypeConfigID != heroId)
            {
                list.Add(warrior.TypeConfigID);
            }
        }
        return list.ToArray();
    }

    /// <summary>
    /// Adds up PowerRankManager.Compute for each warrior, using the other warriors as its friends,
    /// then adds the power that comes from the user's level. The float total is truncated to int
    /// only at the end, so fractions from each hero can add up before the cast.
    /// </summary>
    private int GetBattlePowerAll()
    {
        float num = 0f;
        foreach (Warrior warrior in this.m_Warriors)
        {
            float num3 = PowerRankManager.Instance.Compute(warrior.inf_, this.GetFriends(warrior.TypeConfigID));
            num += num3;
        }
        DataSysUser user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        float num4 = PowerRankManager.Instance.ComputeUserLevel(user.user.level);
        num += num4;
        return (int)num;
    }

    /// <summary>
    /// Fills the stat labels, battle power, description and the four bonus labels for one hero. It
    /// first rebuilds m_Warriors, so both totals and per-hero values use current equipment.
    /// </summary>
    private void SetHeroData(PBViewHero ehero)
    {
        DataSysItem item = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
        PBWarriorConf warriorConf =
            App.Instance.configMgr.GetHeroConf(ehero.gid, ehero.star);

        CreateAllVALRORIOHeroInfos();
        Warrior heroById = GetVALRORIOHero(ehero);
        if (heroById == null)
        {
            HeroInfo heroInfo = this.CreateHeroInfo(ehero);
            heroById = ArmyHelper.CreateSingle(heroInfo);
        }
        // Outside trial mode the abilities go through LogicSceneMgr.GetAddDecorateAbility before
        // display; trial heroes show the warrior's raw values.
        Ability[] abilityArray = null;
        if (!HeroToBattleFrame.strThis.isTrial)
        {
            abilityArray = App.Instance.LogicSceneMgr.GetAddDecorateAbility(heroById.AbilityValues);
        }
        else
        {
            abilityArray = heroById.AbilityValues;
        }
        this.BattlePowerAll.text = this.GetBattlePowerAll().ToString();

        // The per-hero power uses every other built warrior as its friends, the same way
        // GetBattlePowerAll does for each hero.
        float num2 = PowerRankManager.Instance.Compute(heroById.inf_, this.GetFriends(ehero.gid));
        this.BattlePower.text = ((int)num2).ToString();
        this.Hp.text = this.GetValue(AbilityType.hp, abilityArray).ToString();
        this.Atk.text = this.GetValue(AbilityType.attack, abilityArray).ToString();
        this.Def.text = this.GetValue(AbilityType.physicalArmor, abilityArray).ToString();
        this.Fq.text =this.GetValue(AbilityType.ap, abilityArray).ToString();
        this.Mk.text = this.GetValue(AbilityType.magicArmor, abilityArray).ToString();
        this.AtkDistance.text = warriorConf.attackRange.ToString();
        this.Desc.text = App.Instance.TextMgr.GetMutiText(warriorConf.hero.descId);
       

        // All four bonus labels are blanked and set to the gray inactive colour first, so slots
        // left unused by this hero do not keep the previous hero's text.
        HeroCom1.text = string.Empty;
        HeroCom2.text = string.Empty;
        HeroCom3.text = string.Empty;
        HeroCom4.text = string.Empty;

        Color NotActiveColor = new Color(0.69803923f, 0.69803923f, 0.69803923f);
        HeroCom1.color = NotActiveColor;
        HeroCom2.color = NotActiveColor;
        HeroCom3.color = NotActiveColor;
        HeroCom4.color = NotActiveColor;

        DataSysWarrior dataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
        // num3 is the next free bonus label index. It is shared by the composite loop and the team
        // loop below, so team bonuses fill the labels left after the composites.
        int num3 = 0;
        Color activeColor = new Color(1f, 0.7176471f, 0.3647059f);
        // Each composite bonus takes the next label. The label turns to activeColor when the data
        // system (or, in trial mode, HeroToBattleFrame) reports that composite as active for this
        // hero.
        foreach (int compId in warriorConf.hero.compositeId)
        {
            PBHeroArtifactConf heroArtifactConf = 
                App.Instance.configMgr.GetHeroArtifactConf(compId);
            if (num3 == 0)
            {
                this.HeroCom1.text = 
                    App.Instance.TextMgr.GetMutiText(heroArtifactConf.nameId);
                if (!HeroToBattleFrame.strThis.isTrial)
                {
                    if (dataSys.IsActiveCompositeId(ehero, compId))
                    {
                        this.HeroCom1.color = activeColor;
                    }
                }
                else if (HeroToBattleFrame.strThis.IsActiveCompositeId(ehero, compId))
                {
                    this.HeroCom1.color = activeColor;
                }
            }
            else if (num3 == 1)
            {
                this.HeroCom2.text = 
                    App.Instance.TextMgr.GetMutiText(heroArtifactConf.nameId);
                if (!HeroToBattleFrame.strThis.isTrial)
                {
                    if (dataSys.IsActiveCompositeId(ehero, compId))
                    {
                        this.HeroCom2.color = activeColor;
                    }
                }
                else if (HeroToBattleFrame.strThis.IsActiveCompositeId(ehero, compId))
                {
                    this.HeroCom2.color = activeColor;
                }
            }
            else if (num3 == 2)
            {
                this.HeroCom3.text =
                    App.Instance.TextMgr.GetMutiText(heroArtifactConf.nameId);
                if (!HeroToBattleFrame.strThis.isTrial)
                {
                    if (dataSys.IsActiveCompositeId(ehero, compId))
                    {
                        this.HeroCom3.color = activeColor;
                    }
                }
                else if (HeroToBattleFrame.strThis.IsActiveCompositeId(ehero, compId))
                {
                    this.HeroCom3.color = activeColor;
                }
            }
            else if (num3 == 3)
            {
                this.HeroCom4.text =
                    App.Instance.TextMgr.GetMutiText(heroArtifactConf.nameId);
                if (!HeroToBattleFrame.strThis.isTrial)
                {
                    if (dataSys.IsActiveCompositeId(ehero, compId))
                    {
                        this.HeroCom4.color = activeColor;
                    }
                }
                else if (HeroToBattleFrame.strThis.IsActiveCompositeId(ehero, compId))
                {
                    this.HeroCom4.color = activeColor;
                }
            }
            num3++;
        }
        // Team bonuses continue from num3. Only indexes 0 to 3 have a label, so with 3 composites
        // and 2 teams the first team goes to HeroCom4 and the second is not shown.
        foreach (int teamId in warriorConf.hero.teamid)
        {
            PBHeroTeamConf heroTeamConf =
                App.Instance.configMgr.GetHeroTeamConf(teamId);
            if (num3 == 0)
            {
                this.HeroCom1.text =
                    App.Instance.TextMgr.GetMutiText(heroTeamConf.nameId);
                if (!HeroToBattleFrame.strThis.isTrial)
                {
                    if (dataSys.IsActiveTeamId(ehero, teamId))
                    {
                        this.HeroCom1.color = activeColor;
                    }
                }
                else if (HeroToBattleFrame.strThis.IsActiveTeamId(ehero, teamId))
                {
                    this.HeroCom1.color = activeColor;
                }
            }
            else if (num3 == 1)
            {
                this.HeroCom2.text = 
                    App.Instance.TextMgr.GetMutiText(heroTeamConf.nameId);
                if (!HeroToBattleFrame.strThis.isTrial)
                {
                    if (dataSys.IsActiveTeamId(ehero, teamId))
                    {
                        this.HeroCom2.color = activeColor;
                    }
                }
                else if (HeroToBattleFrame.strThis.IsActiveTeamId(ehero, teamId))
                {
                    this.HeroCom2.color = activeColor;
                }
            }
            else if (num3 == 2)
            {
                this.HeroCom3.text =
                    App.Instance.TextMgr.GetMutiText(heroTeamConf.nameId);
                if (!HeroToBattleFrame.strThis.isTrial)
                {
                    if (dataSys.IsActiveTeamId(ehero, teamId))
                    {
                        this.HeroCom3.color = activeColor;
                    }
                }
                else if (HeroToBattleFrame.strThis.IsActiveTeamId(ehero, teamId))
                {
                    this.HeroCom3.color = activeColor;
                }
            }
            else if (num3 == 3)
            {
                this.HeroCom4.text =
                    App.Instance.TextMgr.GetMutiText(heroTeamConf.nameId);
                if (!HeroToBattleFrame.strThis.isTrial)
                {
                    if (dataSys.IsActiveTeamId(ehero, teamId))
                    {
                        this.HeroCom4.color = activeColor;
                    }
                }
                else if (HeroToBattleFrame.strThis.IsActiveTeamId(ehero, teamId))
                {
                    this.HeroCom4.color = activeColor;
                }
            }
            num3++;
        }
    }

    #region "装备信息"
    // Heromodel
    private Object m_aniPrefab = null;
    private GameObject m_heroRender = null;
    private Object m_meshPrefab = null;
    private bool m_isAniReady = false;
    private bool m_isMeshReady = false;
    private bool m_matIsReady = false;
    private Object m_PrefabMaterialTexture = null;
    /// <summary>
    /// Material instance taken from the model's SkinnedMeshRenderer; it is destroyed separately
    /// because it is not part of the model hierarchy.
    /// </summary>
    private Material m_renderMaterial = null;
    /// <summary>
    /// Destroys the built model at once and clears the loaded resources and all three flags, so the
    /// next load starts from nothing. If no model was built, nothing is reset, including the flags.
    /// </summary>
    private void DestroyModel()
    {
        if (m_heroRender != null)
        {
            DestroyImmediate(m_heroRender);
            m_heroRender = null;
            m_meshPrefab = null;
            m_PrefabMaterialTexture = null;
            m_aniPrefab = null;
            m_isMeshReady = false;
            m_matIsReady = false;
            m_isAniReady = false;
        }
    }

    /// <summary>
    /// Maps hero or equipment quality to the name label colour. Qualities 0 and 1 share one colour,
    /// 4 and 5 share another, and any other value, including negatives, falls back to white.
    /// </summary>
    private Color GetQualityColor(int quality)
    {
        Color white = Color.white;
        switch (quality)
        {
            case 0:
            case 1:
                {
                    return new Color(1f, 1f, 1f); //白
                }
            case 2:
                {
                    return new Color(0.43529412f, 0.88235295f, 0.3647059f);//绿
                }
            case 3:
                {
                    return new Color(0.15686275f, 0.6627451f, 0.88235295f);//蓝色
                }
            case 4:
            case 5:
                {
                    return new Color(0.7372549f, 0.16862746f, 1f);//紫色
                }
        }
        return white;
    }

    /// <summary>
    /// 英雄Lv文字颜色
    /// </summary>
    /// <param name="quality"></param>
    /// <returns></returns>
    private Color GetLvQualityColor(int quality)
    {
        Color white = Color.white;
        switch (quality)
        {
            case 0:
            case 1:
                {
                    return new Color(1f,1f,1f); //白
                }
            case 2:
                {
                    return new Color(0.34117648f, 0.72156864f, 0f);//绿
                }
            case 3:
                {
                    return new Color(0.0627451f, 0.34901962f, 0.6f);//蓝色
                }
            case 4:
            case 5:
                {
                    return new Color(0.7176471f, 0f, 0.8784314f);//紫色
                }
        }
        return white;
    }

    /// <summary>
    /// Fills the hero header: the change-hero button (hidden in trial mode), star count, name,
    /// level and enhancement suffix. It does not load or build the 3D model.
    /// </summary>
    private void ShowHeroModel(PBViewHero ehero)
    {
        if (HeroToBattleFrame.strThis.isTrial)
        {
            ChangeHeroBtn.SetActive(false);
        }
        else
        {
            ChangeHeroBtn.SetActive(true);
        }

        PBWarriorConf warriorConf =
            App.Instance.configMgr.GetHeroConf(ehero.gid, ehero.star);

        // The star display shows quality + 1 stars, so quality 0 shows one star.
        IconView.GetComponent<RichIconView>().SetStarCount(warriorConf.hero.quality + 1, false);
        Name.text = App.Instance.TextMgr.GetMutiText(warriorConf.nameId);
        // Levels are stored from 0, so level 0 shows as "Lv1".
        Lv.text = "Lv"+ (ehero.level+1);
       
        Name.color = GetQualityColor(warriorConf.hero.quality);
        Lv.color = Color.white;
        Lv.effectColor = GetLvQualityColor(warriorConf.hero.quality);
        string strStar = string.Empty;
        // A non-zero star value is appended to the name, so star 2 gives "Name +2"; star 0 adds
        // nothing.
        if (ehero.star != 0)
        {
            strStar = " +" + ehero.star;
        }
        Name.text += strStar;
    }

    /// <summary>
    /// Load callback for the model mesh. A null result returns early and leaves m_isMeshReady
    /// false, so the model is never built from that load. Otherwise it stores the prefab and lets
    /// ResReadyNotify check whether all three resources are present.
    /// </summary>
    private void OnLoadMeshPrefab(Object prefabObject, string info)
    {
        if (null == prefabObject)
        {
            return;
        }
        this.m_meshPrefab = prefabObject;
        this.m_isMeshReady = true;
        Logger.Log(" *********************** OnLoadMeshPrefab *********************** ");
        this.ResReadyNotify();
    }

    /// <summary>
    /// Load callback for the animation prefab; it follows the same rules as OnLoadMeshPrefab for
    /// its own flag.
    /// </summary>
    private void OnLoadAniPrefab(Object prefabObject, string info)
    {
        if (null == prefabObject)
        {
            return;
        }
        this.m_aniPrefab = prefabObject;
        this.m_isAniReady = true;
        Logger.Log(" *********************** OnLoadAniPrefab *********************** ");
        this.ResReadyNotify();
    }

    /// <summary>
    /// Load callback for the model texture; it follows the same rules for m_matIsReady.
    /// </summary>
    private void OnLoadTexture(Object prefabObject, string info)
    {
        if (null == prefabObject)
        {
            return;
        }
        this.m_PrefabMaterialTexture = prefabObject;
        this.m_matIsReady = true;
        Logger.Log(" *********************** OnLoadTexture *********************** ");
        this.ResReadyNotify();
    }

    /// <summary>
    /// Called after each successful load. The callbacks can arrive in any order, and only the call
    /// that completes the set of three builds the model. If this object is inactive, the flags are
    /// cleared instead, so the model is not built until the resources are reported ready again; the
    /// loaded objects stay in their fields.
    /// </summary>
    private void ResReadyNotify()
    {
        if (!this.gameObject.activeSelf)
        {
            this.m_isMeshReady = false;
            this.m_matIsReady = false;
            this.m_isAniReady = false;
        }
        else
        {
            // The root is turned 180 degrees around Y on every call, even before all resources are
            // ready.
            this.HeroRoot.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
            if ((this.m_isMeshReady && this.m_matIsReady) && this.m_isAniReady)
            {
                // The mesh prefab is cloned under HeroRoot with a zero local offset and no local
                // rotation, so HeroRoot alone decides where the model stands and which way it
                // faces.
                this.m_heroRender =
                    Instantiate(this.m_meshPrefab) as GameObject;
                this.m_heroRender.transform.parent = this.HeroRoot.transform;
                this.m_heroRender.transform.localPosition = Vector3.zero;
                this.m_heroRender.transform.localRotation = Quaternion.identity;
                // Copies the animation from the animation prefab onto the clone, passing "idle" as
                // the clip name.
                CharacterLoader.CopyAnimation(this.m_heroRender, this.m_aniPrefab, "idle");

                Texture texture = this.m_PrefabMaterialTexture as Texture;

                SkinnedMeshRenderer comp = this.m_heroRender.GetComponentInChildren<SkinnedMeshRenderer>();
                if (null != comp)
                {
                    // Reading Renderer.material gives this renderer its own material copy. That
                    // copy is kept in m_renderMaterial so it can be destroyed later; the shader is
                    // then set to "Diffuse" and the loaded texture is assigned.
                    this.m_renderMaterial = comp.material;
                    this.m_renderMaterial.shader = Shader.Find("Diffuse");
                    this.m_renderMaterial.mainTexture = texture;
                }
                if (this.m_heroRender.GetComponentInChildren<SkinnedMeshRenderer>() != null)
                {
                    // Moves the skinned mesh's object to the "GUI" layer. Only that object changes
                    // layer, not the whole clone.
                    this.m_heroRender.GetComponentInChildren<SkinnedMeshRenderer>().gameObject.layer = LayerMask.NameToLayer("GUI");
                }
                // Scales the model evenly so its skinned mesh bounds come out about 300 units
                // tall. Example: bounds 2 units high give a scale of 150 on every axis.
                this.m_heroRender.transform.localScale = new Vector3(300 / comp.bounds.size.y, 300 / comp.bounds.size.y, 300 / comp.bounds.size.y);
                Logger.Log(" *********************** ResReadyNotify *********************** ");
            }
        }
    }
    #endregion

    /// <summary>
    /// Trial-mode lookup: returns the first entry in HeroToBattleFrame.strThis.allEquips whose id
    /// equals the given id, or null when none matches.
    /// </summary>
    private PBViewEquip GetEquip(long gid)
    {
        PBViewEquip equip = null;
        foreach (PBViewEquip equip2 in HeroToBattleFrame.strThis.allEquips)
        {
            if (equip2.id == gid)
            {
                equip = equip2;
                break;
            }
        }
        return equip;
    }

    /// <summary>
    /// Trial-mode lookup in HeroToBattleFrame.strThis.allArtifacts by id; returns null when no
    /// artifact matches.
    /// </summary>
    private PBViewHeroArtifact GetArt(long gid)
    {
        PBViewHeroArtifact artifact = null;
        foreach (PBViewHeroArtifact artifact2 in
            HeroToBattleFrame.strThis.allArtifacts)
        {
            if (artifact2.id == gid)
            {
                artifact = artifact2;
                break;
            }
        }
        return artifact;
    }

    
    /// <summary>
    /// Blanks every hero widget for the case where no hero is selected: equipment icons, levels,
    /// quality frames, bonus labels, star counts, name and stats. The total power label keeps only
    /// the part that comes from the user's level.
    /// </summary>
    private void SetNullHero()
    {
        ChangeHeroBtn.SetActive(false);

        Weapon.spriteName = string.Empty;
        Cloths.spriteName = string.Empty;
        DecorationLeft.spriteName = string.Empty;
        DecorationRight.spriteName = string.Empty;
        Armet.spriteName = string.Empty;
        Artifact.spriteName = string.Empty;

        WeaponLv.text = string.Empty;
        ClothsLv.text = string.Empty;
        DecorationLeftLv.text = string.Empty;
        DecorationRightLv.text = string.Empty;
        ArmetLv.text = string.Empty;
        ArtifactLv.text = string.Empty;

        WeaponQuality.spriteName = string.Empty;
        ClothsQuality.spriteName = string.Empty;
        DecorationLeftQuality.spriteName = string.Empty;
        DecorationRightQuality.spriteName = string.Empty;
        ArmetQuality.spriteName = string.Empty;
        ArtifactQuality.spriteName = string.Empty;

        WeaponQualityBack.spriteName = string.Empty;
        ClothsQualityBack.spriteName = string.Empty;
        DecorationLeftQualityBack.spriteName = string.Empty;
        DecorationRightQualityBack.spriteName = string.Empty;
        ArmetQualityBack.spriteName = string.Empty;
        ArtifactQualityBack.spriteName = string.Empty;

        HeroCom1.text = string.Empty;
        HeroCom2.text = string.Empty;
        HeroCom3.text = string.Empty;
        HeroCom4.text = string.Empty;



        IconView.GetComponent<RichIconView>().SetStarCount(0, false);
        Name.text = string.Empty;
        Lv.text=  string.Empty;
        Hp.text = string.Empty;
        Atk.text = string.Empty;
        Def.text = string.Empty;
        Fq.text = string.Empty;
        Mk.text = string.Empty;
        AtkDistance.text = string.Empty;
        Desc.text = string.Empty;

        IconViewWeapon.GetComponent<RichIconView>().SetStarCount(0, false);
        IconViewCloths.GetComponent<RichIconView>().SetStarCount(0, false);
        IconViewArmet.GetComponent<RichIconView>().SetStarCount(0, false);
        IconViewArt.GetComponent<RichIconView>().SetStarCount(0, false);
        IconViewDL.GetComponent<RichIconView>().SetStarCount(0, false);
        IconViewDR.GetComponent<RichIconView>().SetStarCount(0, false);
        IconView.GetComponent<RichIconView>().SetStarCount(0, false);

       
        DataSysUser dataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        BattlePower.text = string.Empty;
        float userlev = PowerRankManager.Instance.ComputeUserLevel(dataSys.user.level);
        // Here the user-level power is shown straight from its float, without the int cast
        // GetBattlePowerAll applies.
        BattlePowerAll.text = userlev.ToString();
    }

    /// <summary>
    /// Fills the six equipment slots for a hero. Each filled slot shows its icon, "Lv" plus level +
    /// 1, a star count and a quality frame. Each empty slot is blanked, and outside trial mode its
    /// "add" marker appears when the player owns a matching free item. All add markers are hidden
    /// first, so only slots that qualify on this call show one.
    /// </summary>
    private void SetHeroEquip(PBViewHero ehero)
    {
        ArmetAdd.gameObject.SetActive(false);
        ArtifactAdd.gameObject.SetActive(false);
        DecorationLeftAdd.gameObject.SetActive(false);
        DecorationRightAdd.gameObject.SetActive(false);
        ClothAdd.gameObject.SetActive(false);
        WeaponAdd.gameObject.SetActive(false);

        DataSysItem item = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
        PBEquipConf equipConf;
        PBViewEquip equip;
        if (ehero.weaponId != 0L)
        {
            if (!HeroToBattleFrame.strThis.isTrial)
            {
                equip = item.GetEquip(ehero.weaponId);
            }
            else
            {
                equip = GetEquip(ehero.weaponId);
            }
            equipConf = App.Instance.configMgr.GetEquipConf(equip.gid);
            // A missing weapon config only raises a message box; the lines below still read
            // equipConf.
            if (equipConf == null)
            {
                UICommon.ShowMessageBox("error Equip conf");
            }

            this.Weapon.spriteName = equipConf.icon;
            this.WeaponLv.text = "Lv" + (equip.level + 1);

            // The star count is capped at quality 4, so quality 6 shows 5 stars, the same as
            // quality 4.
            int value = equipConf.quality;
            if (value > 4)
            {
                value = 4;
            }
            this.IconViewWeapon.GetComponent<RichIconView>().SetStarCount(value + 1, false);

            // Quality 1 to 3 each pick a frame and background sprite, and 4 or above picks the
            // purple pair. Quality 0 or below matches no branch, so both sprites keep whatever
            // names they already had.
            if (equipConf.quality == 1)
            {
                this.WeaponQuality.spriteName = "panel_white";
                this.WeaponQualityBack.spriteName = "icon_baidi";
            }
            else if (equipConf.quality == 2)
            {
                this.WeaponQuality.spriteName = "panel_green";
                this.WeaponQualityBack.spriteName = "icon_lvdi";
            }
            if (equipConf.quality == 3)
            {
                this.WeaponQuality.spriteName = "panel_blue";
                this.WeaponQualityBack.spriteName = "icon_landi";
            }
            else if (equipConf.quality >= 4)
            {
                this.WeaponQuality.spriteName = "panel_purple";
                this.WeaponQualityBack.spriteName = "icon_zidi";
            }
        }
        else
        {
            this.Weapon.spriteName = string.Empty;
            this.WeaponQuality.spriteName = string.Empty;
            this.WeaponQualityBack.spriteName = string.Empty;
            this.WeaponLv.text = string.Empty;
            this.IconViewWeapon.GetComponent<RichIconView>().SetStarCount(0, false);
            if (!HeroToBattleFrame.strThis.isTrial)
            {
                // Type 1 asks HasEquip about the weapon list.
                if (this.HasEquip(1))
                {
                    this.WeaponAdd.gameObject.SetActive(true);
                }
            }
        }
        if (ehero.clothId != 0L)
        {
            if (!HeroToBattleFrame.strThis.isTrial)
            {
                equip = item.GetEquip(ehero.clothId);
            }
            else
            {
                equip = GetEquip(ehero.clothId);
            }
            equipConf = App.Instance.configMgr.GetEquipConf(equip.gid);
            this.Cloths.spriteName = equipConf.icon;
            this.ClothsLv.text = "Lv" + (equip.level + 1);


            int value2 = equipConf.quality;
            if (value2 > 4)
            {
                value2 = 4;
            }
            this.IconViewCloths.GetComponent<RichIconView>().SetStarCount(value2 + 1, false);

            if (equipConf.quality == 1)
            {
                this.ClothsQuality.spriteName = "panel_white";
                
                 this.ClothsQualityBack.spriteName = "icon_baidi";
            }
            else if (equipConf.quality == 2)
            {
                this.ClothsQuality.spriteName = "panel_green";
                this.ClothsQualityBack.spriteName = "icon_lvdi";
            }
            if (equipConf.quality == 3)
            {
                this.ClothsQuality.spriteName = "panel_blue";
                this.ClothsQualityBack.spriteName = "icon_landi";
            }
            else if (equipConf.quality >= 4)
            {
                this.ClothsQuality.spriteName = "panel_purple";
                this.ClothsQualityBack.spriteName = "icon_zidi";
            }
        }
        else
        {
            this.Cloths.spriteName = string.Empty;
             this.ClothsQuality.spriteName = string.Empty;
            this.ClothsQualityBack.spriteName = string.Empty;
            this.ClothsLv.text = string.Empty;
            this.IconViewCloths.GetComponent<RichIconView>().SetStarCount(0, false);
            if (!HeroToBattleFrame.strThis.isTrial)
            {
                // Type 2 asks HasEquip about the armor list, which is used for the cloth slot.
                if (this.HasEquip(2))
                {
                    this.ClothAdd.gameObject.SetActive(true);
                }
            }
        }
        if (ehero.decorationLeftId != 0L)
        {
            if (!HeroToBattleFrame.strThis.isTrial)
            {
                equip = item.GetEquip(ehero.decorationLeftId);
            }
            else
            {
                equip = GetEquip(ehero.decorationLeftId);
            }
            equipConf = App.Instance.configMgr.GetEquipConf(equip.gid);
            this.DecorationLeft.spriteName = equipConf.icon;
            this.DecorationLeftLv.text = "Lv" + (equip.level + 1);

            int value3 = equipConf.quality;
            if (value3 > 4)
            {
                value3 = 4;
            }
            this.IconViewDL.GetComponent<RichIconView>().SetStarCount(value3 + 1, false);

            if (equipConf.quality == 1)
            {
                this.DecorationLeftQuality.spriteName = "panel_white";
                this.DecorationLeftQualityBack.spriteName = "icon_baidi";
            }
            else if (equipConf.quality == 2)
            {
                this.DecorationLeftQuality.spriteName = "panel_green";
                this.DecorationLeftQualityBack.spriteName = "icon_lvdi";
            }
            if (equipConf.quality == 3)
            {
                this.DecorationLeftQuality.spriteName = "panel_blue";
                this.DecorationLeftQualityBack.spriteName = "icon_landi";
            }
            else if (equipConf.quality >= 4)
            {
                this.DecorationLeftQuality.spriteName = "panel_purple";
                this.DecorationLeftQualityBack.spriteName = "icon_zidi";
            }
        }
        else
        {
            this.DecorationLeft.spriteName = string.Empty;
            this.DecorationLeftQuality.spriteName = string.Empty;
            this.DecorationLeftQualityBack.spriteName = string.Empty;
            this.DecorationLeftLv.text = string.Empty;
            this.IconViewDL.GetComponent<RichIconView>().SetStarCount(0, false);
            if (!HeroToBattleFrame.strThis.isTrial)
            {
                // The left decoration checks type 5; HasEquip answers types 4 and 5 from the same
                // decoration list.
                if (this.HasEquip(5))
                {
                    this.DecorationLeftAdd.gameObject.SetActive(true);
                }
            }
        }
        if (ehero.decorationRightId != 0L)
        {
            if (!HeroToBattleFrame.strThis.isTrial)
            {
                equip = item.GetEquip(ehero.decorationRightId);
            }
            else
            {
                equip = GetEquip(ehero.decorationRightId);
            }
            equipConf = App.Instance.configMgr.GetEquipConf(equip.gid);
            this.DecorationRight.spriteName = equipConf.icon;
            this.DecorationRightLv.text = "Lv" + (equip.level + 1);

            int value4 = equipConf.quality;
            if (value4 > 4)
            {
                value4 = 4;
            }
            this.IconViewDR.GetComponent<RichIconView>().SetStarCount(value4 + 1, false);

            if (equipConf.quality == 1)
            {
                this.DecorationRightQuality.spriteName = "panel_white";
                this.DecorationRightQualityBack.spriteName = "icon_baidi";
            }
            else if (equipConf.quality == 2)
            {
                this.DecorationRightQuality.spriteName = "panel_green";
                this.DecorationRightQualityBack.spriteName = "icon_lvdi";
            }
            if (equipConf.quality == 3)
            {
                this.DecorationRightQuality.spriteName = "panel_blue";
                this.DecorationRightQualityBack.spriteName = "icon_landi";
            }
            else if (equipConf.quality >= 4)
            {
                this.DecorationRightQuality.spriteName = "panel_purple";
                this.DecorationRightQualityBack.spriteName = "icon_zidi";
            }
        }
        else
        {
            this.DecorationRight.spriteName = string.Empty;
            this.DecorationRightQuality.spriteName = string.Empty;
            this.DecorationRightQualityBack.spriteName = string.Empty;
            this.DecorationRightLv.text = string.Empty;
            this.IconViewDR.GetComponent<RichIconView>().SetStarCount(0, false);
            if (!HeroToBattleFrame.strThis.isTrial)
            {
                // The right decoration checks type 4.
                if (this.HasEquip(4))
                {
                    this.DecorationRightAdd.gameObject.SetActive(true);
                }
            }
        }
        if (ehero.armetId != 0L)
        {
            if (!HeroToBattleFrame.strThis.isTrial)
            {
                equip = item.GetEquip(ehero.armetId);
            }
            else
            {
                equip = GetEquip(ehero.armetId);
            }
            equipConf = App.Instance.configMgr.GetEquipConf(equip.gid);
            this.Armet.spriteName = equipConf.icon;
            this.ArmetLv.text = "Lv" + (equip.level + 1);
            int value5 = equipConf.quality;
            if (value5 > 4)
            {
                value5 = 4;
            }
            this.IconViewArmet.GetComponent<RichIconView>().SetStarCount(value5 + 1, false);

            if (equipConf.quality == 1)
            {
                this.ArmetQuality.spriteName = "panel_white";
                this.ArmetQualityBack.spriteName = "icon_baidi";
            }
            else if (equipConf.quality == 2)
            {
                this.ArmetQuality.spriteName = "panel_green";
                this.ArmetQualityBack.spriteName = "icon_lvdi";
            }
            if (equipConf.quality == 3)
            {
                this.ArmetQuality.spriteName = "panel_blue";
                this.ArmetQualityBack.spriteName = "icon_landi";
            }
            else if (equipConf.quality >= 4)
            {
                this.ArmetQuality.spriteName = "panel_purple";
                this.ArmetQualityBack.spriteName = "icon_zidi";
            }
        }
        else
        {
            this.Armet.spriteName = string.Empty;
            this.ArmetQuality.spriteName = string.Empty;
            this.ArmetQualityBack.spriteName = string.Empty;
            this.ArmetLv.text = string.Empty;
            this.IconViewArmet.GetComponent<RichIconView>().SetStarCount(0, false);
            if (!HeroToBattleFrame.strThis.isTrial)
            {
                // Type 3 asks HasEquip about the helmet list, which is used for the armet slot.
                if (this.HasEquip(3))
                {
                    this.ArmetAdd.gameObject.SetActive(true);
                }
            }
        }
        // The artifact icon comes from a separate atlas, so the sprite's atlas is switched before
        // the sprite name is set. When the id is non-zero but no artifact is found, the artifact
        // widgets are left as they were.
        if (ehero.artifactId != 0L)
        {
            PBViewHeroArtifact info = null;
            if (!HeroToBattleFrame.strThis.isTrial)
            {
                DataSysUser user = 
                    (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
                info =  user.GetArtifactByID(ehero.artifactId);
            }
            else
            {
                info = GetArt(ehero.artifactId);
            }
            if (info != null)
            {
                this.Artifact.atlas = this.ArtifactAtlas;
                this.Artifact.spriteName = info.GetConfIconName();
                this.ArtifactLv.text = "Lv" + (info.level + 1);

                // The artifact quality comes from its config and is capped at 4 before both the
                // star count and the frame choice, so any value above 4 gets the purple frame.
                int pBHQuality = info.GetConfQuality();

                if (pBHQuality > 4)
                {
                    pBHQuality = 4;
                }
                this.IconViewArt.GetComponent<RichIconView>().SetStarCount(pBHQuality + 1, false);

                if (pBHQuality == 1)
                {
                    this.ArtifactQuality.spriteName = "panel_white";
                    this.ArtifactQualityBack.spriteName = "icon_baidi";
                }
                else if (pBHQuality == 2)
                {
                    this.ArtifactQuality.spriteName = "panel_green";
                    this.ArtifactQualityBack.spriteName = "icon_lvdi";
                }
                if (pBHQuality == 3)
                {
                    this.ArtifactQuality.spriteName = "panel_blue";
                    this.ArtifactQualityBack.spriteName = "icon_landi";
                }
                else if (pBHQuality >= 4)
                {
                    this.ArtifactQuality.spriteName = "panel_purple";
                    this.ArtifactQualityBack.spriteName = "icon_zidi";
                }
            }
        }
        else
        {
            this.Artifact.spriteName = string.Empty;
            this.ArtifactQuality.spriteName = string.Empty;
            this.ArtifactQualityBack.spriteName = string.Empty;
            this.ArtifactLv.text = string.Empty;
             this.IconViewArt.GetComponent<RichIconView>().SetStarCount(0, false);
            if (!HeroToBattleFrame.strThis.isTrial)
            {
                // The artifact add marker depends on HasArt instead of HasEquip.
                if (this.HasArt())
                {
                    this.ArtifactAdd.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Reports whether the player has a free item for a slot type: 1 weapon, 2 armor, 3 helmet, 4
    /// and 5 decoration. Any other type returns false.
    /// </summary>
    public bool HasEquip(int type)
    {
        DataSysItem item = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
        bool flag = false;
        if (type == 1)
        {
            flag = this.GetCanUseEquip(item.GetWeaponList());
        }
        else if (type == 2)
        {
            flag = this.GetCanUseEquip(item.GetArmorList());
        }
        else if (type == 3)
        {
            flag = this.GetCanUseEquip(item.GetHelmetList());
        }
        else if (type == 4)
        {
            flag = this.GetCanUseEquip(item.GetDecorationList());
        }
        else if (type == 5)
        {
            flag = this.GetCanUseEquip(item.GetDecorationList());
        }
        return flag;
    }

    /// <summary>
    /// Returns true as soon as one of the user's artifacts has a heroId of 0 or less. With no
    /// artifacts it returns false.
    /// </summary>
    public bool HasArt()
    {
        bool flag = false;
        DataSysUser user =
            App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        foreach (PBViewHeroArtifact artifact in user.user.artifacts)
        {
            if (artifact.heroId <= 0L)
            {
                flag = true;
                break;
            }
        }
        return flag;
    }

    /// <summary>
    /// Rebuilds the item data system's bag list first, then returns true as soon as an item in list
    /// has an Equip whose heroId is 0 or less. An empty list returns false.
    /// </summary>
    public bool GetCanUseEquip(List<UIGameItem> list)
    {
        bool flag = false;
        DataSysItem item = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
        item.ReBuildBagList();
        foreach (UIGameItem item2 in list)
        {
            if ((item2.Equip).heroId <= 0L)
            {
                flag = true;
                break;
            }
        }
        return flag;
    }
}
