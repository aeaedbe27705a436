/*
 * Shows the result of a hero-recruit draw, reading the rewards from
 * BistroLotteryFrame.rewardItems. InitUI chooses the path. A single reward is shown as an icon,
 * or, for a hero or a soul flagged fromHero, as a 3D model. More than one reward runs a ten-draw
 * sequence. In that sequence, ShowNextItemInTen and CheckNextItemType reveal the grid items one at
 * a time through Invoke delays, pausing on quality 4+ heroes. A model comes from three
 * asynchronous asset loads in SetHeroModel; ResReadyNotify builds it once all three arrive, and
 * ShowHeroAndUIs reveals it after HeroShowTimeDelay. m_State and m_showinItem decide what CloseUI
 * does at each stage.
 */
using System;
using System.Collections.Generic;
using LittleEmpire2.Base.Sound;
using UnityEngine;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.UnityEx;
using com.zenmera.highlordserver.proto;
using LittleEmpire2;

public class BistroLotteryFrameWrapper : MonoBehaviour
{
    /// <summary>
    /// eNull means no ten-draw sequence is running. eShowingSwitch means grid items are being
    /// revealed. eShowHero means a model is loading for a sequence item. eShowHeroOver means that
    /// model is shown and CloseUI must resume the sequence.
    /// </summary>
    private enum TenRecruitState
    {
        eNull, eShowingSwitch,
        eShowHero,
        eShowHeroOver,
        eOver,
    }

    public UIAtlas HighlordAtlas;
    public UIAtlas ArtifactAtlas;
    public UILabel ChangeToSoul;
    public GameObject CheckMyHero;
    public UILabel ContinueLabel;
    public GameObject ContinueRecruitButton;
    public UILabel GetHeroLeftTime;
    public UIAtlas HeroAtlas;
    public GameObject HeroRoot;
    public GameObject HeroStar;
    public GameObject HeroStarParent;
    public UISprite Icon;
    public GameObject SoulIcon;
    public UISprite IconBackGound;
    public UISprite IconBackGoundTex;
    public UILabel ItemNum;
    public GameObject IconGameObject;
    public UIAtlas ItemAtlas;
    public GameObject Mojo;
    public UILabel MojoNum;
    public GameObject RewardGrid;
    public GameObject RewardItem;
    public UILabel RewardName;
    public UILabel RewardDesc;
    public GameObject Star;
    public GameObject StarFlag;
    public GameObject StarParent;
    public GameObject TenRoot;
    public GameObject effect;
    public GameObject soulDes;
    public UILabel soulNum;
    public GameObject ArtifactBoarder;
    /// <summary>
    /// Seconds between building the hidden model in ResReadyNotify and revealing it in
    /// ShowHeroAndUIs.
    /// </summary>
    public float HeroShowTimeDelay = 1.2f;
    /// <summary>
    /// Set by the mesh, animation and texture load callbacks. The model is built only when all
    /// three are true, and DestroyModel resets them.
    /// </summary>
    private bool m_IsAniPrefabLoaded;
    private UnityEngine.Object m_LoadedAniPrefab;
    private int m_ModelQuality;
    private PBWarriorConf m_ModelWarriorConf;
    private TenRecruitState m_State;
    private string m_TenAnitmation = string.Empty;
    private string m_TenStarIndex = string.Empty;
    private GameObject m_UIModelRoot;
    private bool m_WaitForAni;
    private bool m_WaitForShowRoot;
    private UnityEngine.Object m_heroMeshLoaded;
    /// <summary>
    /// Per-renderer material copies made in ResReadyNotify; they are kept here so OnDestroy can
    /// destroy them.
    /// </summary>
    private System.Collections.Generic.List<UnityEngine.Material> m_heroMeshMaterials = new System.Collections.Generic.List<UnityEngine.Material>();
    private bool m_isMeshPrefabLoaded;
    private bool m_isTextureLoaded;
    private ParticleSystem[] m_particles;
    /// <summary>
    /// Index of the current ten-draw item. It is used for both m_tenGameObject and rewardItems,
    /// which InitUI fills in the same order.
    /// </summary>
    private int m_showHeroItemCount;
    /// <summary>
    /// While true, CloseUI returns without closing the frame. It is set when a sequence or model
    /// display starts and cleared when the display finishes.
    /// </summary>
    private bool m_showinItem;
    private UnityEngine.Object m_textureLoaded;
    /// <summary>
    /// Local position that each grid item tweens out from when it is revealed.
    /// </summary>
    private Vector3 m_totenRootShowPos = new Vector3(241.5f, -61.5f, 0f);
    /// <summary>
    /// Duration of each item's position and scale tweens.
    /// </summary>
    private float m_totenRootShowTime = 0.5f;
    private float m_totenRootTime = 0.5f;
    /// <summary>
    /// Delay in seconds between one ten-draw item and the next.
    /// </summary>
    private float m_totime = 0.7f;
    private List<GameObject> m_tenGameObject = new List<GameObject>();

    private void Start()
    {
        // Without includeInactive, this finds only active particle systems. InitUI fills the array
        // with inactive ones included if it runs before Start has set it.
        m_particles = effect.GetComponentsInChildren<ParticleSystem>();
    }

    private void OnDestroy()
    {
        // These are material instances created by this script, so they are destroyed here along
        // with the frame.
        foreach (var va in m_heroMeshMaterials)
            DestroyImmediate(va);
        m_heroMeshMaterials.Clear();
    }

    private void ShowHeroRoot()
    {
        HeroRoot.SetActive(true);
    }

    /// <summary>
    /// Reveals the item at m_showHeroItemCount, or ends the sequence once the index passes the last
    /// item. With ten rewards, indices 0 to 9 are shown, and index 10 calls TenRecruitOver.
    /// Low-quality items chain on through CheckNextItemType; quality 4+ heroes stop the chain until
    /// CloseUI resumes it.
    /// </summary>
    private void ShowNextItemInTen()
    {
        StarFlag.SetActive(false);
        CheckMyHero.SetActive(false);
        if (m_showHeroItemCount >= m_tenGameObject.Count)
        {
            TenRecruitOver();
            return;
        }
        var showItem = m_tenGameObject[m_showHeroItemCount];
        // Tween components are added to each item exactly once, since every index is visited only
        // once per sequence.
        var tweenPositon = showItem.AddComponent<TweenPosition>();
        tweenPositon.from = m_totenRootShowPos;
        // The target is the slot that UIGrid.ForceReposition gave the item in InitUI. The item was
        // created at scale zero, so it stays invisible until this tween grows it.
        tweenPositon.to = showItem.transform.localPosition;
        tweenPositon.duration = m_totenRootShowTime;
        tweenPositon.delay = 0.1f;
        var tweenScale = showItem.AddComponent<TweenScale>();
        tweenScale.from = Vector3.zero;
        tweenScale.to = Vector3.one;
        tweenScale.duration = m_totenRootShowTime;
        tweenScale.delay = 0.1f;

        var type = BistroLotteryFrame.rewardItems[m_showHeroItemCount].type;
        if (DataSysUser.IsHero(type))
        {
            var warriorconf = App.Instance.configMgr.GetHeroConf(type, 0);
            // Quality 4 or higher stops here to load and show the hero model. Lower quality just
            // leaves the grid item visible and moves on.
            if (warriorconf.hero.quality >= 4)
            {
                m_State = TenRecruitState.eShowHero;
                ShowHeroInTen();
            }
            else
            {
                soulDes.gameObject.SetActive(false);
                ChangeToSoul.text = string.Empty;
                CheckNextItemType();
            }
        }
        else if (DataSysUser.IsSoul(type))
        {
            // A soul flagged fromHero is handled like its source hero (recruitHeroId). Its count
            // is formatted into the text_297 label before the quality check.
            if (BistroLotteryFrame.rewardItems[m_showHeroItemCount].fromHero)
            {
                var soulconf = App.Instance.configMgr.GetSoulConf(type);
                var warriorconf = App.Instance.configMgr.GetHeroConf(soulconf.recruitHeroId, 0);
                if (warriorconf.hero.quality >= 4)
                {
                    m_State = TenRecruitState.eShowHero;
                    ChangeToSoul.text = string.Format(App.Instance.TextMgr.GetMutiText("text_297"), BistroLotteryFrame.rewardItems[m_showHeroItemCount].count);
                    ShowHeroInTen();
                }
                else
                {
                    soulDes.gameObject.SetActive(false);
                    ChangeToSoul.text = string.Format(App.Instance.TextMgr.GetMutiText("text_297"), BistroLotteryFrame.rewardItems[m_showHeroItemCount].count);
                    CheckNextItemType();
                }

            }
            else
            {
                soulDes.gameObject.SetActive(false);
                ChangeToSoul.text = string.Empty;
                CheckNextItemType();
            }
        }
        else
        {
            soulDes.gameObject.SetActive(false);
            ChangeToSoul.text = string.Empty;
            CheckNextItemType();
        }
    }

    /// <summary>
    /// Clears the labels and any model, shows the grid again and moves the index forward. It then
    /// schedules ShowNextItemInTen after m_totime seconds, so the sequence advances one item per
    /// call through Invoke.
    /// </summary>
    private void CheckNextItemType()
    {
        RewardName.text = string.Empty;
        RewardDesc.text = string.Empty;
        ChangeToSoul.text = string.Empty;
        DestroyModel();
        TenRoot.SetActive(true);
        StarFlag.SetActive(false);
        m_showHeroItemCount++;
        Invoke("ShowNextItemInTen", m_totime);
    }
    /// <summary>
    /// Switches the view from the grid to a model for the current item. The labels hidden here are
    /// shown again by ShowHeroAndUIs once the model is ready.
    /// </summary>
    private void ShowHeroInTen()
    {
        DestroyModel();
        TenRoot.SetActive(false);
        soulDes.gameObject.SetActive(false);
        RewardName.gameObject.SetActive(false);
        RewardDesc.gameObject.SetActive(false);
        ChangeToSoul.gameObject.SetActive(false);

        bool isHero = true;
        PBSoulFragmentConf soulconf = null;
        PBWarriorConf warriorconf = null;
        // Only hero rewards and fromHero souls reach this method, so any non-hero type here is
        // read as a soul.
        var type = BistroLotteryFrame.rewardItems[m_showHeroItemCount].type;
        if (DataSysUser.IsHero(type))
        {
            SendGoHeroEvent(type);
            warriorconf = App.Instance.configMgr.GetHeroConf(type, 0);

        }
        else
        {
            isHero = false;
            soulconf = App.Instance.configMgr.GetSoulConf(type);
            warriorconf = App.Instance.configMgr.GetHeroConf(soulconf.recruitHeroId, 0);
        }
        // m_ModelQuality and m_ModelWarriorConf must be set before SetHeroModel, because its loads
        // and the later star display read them.
        m_ModelQuality = warriorconf.hero.quality;
        RewardName.text = App.Instance.TextMgr.GetMutiText(warriorconf.nameId);
        RewardDesc.text = App.Instance.TextMgr.GetMutiText(warriorconf.descId);
        RewardName.color = GetQualityColor(warriorconf.hero.quality);
        m_ModelWarriorConf = warriorconf;
        SetHeroModel();
        App.Instance.SoundMgr.Play(AudioResources.hero, false, false, 1f);
        // Simulate(0) resets each effect to its start, so Play restarts it from the beginning
        // rather than continuing an earlier run.
        for (var i = 0; i < m_particles.Length; i++)
        {
            m_particles[i].Simulate(0f);
            m_particles[i].Play();
        }
    }

    /// <summary>
    /// Ends the sequence. Restoring the cost and continue controls and setting eNull lets the next
    /// CloseUI actually close the frame.
    /// </summary>
    private void TenRecruitOver()
    {
        Mojo.SetActive(true);
        ContinueRecruitButton.SetActive(true);
        CheckMyHero.SetActive(false);
        soulDes.SetActive(false);
        m_showinItem = false;
        m_State = TenRecruitState.eNull;
    }

    /// <summary>
    /// During a ten-draw sequence, only eShowHeroOver does anything here: it returns to the grid
    /// and moves to the next item. Other states ignore the call. After the sequence, m_showinItem
    /// blocks closing while a single-reward model is still loading.
    /// </summary>
    public void CloseUI()
    {
        if (m_State != TenRecruitState.eNull)
        {
            if (m_State == TenRecruitState.eShowHeroOver)
            {
                TenRoot.SetActive(true);
                m_State = TenRecruitState.eShowingSwitch;
                CheckNextItemType();
            }
            return;
        }
        if (m_showinItem)
            return;
        App.Instance.GUIFrameMgr.DeActive(GUIFrameID.BistroLottery, false);
        // Advances the newbie guide only when its current arrow targets the "huawen" object path.
        if (App.Instance.NewbieGuideMgr.currentNewbieGuide != null
            && App.Instance.NewbieGuideMgr.currentNewbieGuide.mArrowDesc.ObjPath == "huawen")
            App.Instance.NewbieGuideMgr.NextStep();
    }

    /// <summary>
    /// Resets the frame for the current rewardItems and then starts either the single-reward
    /// display or the ten-draw sequence.
    /// </summary>
    private void InitUI()
    {
        if (m_particles == null)
            m_particles = effect.GetComponentsInChildren<ParticleSystem>(true);
        // Cancels a reveal still scheduled from an earlier draw, so an old model doesn't appear
        // over the new result.
        CancelInvoke("ShowHeroAndUIs");
        CancelInvoke("CheckNextItemType");
        DestroyModel();
        TenRoot.SetActive(false);
        IconGameObject.SetActive(false);

        ChangeToSoul.text = string.Empty;
        RewardName.text = string.Empty;
        RewardDesc.text = string.Empty;

        m_showinItem = false;

        // needContinue decides whether the cost icon, the continue button and the remaining-count
        // label are offered.
        if (!BistroLotteryFrame.needContinue)
        {
            Mojo.SetActive(false);
            ContinueRecruitButton.SetActive(false);
            GetHeroLeftTime.gameObject.SetActive(false);
        }
        else
        {
            Mojo.SetActive(true);
            ContinueRecruitButton.SetActive(true);
            GetHeroLeftTime.gameObject.SetActive(true);
        }
        CheckMyHero.SetActive(false);
        // Shows how many draws remain until the next tenth. C# keeps the sign of the dividend:
        // LotteryEliteCount 3 gives (2 % 10) and then 10 - 2 = 8; LotteryEliteCount 1 gives 10;
        // LotteryEliteCount 0 gives -1 % 10 = -1 and so 11.
        if (BistroFrame.recruitType != 0)
        {
            var leftTime = DataSysHeroRecruit.LotteryEliteCount - 1;
            leftTime = leftTime % 10;
            leftTime = 10 - leftTime;
            GetHeroLeftTime.text = string.Format(App.Instance.TextMgr.GetMutiText("text_296"), leftTime);
        }
        else
            GetHeroLeftTime.text = string.Empty;
        // recruitType 0 reads tavern config 0 and the gold icon; any other type reads config 1 and
        // the mojo icon. useCrystall chooses the tenCost price over the single cost.
        int cost = 0;
        PBTavernConf tavernconf;
        if (BistroFrame.recruitType == 0)
        {
            tavernconf = App.Instance.configMgr.GetTavernConf(0);
            Mojo.GetComponent<UISprite>().spriteName = "icon_gold";
        }
        else
        {
            Mojo.GetComponent<UISprite>().spriteName = "icon_mojo";
            tavernconf = App.Instance.configMgr.GetTavernConf(1);
        }
        if (BistroFrame.useCrystall)
            cost = tavernconf.tenCost.count;
        else
            cost = tavernconf.cost.count;
        MojoNum.text = cost.ToString();
        // More than one reward means the ten-draw sequence; otherwise the state stays eNull.
        m_State = (BistroLotteryFrame.rewardItems.Count > 1) ? TenRecruitState.eShowingSwitch : TenRecruitState.eNull;
        if (BistroLotteryFrame.rewardItems.Count > 1)
        {
            //ten
            ContinueLabel.text = App.Instance.TextMgr.GetMutiText("hero_lottery_ten_times");
            // The cost and continue controls stay hidden until TenRecruitOver brings them back.
            Mojo.SetActive(false);
            ContinueRecruitButton.SetActive(false);
            CheckMyHero.SetActive(false);
            GetHeroLeftTime.text = string.Empty;
            m_showHeroItemCount = 0;
            m_showinItem = true;

            App.Instance.SoundMgr.Play(AudioResources.hero, false, false, 1f);
            TenRoot.SetActive(true);
            // Grid items from a previous sequence are removed before the new ones are created.
            Radical.DeactivateChildren(RewardGrid.transform);
            Radical.DestroyChildren(RewardGrid.transform);
            m_tenGameObject.Clear();
            foreach (var recruit in BistroLotteryFrame.rewardItems)
            {
                // Each item starts at scale zero so it stays hidden until ShowNextItemInTen tweens
                // it in. DontRequireReceiver means a prefab without a RefreshItem handler raises
                // no error.
                var item = Instantiate(RewardItem) as GameObject;
                item.transform.parent = RewardGrid.transform;
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.zero;
                item.SendMessage("RefreshItem", recruit, SendMessageOptions.DontRequireReceiver);
                m_tenGameObject.Add(item);
            }
            // The grid is laid out before the first reveal, because each tween's target is read
            // from the item's position.
            RewardGrid.GetComponent<UIGrid>().ForceReposition();
            ShowNextItemInTen();
        }
        else
        {
            //one
            var type = BistroLotteryFrame.rewardItems[0].type;
            ContinueLabel.text = App.Instance.TextMgr.GetMutiText("hero_lottery_continue");
            // soulDes is visible only for soul rewards.
            soulDes.gameObject.SetActive(DataSysUser.IsSoul(type));
            ArtifactBoarder.SetActive(false);
            if (DataSysUser.IsEquip(type))
            {
                var PBEquipConf = App.Instance.configMgr.GetEquipConf(type);
                RefreshIcon(ItemAtlas, PBEquipConf.icon, PBEquipConf.quality, false, BistroLotteryFrame.rewardItems[0].count);
                RewardName.text = App.Instance.TextMgr.GetMutiText(PBEquipConf.nameId);
                RewardDesc.text = App.Instance.TextMgr.GetMutiText(PBEquipConf.information);
            }
            else if (DataSysUser.IsEquipFragment(type))
            {
                var PBEquipConf = App.Instance.configMgr.GetEquipFragmentConf(type);
                var EquipConf = App.Instance.configMgr.GetEquipConf(PBEquipConf.equipGid);
                RefreshIcon(ItemAtlas, EquipConf.icon, EquipConf.quality, false, BistroLotteryFrame.rewardItems[0].count);
                RewardName.text = App.Instance.TextMgr.GetMutiText(PBEquipConf.nameId);
                RewardDesc.text = App.Instance.TextMgr.GetMutiText(PBEquipConf.info);
                ArtifactBoarder.SetActive(true);
            }
            else if (DataSysUser.IsArtifact(type))
            {
                var PBArtifactConf = App.Instance.configMgr.GetArtifactConf(type);
                RefreshIcon(ArtifactAtlas, PBArtifactConf.icon, PBArtifactConf.quality, false, BistroLotteryFrame.rewardItems[0].count);
                RewardName.text = App.Instance.TextMgr.GetMutiText(PBArtifactConf.nameId);
                RewardDesc.text = App.Instance.TextMgr.GetMutiText(PBArtifactConf.info);
                ArtifactBoarder.SetActive(true);
            }
            else if (DataSysUser.IsArtifactFragment(type))
            {
                var PBArtifactConf = App.Instance.configMgr.GetArtifactFragmentConf(type);
                var artifactConf = App.Instance.configMgr.GetArtifactConf(PBArtifactConf.synthesisArtifactGid);
                RefreshIcon(ArtifactAtlas, PBArtifactConf.icon, artifactConf.quality, false, BistroLotteryFrame.rewardItems[0].count);
                RewardName.text = App.Instance.TextMgr.GetMutiText(PBArtifactConf.nameId);
                RewardDesc.text = App.Instance.TextMgr.GetMutiText(PBArtifactConf.desc);
                UIUtils.ChangeArtifactIconByIndex(ref Icon, PBArtifactConf.cutId);
                ArtifactBoarder.SetActive(true);
            }
            else if (DataSysUser.IsGem(type))
            {
                var PBEquipConf = App.Instance.configMgr.GetGemConf(type);
                // The gem's display data comes from its level entry, picked by the reward's level.
                // The icon uses a fixed quality of 3 and shows no stars.
                var levelConf = PBEquipConf.levels[BistroLotteryFrame.rewardItems[0].level];
                RefreshIcon(ItemAtlas, levelConf.icon, 3, false, BistroLotteryFrame.rewardItems[0].count, true);
                RewardName.text = App.Instance.TextMgr.GetMutiText(levelConf.nameId);
                RewardDesc.text = App.Instance.TextMgr.GetMutiText(levelConf.descId);
            }
            else if (DataSysUser.IsItem(type))
            {
                var PBitemConf = App.Instance.configMgr.GetItemConf(type);
                RefreshIcon(HighlordAtlas, PBitemConf.icon, PBitemConf.quality, false, BistroLotteryFrame.rewardItems[0].count);
                RewardName.text = App.Instance.TextMgr.GetMutiText(PBitemConf.nameId);
                RewardDesc.text = App.Instance.TextMgr.GetMutiText(PBitemConf.descId);
            }
            else if (DataSysUser.IsHero(type))
            {
                SendGoHeroEvent(type);

                CheckMyHero.SetActive(true);
                var warriorconf = App.Instance.configMgr.GetHeroConf(type, 0);
                m_ModelWarriorConf = warriorconf;
                // With a single reward, m_State was set to eNull above, so this test holds and the
                // model path is taken.
                if (m_State == TenRecruitState.eNull
                    || (m_State != TenRecruitState.eNull && warriorconf.hero.quality >= 4))
                {
                    // m_showinItem keeps CloseUI from closing the frame until ShowHeroAndUIs
                    // clears it.
                    m_showinItem = true;
                    m_ModelQuality = warriorconf.hero.quality;
                    SetHeroModel();
                    PrepareUIforHeroShow(false);

                    for (var i = 0; i < m_particles.Length; i++)
                    {
                        m_particles[i].Simulate(0f);
                        m_particles[i].Play();
                    }
                    App.Instance.SoundMgr.Play(AudioResources.hero, false, false, 1f);
                }
                else
                {
                    RefreshIcon(HeroAtlas, warriorconf.icon, warriorconf.hero.quality, false, 0);
                }
                RewardName.text = App.Instance.TextMgr.GetMutiText(warriorconf.nameId);
                RewardDesc.text = App.Instance.TextMgr.GetMutiText(warriorconf.descId);
                RewardName.color = GetQualityColor(warriorconf.hero.quality);
                // An empty soulNum makes PrepareUIforHeroShow(true) hide soulDes later.
                soulNum.text = string.Empty;
            }
            else if (DataSysUser.IsSoul(type))
            {
                var soulconf = App.Instance.configMgr.GetSoulConf(type);
                var warriorconf = App.Instance.configMgr.GetHeroConf(soulconf.recruitHeroId, 0);
                m_ModelWarriorConf = warriorconf;
                if (BistroLotteryFrame.rewardItems[0].fromHero)
                {
                    m_showinItem = true;
                    m_ModelQuality = warriorconf.hero.quality;
                    SetHeroModel();
                    PrepareUIforHeroShow(false);

                    for (var i = 0; i < m_particles.Length; i++)
                    {
                        m_particles[i].Simulate(0f);
                        m_particles[i].Play();
                    }
                    App.Instance.SoundMgr.Play(AudioResources.hero, false, false, 1f);
                    RewardName.text = App.Instance.TextMgr.GetMutiText(warriorconf.nameId);
                    RewardDesc.text = App.Instance.TextMgr.GetMutiText(warriorconf.descId);
                    RewardName.color = GetQualityColor(warriorconf.hero.quality);

                    var manager = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
                    var soulfragment = manager.GetSoul(soulconf.gid);
                    // The number shown is the player's current soul count read from
                    // DataSysWarrior, not the amount just drawn.
                    soulNum.text = soulfragment.count.ToString();
                    ChangeToSoul.text = string.Format(App.Instance.TextMgr.GetMutiText("text_297"), BistroLotteryFrame.rewardItems[0].count);
                }
                else
                {
                    // Souls not flagged fromHero get a flat icon with the soul marker and the
                    // drawn count.
                    RefreshIcon(HeroAtlas, warriorconf.icon, warriorconf.hero.quality, true, BistroLotteryFrame.rewardItems[0].count);
                    RewardName.text = App.Instance.TextMgr.GetMutiText(warriorconf.nameId);
                    RewardDesc.text = App.Instance.TextMgr.GetMutiText(warriorconf.descId);
                    var manager = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
                    var soulfragment = manager.GetSoul(soulconf.gid);
                    soulNum.text = soulfragment.count.ToString();
                    ChangeToSoul.text = string.Empty;
                }
            }
        }
    }

    /// <summary>
    /// Raises a recruit HarvestSoldierEvent for one unit of this hero type at the first elfpavilion
    /// building. A matching building must exist, or DataID is read from null.
    /// </summary>
    private static void SendGoHeroEvent(int type)
    {
        var building = App.Instance.LogicSceneMgr.GetFirstBuildingByType((int)GlobalType.elfpavilion);
        var evt = new HarvestSoldierEvent(type, 1, building.DataID);
        evt.isRecruit = true;
        App.Instance.EventMgr.SendEvent(evt);
    }

    /// <summary>
    /// Shows or hides all result controls together. Stars are drawn only on show, and soulDes is
    /// hidden again when there is no soul count to display.
    /// </summary>
    private void PrepareUIforHeroShow(bool show)
    {
        Mojo.SetActive(show);
        ContinueRecruitButton.SetActive(show);
        CheckMyHero.SetActive(show);
        RewardName.gameObject.SetActive(show);
        RewardDesc.gameObject.SetActive(show);
        ChangeToSoul.gameObject.SetActive(show);
        StarFlag.SetActive(show);
        soulDes.SetActive(show);
        if (show)
        {
            RefreshFlagStar(m_ModelQuality);
            if (string.IsNullOrEmpty(soulNum.text))
                soulDes.SetActive(false);
        }
    }

    /// <summary>
    /// Runs through Invoke after HeroShowTimeDelay. It reveals the model and loops "idle" when the
    /// model has that clip.
    /// </summary>
    private void ShowHeroAndUIs()
    {
        if (null != m_UIModelRoot)
        {
            m_UIModelRoot.SetActive(true);
            if (null != m_UIModelRoot.GetComponent<Animation>()["idle"])
            {
                m_UIModelRoot.GetComponent<Animation>()["idle"].wrapMode = WrapMode.Loop;
                m_UIModelRoot.GetComponent<Animation>().Play("idle");
            }
        }
        // In the ten-draw sequence, this moves to eShowHeroOver so the next CloseUI resumes the
        // sequence. m_showinItem stays true here; TenRecruitOver clears it.
        if (m_State == TenRecruitState.eShowHero)
        {
            //ten
            m_State = TenRecruitState.eShowHeroOver;
            RefreshFlagStar(m_ModelQuality);
            RewardName.gameObject.SetActive(true);
            RewardDesc.gameObject.SetActive(true);
            CheckMyHero.SetActive(false);
            ChangeToSoul.gameObject.SetActive(true);
            return;
        }
        else
        {
            // Without needContinue, only the name, description and stars appear. Otherwise the
            // full set, including the buttons, is shown.
            if (!BistroLotteryFrame.needContinue)
            {
                Mojo.SetActive(false);
                ContinueRecruitButton.SetActive(false);
                CheckMyHero.SetActive(false);
                RewardName.gameObject.SetActive(true);
                RewardDesc.gameObject.SetActive(true);
                RefreshFlagStar(m_ModelQuality);
            }
            else
                PrepareUIforHeroShow(true);
        }
        // Closing is allowed again now that the single-reward model is fully shown.
        m_showinItem = false;
    }

    /// <summary>
    /// Requests the mesh, texture and animation assets; each arrives in its own callback. The
    /// texture path must be at least 13 characters and the model name must contain an underscore,
    /// or Substring throws.
    /// </summary>
    private void SetHeroModel()
    {
        App.Instance.ResMgr.GetAsset(m_ModelWarriorConf.model + ".prefab", m_ModelWarriorConf.model + ".prefab", new ResListener(OnLoadMeshPrefab, string.Empty));
        var texpath = m_ModelWarriorConf.texture.Substring(0, 13);
        App.Instance.ResMgr.GetAsset(m_ModelWarriorConf.texture + ".png", texpath + "_tex", new ResListener(OnLoadTexture, string.Empty));
        // The animation asset name is the model name cut at its last underscore. For example,
        // "a_b_1" gives "a_b_ani.prefab".
        var anipath = m_ModelWarriorConf.model.Substring(0, m_ModelWarriorConf.model.LastIndexOf("_"));
        App.Instance.ResMgr.GetAsset(anipath + "_ani.prefab", anipath + "_ani.prefab", new ResListener(OnLoadAniPrefab, string.Empty));
    }

    /// <summary>
    /// Removes the shown model and clears the loaded assets and flags, so the next model waits for
    /// a complete new set. Particles are stopped and cleared when the array exists.
    /// </summary>
    private void DestroyModel()
    {
        if (m_UIModelRoot != null)
        {
            DestroyImmediate(m_UIModelRoot);
            m_UIModelRoot = null;
        }
        m_heroMeshLoaded = null;
        m_textureLoaded = null;
        m_LoadedAniPrefab = null;
        m_isMeshPrefabLoaded = false;
        m_isTextureLoaded = false;
        m_IsAniPrefabLoaded = false;
        if (m_particles == null)
            return;
        for (int i = 0; i < m_particles.Length; i++)
        {
            m_particles[i].Stop();
            m_particles[i].Clear();
        }
    }

    private void OnLoadMeshPrefab(UnityEngine.Object resource, string resPath)
    {
        // A failed load leaves its flag false, so the model for this request is never built.
        if (null == resource)
            return;
        m_heroMeshLoaded = resource;
        m_isMeshPrefabLoaded = true;
        ResReadyNotify();
    }

    private void OnLoadAniPrefab(UnityEngine.Object resource, string resPath)
    {
        if (null == resource)
            return;
        m_LoadedAniPrefab = resource;
        m_IsAniPrefabLoaded = true;
        ResReadyNotify();
    }

    private void OnLoadTexture(UnityEngine.Object resource, string resPath)
    {
        if (null == resource)
            return;
        m_textureLoaded = resource;
        m_isTextureLoaded = true;
        ResReadyNotify();
    }

    /// <summary>
    /// Called after each asset arrives. It builds the model only when all three flags are set. If
    /// the frame is inactive, the flags are reset and nothing is built.
    /// </summary>
    private void ResReadyNotify()
    {
        if (!gameObject.activeSelf)
        {
            m_isMeshPrefabLoaded = false;
            m_isTextureLoaded = false;
            m_IsAniPrefabLoaded = false;
            return;
        }
        HeroRoot.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        if (m_isMeshPrefabLoaded && m_isTextureLoaded && m_IsAniPrefabLoaded)
        {
            // The model is created hidden and parented under HeroRoot at the origin.
            // ShowHeroAndUIs activates it later.
            m_UIModelRoot = Instantiate(m_heroMeshLoaded) as GameObject;
            m_UIModelRoot.transform.parent = HeroRoot.transform;
            m_UIModelRoot.transform.localPosition = Vector3.zero;
            m_UIModelRoot.transform.localRotation = Quaternion.identity;

            CharacterLoader.CopyAnimation(m_UIModelRoot, m_LoadedAniPrefab);

            var tex = m_textureLoaded as Texture;
            foreach (var renderer in m_UIModelRoot.GetComponentsInChildren<SkinnedMeshRenderer>())
            {
                // Each skinned renderer moves to the GUI layer with a Diffuse material drawn at
                // render queue 4000 and uses the loaded texture. Reading renderer.material makes a
                // per-renderer copy, which is tracked for OnDestroy.
                renderer.gameObject.layer = LayerMask.NameToLayer("GUI");
                var material = renderer.material;
                material.shader = Shader.Find("Diffuse");
                material.renderQueue = 4000;
                material.mainTexture = tex;
                m_heroMeshMaterials.Add(material);
            }
            // The hero config sets the display scale (uiSize multiplies the prefab's scale) and
            // the facing angle (uiDirection replaces the 180-degree rotation set above).
            var warriorconf2 = App.Instance.configMgr.GetHeroConf(m_ModelWarriorConf.gid, 0);
            var ls = m_UIModelRoot.transform.localScale;
            ls *= warriorconf2.uiSize;
            m_UIModelRoot.transform.localScale = ls;
            HeroRoot.transform.rotation = Quaternion.Euler(0f, (float)warriorconf2.uiDirection, 0f);
            m_UIModelRoot.SetActive(false);
            Logger.Log(" *********************** ResReadyNotify *********************** ");
            Invoke("ShowHeroAndUIs", HeroShowTimeDelay);
        }
    }

    private void Drag(Vector2 delta)
    {
        // Turns the model about its vertical axis by the horizontal drag amount, in degrees.
        if (null != m_UIModelRoot)
            m_UIModelRoot.transform.Rotate(Vector3.up, -delta.x);
    }

    private void PlayAnimation(string ani)
    {
        if (null != m_UIModelRoot)
        {
            var animation = m_UIModelRoot.GetComponent<Animation>();
            // A new clip starts only while idle is playing, so a tap can't interrupt another
            // action. Idle is queued to follow it.
            if (!animation.IsPlaying("idle"))
                return;
            animation.Play(ani);
            animation.PlayQueued("idle");
        }
    }

    /// <summary>
    /// Works out whether the next draw should use hero points or crystals, then sends the request.
    /// For recruitType 0, that is when a free-draw timer is running or the daily count has reached
    /// maxDailyCount. For other types, it is a crystal draw, a positive LotteryEliteCount, or the
    /// daily elite limit reached.
    /// </summary>
    public void RecruitAgain()
    {
        var tavernconf = App.Instance.configMgr.GetTavernConf(BistroFrame.recruitType);

        if (BistroFrame.recruitType == 0)
        {
            BistroFrame.useHeroPointOrCrystal = (DataSysHeroRecruit.NextCustomRewardTime > 0) || ((DataSysHeroRecruit.DailyCustomCount >= tavernconf.maxDailyCount)) || false;
        }
        else
        {
            BistroFrame.useHeroPointOrCrystal = BistroFrame.useCrystall || (DataSysHeroRecruit.LotteryEliteCount > 0) || (DataSysHeroRecruit.DailyEliteCount >= tavernconf.maxDailyCount) || false;
        }

        if(BistroFrame.useCrystall)
            ContinueRecruitButton.SetActive(false);

        // The collider stays off until RecruitNetMessageBack, which blocks repeat taps while the
        // request is pending.
        ContinueRecruitButton.GetComponent<BoxCollider>().enabled = false;

        // 网络消息
        Http_HeroManagemnet_Sender.SendHeroRecruitRequest();

    }

    public void RecruitNetMessageBack()
    {
        // Re-enables the continue button's collider that RecruitAgain turned off.
        ContinueRecruitButton.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Opens the hero information frame for the first reward and closes this frame. A hero reward
    /// is looked up by its id; a soul is looked up through the hero that owns it.
    /// </summary>
    public void ViewHero()
    {

        var type = BistroLotteryFrame.rewardItems[0].type;
        var manager = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
        PBViewHero herobj;
        if (DataSysUser.IsHero(type))
        {
            herobj = manager.GetHero(BistroLotteryFrame.rewardItems[0].id);
        }
        else
        {
            herobj = manager.GetHeroBySoulID(type);
        }
        HeroInformationFrame.EnterFrame(herobj, 0);

        App.Instance.GUIFrameMgr.DeActive(GUIFrameID.BistroLottery, false);

    }

    /// <summary>
    /// The icon parameter carries the quality. It sets the frame sprites, the name colour and the
    /// star count. A count of 1 or less shows no number, and noStar draws no stars.
    /// </summary>
    private void RefreshIcon(UIAtlas atlas, string spriteName, int icon, bool showSuipanSoul, int count, bool noStar = false)
    {
        IconGameObject.SetActive(true);
        Icon.atlas = atlas;
        Icon.spriteName = spriteName;
        IconBackGound.spriteName = UIUtils.GetSpriteNameByQuality(icon);
        IconBackGoundTex.spriteName = UIUtils.GetBackgroundNameByQuality(icon);
        ItemNum.text = count > 1 ? count.ToString() : string.Empty;
        SoulIcon.SetActive(showSuipanSoul);
        RewardName.color = GetQualityColor(icon);
        if (noStar)
        {
            RefreshIconStar(0);
        }
        else
        {
            RefreshIconStar(icon);
        }
        StarFlag.SetActive(false);

    }

    /// <summary>
    /// Draws quality plus one stars for qualities 1 to 3 and five stars for 4 and 5, spaced 20
    /// apart around zero. For example, quality 2 gives x = -20, 0 and 20. Any other value,
    /// including 0, draws none.
    /// </summary>
    private void RefreshIconStar(int quality)
    {
        Radical.DestroyChildren(StarParent.transform);
        switch (quality)
        {

            case 1:
                AddStar(new Vector3(-10f, 0f, 0f), 0, StarParent, Star, false);
                AddStar(new Vector3(10f, 0f, 0f), 1, StarParent, Star, false);
                break;
            case 2:
                AddStar(new Vector3(-20f, 0f, 0f), 0, StarParent, Star, false);
                AddStar(new Vector3(0f, 0f, 0f), 1, StarParent, Star, false);
                AddStar(new Vector3(20f, 0f, 0f), 2, StarParent, Star, false);
                break;
            case 3:
                AddStar(new Vector3(-30f, 0f, 0f), 0, StarParent, Star, false);
                AddStar(new Vector3(-10f, 0f, 0f), 1, StarParent, Star, false);
                AddStar(new Vector3(10f, 0f, 0f), 2, StarParent, Star, false);
                AddStar(new Vector3(30f, 0f, 0f), 3, StarParent, Star, false);
                break;
            case 4:
            case 5:
                AddStar(new Vector3(-40f, 0f, 0f), 0, StarParent, Star, false);
                AddStar(new Vector3(-20f, 0f, 0f), 1, StarParent, Star, false);
                AddStar(new Vector3(0f, 0f, 0f), 2, StarParent, Star, false);
                AddStar(new Vector3(20f, 0f, 0f), 3, StarParent, Star, false);
                AddStar(new Vector3(40f, 0f, 0f), 4, StarParent, Star, false);
                break;
        }
    }

    /// <summary>
    /// Same layout as RefreshIconStar, but on the hero flag and with the animated entry from
    /// AddStar.
    /// </summary>
    private void RefreshFlagStar(int quality)
    {
        StarFlag.SetActive(true);
        Radical.DestroyChildren(HeroStarParent.transform);
        switch (quality)
        {
            case 1:
                AddStar(new Vector3(-10f, 0f, 0f), 0, HeroStarParent, HeroStar, true);
                AddStar(new Vector3(10f, 0f, 0f), 1, HeroStarParent, HeroStar, true);
                break;
            case 2:
                AddStar(new Vector3(-20f, 0f, 0f), 0, HeroStarParent, HeroStar, true);
                AddStar(new Vector3(0f, 0f, 0f), 1, HeroStarParent, HeroStar, true);
                AddStar(new Vector3(20f, 0f, 0f), 2, HeroStarParent, HeroStar, true);
                break;
            case 3:
                AddStar(new Vector3(-30f, 0f, 0f), 0, HeroStarParent, HeroStar, true);
                AddStar(new Vector3(-10f, 0f, 0f), 1, HeroStarParent, HeroStar, true);
                AddStar(new Vector3(10f, 0f, 0f), 2, HeroStarParent, HeroStar, true);
                AddStar(new Vector3(30f, 0f, 0f), 3, HeroStarParent, HeroStar, true);
                break;
            case 4:
            case 5:
                AddStar(new Vector3(-40f, 0f, 0f), 0, HeroStarParent, HeroStar, true);
                AddStar(new Vector3(-20f, 0f, 0f), 1, HeroStarParent, HeroStar, true);
                AddStar(new Vector3(0f, 0f, 0f), 2, HeroStarParent, HeroStar, true);
                AddStar(new Vector3(20f, 0f, 0f), 3, HeroStarParent, HeroStar, true);
                AddStar(new Vector3(40f, 0f, 0f), 4, HeroStarParent, HeroStar, true);
                break;
        }
    }

    private void AddStar(Vector3 pos, int index, GameObject parentObj, GameObject prefab, bool showAni)
    {

        var star = Instantiate(prefab) as GameObject;
        star.SetActive(true);
        star.transform.parent = parentObj.transform;
        // Animated stars start at scale zero and are driven by the tweens added below.
        star.transform.localScale = showAni ? Vector3.zero : Vector3.one;
        // Animated stars start at twice their final spacing; static ones scale their spacing by
        // GameItem.scale.
        star.transform.localPosition = showAni ? new Vector3(pos.x * 2.0f, 0, 0) : new Vector3(pos.x * GameItem.scale, pos.y, pos.z);
        if (showAni)
        {
            var tweenAlpha = star.AddComponent<TweenAlpha>();
            tweenAlpha.from = 0f;
            tweenAlpha.to = 1;
            tweenAlpha.duration = 0.2f;
            // Stars appear in turn, 0.2 s apart. Index 0 starts at 0.3 s and index 4 at 1.1 s.
            tweenAlpha.delay = 0.3f + index * 0.2f;

            var tweenscale = star.AddComponent<TweenScale>();
            // Each animated star shrinks from seven times its size to its normal size while fading
            // in.
            tweenscale.from = Vector3.one * 7;
            tweenscale.to = Vector3.one;
            tweenscale.duration = 0.2f;
            tweenscale.delay = 0.3f + index * 0.2f;
        }
    }

    /// <summary>
    /// Name colour by quality: 0 and 1 white, 2 green, 3 blue, 4 and 5 purple. Any other value
    /// stays white.
    /// </summary>
    private Color32 GetQualityColor(int quality)
    {

        var col32 = new Color32(255, 255, 255, 255);

        switch (quality)
        {
            case 0:
            case 1:
                col32 = new Color32(255, 255, 255, 255);
                break;
            case 2:
                col32 = new Color32(111, 225, 93, 255);
                break;
            case 3:
                col32 = new Color32(40, 169, 225, 255);
                break;
            case 4:
            case 5:
                col32 = new Color32(188, 43, 255, 255);
                break;
        }
        return col32;
    }
}
