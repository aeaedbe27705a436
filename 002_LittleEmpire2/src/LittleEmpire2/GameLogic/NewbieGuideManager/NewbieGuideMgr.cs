/*
 * Builds a table of step-by-step guide sequences and walks one of them at a time, each step
 * pointing at an object path and showing prompt text. Init fills guideDict, keying each guide id
 * to an ordered list of NewbieGuide steps; each step takes its arrow settings from code and its
 * text and scenario id from the guide detail config row for that id and step number.
 * SetActiveGuide selects a list, and SetActiveNextGuide queues a follow-up. Each accepted NextStep
 * call either starts step 0 or, when the game state matches the current step's mScenarioIndex,
 * exits that step and starts the next, finishing the guide after the last one. Calls are dropped
 * while the Scenario frame is open or the current step's stay time is positive. Update and OnGUI
 * forward to the running step, and Shutdown, while an unfinished guide is active, exits and
 * releases its steps and empties the table, so Init must run again before any guide can be
 * selected.
 */
using System.Collections.Generic;
using UnityEngine;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic.UI;

namespace LittleEmpire2.GameLogic.NewbieGuideManager
{
    /// <summary>
    /// All state sits in public fields. NextStep sets currentNewbieGuide to
    /// currentGuides[currentNewbieGuideIndex] each time it starts or advances a step, and nulls
    /// both currentNewbieGuide and currentGuides when a guide finishes. After that, completed gates
    /// NextStep, Update, OnGUI and Shutdown until SetActiveGuide clears it.
    /// </summary>
    public class NewbieGuideMgr
    {
        #region Data

        /// <summary>
        /// Maps a guide id to its ordered step list. Init fills ids 1 to 21, list position is play
        /// order, and the step at index k got its text from detail row k + 1 of the same id.
        /// SetActiveGuide and SetActiveNextGuide hand out these same List objects, not copies, so
        /// clearing currentGuides or nextGuide also empties the entry stored here.
        /// </summary>
        public Dictionary<int, List<NewbieGuide>> guideDict = new Dictionary<int, List<NewbieGuide>>();

        /// <summary>
        /// 当前新手引导
        /// </summary>
        public NewbieGuide currentNewbieGuide;

        /// <summary>
        /// 当前激活的引导列表
        /// </summary>
        public List<NewbieGuide> currentGuides;

        /// <summary>
        /// 当前引导步骤
        /// </summary>
        public int currentNewbieGuideIndex = -1;

        /// <summary>
        /// 当前引导id
        /// </summary>
        public int currentNewbieStep;

        /// <summary>
        /// 引导是否完成
        /// </summary>
        public bool completed = false;

        /// <summary>
        /// 是否强制引导
        /// </summary>
        public bool isForce = false;

        /// <summary>
        /// 下一个引导
        /// </summary>
        public List<NewbieGuide> nextGuide = null;

        /// <summary>
        /// 下一个引导id
        /// </summary>
        public int nextStep = 0;

        private int curGuideStep = 0;
        #endregion

        #region 初始化
        /// <summary>
        /// Builds 21 guides, ids 1 to 21, with 15 builders, several of them used more than once.
        /// Each builder returns early when its id is present, so a second Init adds nothing, while
        /// an Init after Shutdown builds everything again. Steps read the guide detail config, and
        /// TextMgr for any row found, so both must be reachable through App.Instance before Init
        /// runs.
        /// </summary>
        public void Init()
        {
            // Each builder stores its list under the id it is given and also uses that id to fetch
            // the guide's detail rows. An id here must therefore match both what callers pass to
            // SetActiveGuide and the rows in the guide detail config.
            InitNewbieGuideArena(1);
            InitEquipNewbieGuide(2);
            // This builder also serves ids 6 and 15. The result is three separate lists with
            // matching targets, whose text and scenario ids come from each id's own detail rows.
            InitNewbieGuideHeroToBattle(3);
            // Ids 1, 4, 7 and 18 are the only guides with steps checked against a game state other
            // than 4; every other guide built here checks only state 4.
            InitNewbieGuideArena2(4);
            // Like the guides at 14, 18 and 20, GetHero opens with a type 2 step aimed at a scene
            // object name, where the other guides open on a canvas button.
            InitNewbieGuideGetHero(5);
            InitNewbieGuideHeroToBattle(6);
            InitNewbieGuideArena3(7);
            InitNewbieGuideHeroUpgrade(8);
            InitNewbieGuideTask(9);
            // ArenaNoForce builds a single-step list; the same layout is built again for ids 12
            // and 16.
            InitNewbieGuideArenaNoForce(10);
            InitNewbieGuideHeroSkillUpgrade(11);
            InitNewbieGuideArenaNoForce(12);
            // Id 13 is the only guide whose steps all have GuideCount 1.
            InitNewbieGuideMail(13);

            InitNewbieGuideHeroSoul(14);//8战胜后第一次祭坛newbie

            InitNewbieGuideHeroToBattle(15);   //上阵英雄
            InitNewbieGuideArenaNoForce(16); //下一关
            // InitBuilding's three-step layout is built for ids 17, 19 and 21.
            InitBuilding(17);
            // Id 18 is the longest guide at ten steps, and the only one whose steps go from state
            // 8 back to state 4.
            InitNewbieGuideRob(18);
            InitBuilding(19);
            InitNewbieGuideBattleList(20);
            InitBuilding(21);//造建筑
        }


        /// <summary>
        /// Copies the configured text and scenario id onto a step. If the config row is missing,
        /// the step keeps its default text, scenario id and mTextStayTimes.
        /// </summary>
        private void SetTextAndModel(NewbieGuide info, PBGuideDetailConf actorModel)
        {
            // Only a null row skips both assignments. Any row that is found overwrites the prompt
            // text and mGuideId, even when its text resolves to nothing or its scenarioId is zero.
            if (actorModel == null)
            {
                return;
            }
            // The row's text field is passed through TextMgr.GetMutiText, and what comes back
            // becomes the prompt text on the step's text descriptor.
            info.mTextDesc.PromptText = App.Instance.TextMgr.GetMutiText(actorModel.text);
            // mGuideId takes the row's scenarioId, and its sign alone picks the stay time below: a
            // scenarioId of 7 gives 2, while 0 or -1 gives 0.
            info.mGuideId = actorModel.scenarioId;
            // A step with a scenario gets a 2-second interval. NextStep refuses to advance while
            // the current step's mTextStayTimes is above zero, so such a step holds the guide until
            // that value drops to zero or below.
            if (info.mGuideId > 0)
            {
                info.mTextStayTimes = 2f;
            }
            else
            {
                // A scenario id of 0 or below sets the stay time to 0, so at setup the stay-time
                // check in NextStep does not hold this step.
                info.mTextStayTimes = 0;
            }
        }
        /// <summary>
        /// 初始化选择英雄
        /// </summary>
        private void InitChooseHero(int guideId)
        {
            // Dictionary.Add at the end would throw on an id that is already present. This check
            // keeps an existing entry unchanged, and nothing here is rebuilt. Every builder below
            // opens with the same check.
            if (guideDict.ContainsKey(guideId))
            {
                return;
            }
            List<NewbieGuide> ngList = new List<NewbieGuide>();

            // One step only: the first accepted NextStep starts it, and because index 0 is then
            // also the last index, the next accepted call finishes the guide.
            NewbieGuide info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 753;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "NoTarget";
            info.mArrowDesc.EventName = "Pass";

            // Detail rows are addressed by guide id and a 1-based step number that follows list
            // order. This one step reads row 1, and a missing row leaves its default text.
            var actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 1);
            SetTextAndModel(info, actorModelText);

            ngList.Add(info);
            // The list goes into guideDict only after all its steps are built.
            guideDict.Add(guideId, ngList);
        }
        /// <summary>
        /// 初始化邮件引导
        /// </summary>
        /// <param name="guideId"></param>
        private void InitNewbieGuideMail(int guideId)
        {
            // Same duplicate-id guard as above: an id already in guideDict is left as it is.
            if (guideDict.ContainsKey(guideId))
            {
                return;
            }
            List<NewbieGuide> ngList = new List<NewbieGuide>();

            // Five steps reading detail rows 1 to 5, all checked against game state 4.
            NewbieGuide info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 1;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 5;
            info.mScenarioIndex = 4;
            // Canvas 5 with a path under Camera/Panel/BottomRight is the first target in most
            // guides here, 12 of the 17 builders. The others open on canvas 753 or on a type 2
            // scene object.
            info.mArrowDesc.ObjPath = "Camera/Panel/BottomRight/ButtonMail";
            info.mArrowDesc.EventName = "MailFrmMsg";
            var actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 1);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            // info is pointed at a new object for each step. Filling the previous object again
            // would leave several list entries referring to one instance, all holding the last
            // step's values.
            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 1;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 18;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Tab0:SystemMail/Grid/MailItem(Clone)";
            info.mArrowDesc.EventName = "Pass";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 2);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 1;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 22;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "AttachmentBtn";
            info.mArrowDesc.EventName = "OnSMUIGetAttachmentBtn";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 3);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 1;
            // One of three steps in this file with a non-zero Delay; the other two are the third
            // steps of the task and skill-upgrade guides.
            info.mArrowDesc.Delay = 300;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 56;
            info.mScenarioIndex = 4;
            // The only step in this file with an empty ObjPath.
            info.mArrowDesc.ObjPath = "";
            info.mArrowDesc.EventName = "OnReceiveRewardCloseBtn";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 4);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 1;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 18;
            info.mScenarioIndex = 4;
            // The mail guide ends back on canvas 18, the canvas of its second step.
            info.mArrowDesc.ObjPath = "CloseBtn";
            info.mArrowDesc.EventName = "CloseMailUIFrame";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 5);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);
            guideDict.Add(guideId, ngList);
        }

        /// <summary>
        /// 初始化newbie新手引导(8战胜后第一次祭坛)
        /// </summary>
        private void InitNewbieGuideHeroSoul(int guideId)
        {
            if (guideDict.ContainsKey(guideId))
                return;

            List<NewbieGuide> ngList = new List<NewbieGuide>();

            NewbieGuide info = new NewbieGuide();
            // All four type 2 steps in this file, here and in the GetHero, Rob and BattleList
            // guides, target a scene object name ending in (Clone), with CanvasType 0 and an empty
            // EventName.
            info.mArrowType = 2;
            info.mArrowDesc.GuideCount = 1;  //这一步进入
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 0;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "b_014_heroesaltar_1(Clone)"; //打开界面
            info.mArrowDesc.EventName = "";
            var actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 1);
            SetTextAndModel(info, actorModelText);

            ngList.Add(info);

            // In each guide that opens with a type 2 step, the second step targets a
            // Camera/Anchor/Panel/MenuPos feature button on canvas 7. In this guide, GuideCount is
            // 1 on just the first two steps.
            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 1; //进入祭坛
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 7;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Camera/Anchor/Panel/MenuPos/ButtonFeature4"; //点击祭坛按钮
            info.mArrowDesc.EventName = "BuildingFeature4Msg";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 2);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 218;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Panel/GridImprint/SoulItem(Clone)";
            info.mArrowDesc.EventName = "Pass";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 3);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            // Canvas 214 with the path huawen is also the last step of the GetHero guide.
            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 214;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "huawen";
            info.mArrowDesc.EventName = "Pass";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 4);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 218;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Close";
            info.mArrowDesc.EventName = "CloseSoulHeroList";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 5);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);


            // Five steps, all checked against game state 4; the last targets canvas 218, the
            // canvas of step 3.
            guideDict.Add(guideId, ngList);
        }

        /// <summary>
        /// 初始化newbie新手引导（招募小池）
        /// </summary>
        private void InitNewbieGuideGetHero(int guideId)
        {
            if (guideDict.ContainsKey(guideId))
                return;

            List<NewbieGuide> ngList = new List<NewbieGuide>();

            // GuideCount is 1 on the first two steps only, as in the HeroSoul guide.
            NewbieGuide info = new NewbieGuide();
            info.mArrowType = 2;
            info.mArrowDesc.GuideCount = 1;  //这一步进入
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 0;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "b_020_herobar_1(Clone)"; //打开招募面板
            info.mArrowDesc.EventName = "";
            var actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 1);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 1; //进入招募
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 7;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Camera/Anchor/Panel/MenuPos/ButtonFeature"; //点击招募按钮
            info.mArrowDesc.EventName = "BuildingFeatureMsg";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 2);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 200;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "1";
            info.mArrowDesc.EventName = "SamllRecruit";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 3);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);


            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 214;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "huawen";
            info.mArrowDesc.EventName = "Pass";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 4);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            // Four steps, all checked against game state 4.
            guideDict.Add(guideId, ngList);
        }

        /// <summary>
        /// 初始化newbie新手引导0
        /// </summary>
        private void InitNewbieGuideHeroToBattle0(int guideId)
        {
            if (guideDict.ContainsKey(guideId))
            {
                return;
            }
            List<NewbieGuide> ngList = new List<NewbieGuide>();

            // Same four targets as InitNewbieGuideHeroToBattle, but here the first three steps
            // have GuideCount 1 and the third raises HeroToFightMsg instead of Pass.
            NewbieGuide info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 1;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 5;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Camera/Panel/BottomRight/ButtonHero";
            info.mArrowDesc.EventName = "ButtonHeroMsg";
            var actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 1);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 1;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 212;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "HeroListPanel/Grid/HeroItemNewbieGuide";
            info.mArrowDesc.EventName = "ActiveHeroMsg";

            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 2);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 1;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 213;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Panel/Grid/ChooseHeroItem(Clone)";
            info.mArrowDesc.EventName = "HeroToFightMsg";

            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 3);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 212;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "ButtonClose";
            info.mArrowDesc.EventName = "HeroToBattleClose";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 4);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);
            guideDict.Add(guideId, ngList);
        }

        /// <summary>
        /// 初始化newbie不强制新手引导
        /// </summary>
        private void InitNewbieGuideArenaNoForce(int guideId)
        {
            if (guideDict.ContainsKey(guideId))
            {
                return;
            }

            // Worked trace for this one-step list: call one moves the index from -1 to 0 and
            // starts the step. Call two finds index 0 equal to Count - 1 and, if game state 4 is
            // current, exits the step and sets completed.
            List<NewbieGuide> ngList = new List<NewbieGuide>();

            NewbieGuide info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 5;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Camera/Panel/BottomRight/ButtonInstance";
            info.mArrowDesc.EventName = "OpenInstanceMsg";
            var actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 1);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            guideDict.Add(guideId, ngList);
        }

        /// <summary>
        /// 初始化Tab按钮主界面视图面板战斗引导
        /// </summary>
        private void InitNewbieGuideArena(int guideId)
        {
            if (guideDict.ContainsKey(guideId))
            {
                return;
            }

            List<NewbieGuide> ngList = new List<NewbieGuide>();

            // The opening step is checked against state 4 and the next three against state 11. The
            // player must be in state 4 to leave step 1 and in state 11 to leave steps 2 to 4.
            NewbieGuide info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 5;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Camera/Panel/BottomRight/ButtonInstance";
            info.mArrowDesc.EventName = "OpenInstanceMsg";
            var actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 1);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            // Type 4 steps with mScenarioIndex 11 target chapter and level buttons. Guides 1, 4 and 7
            // differ only in the level button they point at, plus the extra formation steps in 4
            // and 7.
            info.mArrowType = 4;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 0;
            info.mScenarioIndex = 11;
            info.mArrowDesc.ObjPath = "UI Root/ChapterButtonSet/ChapterButton81000001";
            info.mArrowDesc.EventName = "";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 2);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 4;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 0;
            info.mScenarioIndex = 11;
            info.mArrowDesc.ObjPath = "UI Root/LevelCanvas/LevelBtn89000001";
            info.mArrowDesc.EventName = "";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 3);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            // This is the last state-11 step. It is left while state 11 is current, and the
            // state-8 step after it starts in that same call. The guide moves past that next step
            // only once state 8 is current.
            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 53;
            info.mScenarioIndex = 11;
            info.mArrowDesc.ObjPath = "Difficult0/FightButton0";
            info.mArrowDesc.EventName = "";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 4);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            // Steps whose paths sit under MainUIS use mScenarioIndex 8. NextStep only advances a step when
            // its mScenarioIndex matches the current game state's id, so these steps can only finish
            // while that view is showing.
            info.mArrowType = 3;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 300;
            info.mScenarioIndex = 8;
            // The only type 3 step in this file; unlike the Confirm step after it, it sets no
            // EventName.
            info.mArrowDesc.ObjPath = "MainUIS/SoldierBoard/AnchorBottom/WarriorItem1";
            info.mArrowDesc.EventName = "";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 5);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            // The same Confirm step, canvas 300 in state 8, is the last step of guides 1, 4 and 7
            // and the seventh step of guide 18.
            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 300;
            info.mScenarioIndex = 8;
            info.mArrowDesc.ObjPath = "MainUIS/MainPanel/AnchorBottomRight/Confirm";
            info.mArrowDesc.EventName = "BattleConfirmButton";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 6);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);


            // Six steps in all. A call made in state 8 while step 1 is still current is dropped,
            // because each step is checked only against its own state.
            guideDict.Add(guideId, ngList);
        }

        /// <summary>
        /// 初始化Tab按钮主界面装备引导
        /// </summary>
        private void InitEquipNewbieGuide(int guideId)
        {
            if (guideDict.ContainsKey(guideId))
            {
                return;
            }

            List<NewbieGuide> ngList = new List<NewbieGuide>();

            // Eight steps, with GuideCount 1 on the first only. The last targets ButtonClose on
            // canvas 212, the canvas of steps 2 and 4.
            NewbieGuide info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 1;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 5;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Camera/Panel/BottomRight/ButtonHero";
            info.mArrowDesc.EventName = "ButtonHeroMsg";
            var actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 1);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 212;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "HeroEquip/Weapon";
            info.mArrowDesc.EventName = "ChangeWeaponMsg";

            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 2);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 408;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Panel/Grid/EquipChooseItem(Clone)";
            info.mArrowDesc.EventName = "Pass";

            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 3);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            // Same target and event as step 2, but a separate object with its own detail row 4, so
            // the weapon slot is pointed at twice.
            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 212;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "HeroEquip/Weapon";
            info.mArrowDesc.EventName = "ChangeWeaponMsg";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 4);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 206;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Camera/Anchor/Panel/ButtonRoot/ButtonStrength";
            info.mArrowDesc.EventName = "EquipInfo_Strength";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 5);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 216;
            info.mScenarioIndex = 4;
            // Canvas types 206 and 216 appear only in this guide; steps 6 and 7 both sit on 216.
            info.mArrowDesc.ObjPath = "EquipInfo/Button";
            info.mArrowDesc.EventName = "UpgradeEquip";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 6);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 216;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Close";
            info.mArrowDesc.EventName = "CloseUI";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 7);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 212;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "ButtonClose";
            info.mArrowDesc.EventName = "HeroToBattleClose";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 8);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);


            guideDict.Add(guideId, ngList);
        }

        /// <summary>
        /// Builds id 4. Like InitNewbieGuideArena, it opens with the instance button and the
        /// chapter button. It then points at LevelBtn89000002 and uses an AutoLoad step where guide
        /// 1 has the WarriorItem1 step, six steps in total.
        /// </summary>
        private void InitNewbieGuideArena2(int guideId)
        {
            if (guideDict.ContainsKey(guideId))
            {
                return;
            }

            List<NewbieGuide> ngList = new List<NewbieGuide>();

            NewbieGuide info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 5;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Camera/Panel/BottomRight/ButtonInstance";
            info.mArrowDesc.EventName = "OpenInstanceMsg";
            var actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 1);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);


            info = new NewbieGuide();
            info.mArrowType = 4;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 0;
            info.mScenarioIndex = 11;
            info.mArrowDesc.ObjPath = "UI Root/ChapterButtonSet/ChapterButton81000001";
            info.mArrowDesc.EventName = "";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 2);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 4;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 0;
            info.mScenarioIndex = 11;
            info.mArrowDesc.ObjPath = "UI Root/LevelCanvas/LevelBtn89000002";
            info.mArrowDesc.EventName = "";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 3);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 53;
            info.mScenarioIndex = 11;
            info.mArrowDesc.ObjPath = "Difficult0/FightButton0";
            info.mArrowDesc.EventName = "";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 4);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 300;
            info.mScenarioIndex = 8;
            // AutoLoad with AutoFormation in state 8 is shared with guides 7 and 18.
            info.mArrowDesc.ObjPath = "MainUIS/MainPanel/AnchorRight/Root/SmallBoard/AutoLoad";
            info.mArrowDesc.EventName = "AutoFormation";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 5);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 300;
            info.mScenarioIndex = 8;
            info.mArrowDesc.ObjPath = "MainUIS/MainPanel/AnchorBottomRight/Confirm";
            info.mArrowDesc.EventName = "BattleConfirmButton";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 6);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            guideDict.Add(guideId, ngList);
        }

        /// <summary>
        /// Builds id 7: the same opening with LevelBtn89000003, then Clear, AutoLoad and Confirm in
        /// state 8, seven steps in total.
        /// </summary>
        private void InitNewbieGuideArena3(int guideId)
        {
            if (guideDict.ContainsKey(guideId))
            {
                return;
            }

            List<NewbieGuide> ngList = new List<NewbieGuide>();


            NewbieGuide info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 5;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Camera/Panel/BottomRight/ButtonInstance";
            info.mArrowDesc.EventName = "OpenInstanceMsg";
            var actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 1);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);


            info = new NewbieGuide();
            info.mArrowType = 4;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 0;
            info.mScenarioIndex = 11;
            info.mArrowDesc.ObjPath = "UI Root/ChapterButtonSet/ChapterButton81000001";
            info.mArrowDesc.EventName = "";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 2);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 4;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 0;
            info.mScenarioIndex = 11;
            info.mArrowDesc.ObjPath = "UI Root/LevelCanvas/LevelBtn89000003";
            info.mArrowDesc.EventName = "";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 3);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 53;
            info.mScenarioIndex = 11;
            info.mArrowDesc.ObjPath = "Difficult0/FightButton0";
            info.mArrowDesc.EventName = "";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 4);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            // Each of the three formation steps must be left while state 8 is current, in the
            // order Clear, AutoLoad, Confirm.
            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 300;
            info.mScenarioIndex = 8;
            info.mArrowDesc.ObjPath = "MainUIS/MainPanel/AnchorRight/Root/SmallBoard/Clear";
            info.mArrowDesc.EventName = "ClearFormation";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 5);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 300;
            info.mScenarioIndex = 8;
            info.mArrowDesc.ObjPath = "MainUIS/MainPanel/AnchorRight/Root/SmallBoard/AutoLoad";
            info.mArrowDesc.EventName = "AutoFormation";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 6);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 300;
            info.mScenarioIndex = 8;
            info.mArrowDesc.ObjPath = "MainUIS/MainPanel/AnchorBottomRight/Confirm";
            info.mArrowDesc.EventName = "BattleConfirmButton";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 7);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);
            guideDict.Add(guideId, ngList);
        }

        /// <summary>
        /// 初始化Tab按钮主界面英雄引导
        /// </summary>
        private void InitNewbieGuideHeroToBattle(int guideId)
        {
            if (guideDict.ContainsKey(guideId))
            {
                return;
            }
            List<NewbieGuide> ngList = new List<NewbieGuide>();

            // Four steps, all in state 4, built for ids 3, 6 and 15. The last step targets
            // ButtonClose with HeroToBattleClose on canvas 212, the same final step as the equip,
            // hero-upgrade and skill-upgrade guides.
            NewbieGuide info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0; //进入英雄界面
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 5;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Camera/Panel/BottomRight/ButtonHero";
            info.mArrowDesc.EventName = "ButtonHeroMsg";
            var actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 1);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0; //点击上阵
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 212;
            info.mScenarioIndex = 4;
            // The hero item here is the fixed name HeroItemNewbieGuide, while the upgrade guides
            // point at HeroModelPanel/Grid/HeroModelItem(Clone).
            info.mArrowDesc.ObjPath = "HeroListPanel/Grid/HeroItemNewbieGuide";
            info.mArrowDesc.EventName = "ActiveHeroMsg";

            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 2);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0; //点击阵型（2号位）
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 213;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Panel/Grid/ChooseHeroItem(Clone)";
            info.mArrowDesc.EventName = "Pass";

            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 3);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0; //点击关闭
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 212;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "ButtonClose";
            info.mArrowDesc.EventName = "HeroToBattleClose";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 4);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);
            guideDict.Add(guideId, ngList);
        }

        /// <summary>
        /// 初始化英雄升级新手引导
        /// </summary>
        /// <param name="guideId"></param>
        private void InitNewbieGuideHeroUpgrade(int guideId)
        {
            if (guideDict.ContainsKey(guideId))
            {
                return;
            }
            List<NewbieGuide> ngList = new List<NewbieGuide>();

            NewbieGuide info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 5;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Camera/Panel/BottomRight/ButtonHero";
            info.mArrowDesc.EventName = "ButtonHeroMsg";
            var actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 1);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            // This second step, HeroModelItem with ClkHeroToBattleMsg, is also the second step of
            // the skill-upgrade guide.
            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 212;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "HeroModelPanel/Grid/HeroModelItem(Clone)";
            info.mArrowDesc.EventName = "ClkHeroToBattleMsg";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 2);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 201;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Panel/bg/shuxing/Data/AdvButton";
            info.mArrowDesc.EventName = "Pass";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 3);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            // The last three steps use canvas types 204, 201 and 212, the reverse of the order in
            // which those canvas types first appear in this list.
            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 204;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Panel/Close";
            info.mArrowDesc.EventName = "ClosePromoteHeroConform";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 4);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 201;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Panel/Close";
            info.mArrowDesc.EventName = "CloseHeroInformation";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 5);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 212;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "ButtonClose";
            info.mArrowDesc.EventName = "HeroToBattleClose";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 6);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);


            guideDict.Add(guideId, ngList);
        }

        /// <summary>
        /// 初始化英雄任务引导
        /// </summary>
        /// <param name="guideId"></param>
        private void InitNewbieGuideTask(int guideId)
        {
            if (guideDict.ContainsKey(guideId))
            {
                return;
            }
            List<NewbieGuide> ngList = new List<NewbieGuide>();

            // Four steps on canvases 5, 35, 39 and 35; the last returns to canvas 35, the canvas
            // of step 2.
            NewbieGuide info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 5;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Camera/Panel/BottomRight/ButtonTask";
            info.mArrowDesc.EventName = "OpenTaskListMsg"; //任务
            var actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 1);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 35;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Panel/Grid/item0";
            info.mArrowDesc.EventName = "Pass";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 2);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            // Same Delay of 300 as the mail guide's reward-close step.
            info.mArrowDesc.Delay = 300;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 39;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Camera/Anchor/Panel/waikuang";
            info.mArrowDesc.EventName = "TaskCompleteOkMsg"; //查看新手引导ok气泡
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 3);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);


            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 35;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Panel/TaskListClose";
            info.mArrowDesc.EventName = "TaskListCloseMsg";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 4);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            guideDict.Add(guideId, ngList);
        }

        /// <summary>
        /// 初始化英雄技能升级新手引导
        /// </summary>
        /// <param name="guideId"></param>
        private void InitNewbieGuideHeroSkillUpgrade(int guideId)
        {
            if (guideDict.ContainsKey(guideId))
            {
                return;
            }
            List<NewbieGuide> ngList = new List<NewbieGuide>();

            // Six steps. The first two and the last two match the hero-upgrade guide, and the
            // middle two work on canvas 201 through the tabSkill and jineng paths.
            NewbieGuide info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 5;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Camera/Panel/BottomRight/ButtonHero";
            info.mArrowDesc.EventName = "ButtonHeroMsg";
            var actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 1);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 212;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "HeroModelPanel/Grid/HeroModelItem(Clone)";
            info.mArrowDesc.EventName = "ClkHeroToBattleMsg";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 2);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            // The only Delay of 110 in this file, set on the tabSkill step.
            info.mArrowDesc.Delay = 110;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 201;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Panel/bg/tabSkill";
            info.mArrowDesc.EventName = "TabSkillMsg";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 3);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 201;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Panel/bg/jineng/cost/Add";
            info.mArrowDesc.EventName = "Pass";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 4);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 201;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Panel/Close";
            info.mArrowDesc.EventName = "CloseHeroInformation";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 5);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 212;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "ButtonClose";
            info.mArrowDesc.EventName = "HeroToBattleClose";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 6);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            guideDict.Add(guideId, ngList);
        }

        /// <summary>
        /// 初始化建筑引导
        /// </summary>
        /// <param name="guideId">引导表中的ID</param>
        private void InitBuilding(int guideId)
        {
            if (guideDict.ContainsKey(guideId))
            {
                return;
            }

            // Three steps in state 4 on canvases 5, 10 and 6, built for ids 17, 19 and 21, each
            // with its own text.
            List<NewbieGuide> ngList = new List<NewbieGuide>();
            NewbieGuide info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 5;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Camera/Panel/BottomRight/ButtonCreate";
            info.mArrowDesc.EventName = "CreateBuildingFrameMsg";
            var actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 1);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);


            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 10;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Camera/Panel/BuildingBoard/panel_bgup/Panel/Grid/NewGuideBuilding";
            info.mArrowDesc.EventName = "CreateBuildingMsg";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 2);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 6;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Camera/Anchor/Panel/MenuPos/ButtonCreateOk";
            info.mArrowDesc.EventName = "Pass";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 3);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);
            guideDict.Add(guideId, ngList);
        }

        /// <summary>
        /// 初始化抢夺引导
        /// </summary>
        private void InitNewbieGuideRob(int guideId)
        {
            if (guideDict.ContainsKey(guideId))
            {
                return;
            }

            List<NewbieGuide> ngList = new List<NewbieGuide>();

            // Ten steps across two game states. Steps 1 to 5 and 8 to 10 check state 4, and steps
            // 6 and 7 check state 8. Step 7 must be left in state 8, while step 8 can be left only
            // after the game is back in state 4.
            NewbieGuide info = new NewbieGuide();
            info.mArrowType = 2;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 0;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "b_017_treasurebox_1(Clone)";
            info.mArrowDesc.EventName = "";
            var actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 1);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 7;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Camera/Anchor/Panel/MenuPos/ButtonFeature";
            info.mArrowDesc.EventName = "BuildingFeatureMsg";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 2);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 601;
            info.mScenarioIndex = 4;
            // Like steps 1 and 5 of this guide, this step sets no EventName.
            info.mArrowDesc.ObjPath = "middle/PanelCombine/CombineGrid/ArtifactCombineItem(Clone)/NewguideFragmentPiece2";
            info.mArrowDesc.EventName = "";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 3);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 602;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Button";
            info.mArrowDesc.EventName = "Pass";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 4);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info); 

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 605;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Region/Grid/Item(Clone)/icon";
            info.mArrowDesc.EventName = "";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 5);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 300;
            info.mScenarioIndex = 8;
            info.mArrowDesc.ObjPath = "MainUIS/MainPanel/AnchorRight/Root/SmallBoard/AutoLoad";
            info.mArrowDesc.EventName = "AutoFormation";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 6);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 300;
            info.mScenarioIndex = 8;
            info.mArrowDesc.ObjPath = "MainUIS/MainPanel/AnchorBottomRight/Confirm";
            info.mArrowDesc.EventName = "BattleConfirmButton";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 7);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            // Back to canvas 601, the canvas of step 3, which step 10 also uses.
            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 601;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "ConfirmButton";
            info.mArrowDesc.EventName = "Pass";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 8);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 46;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Panel/Close";
            info.mArrowDesc.EventName = "OnArtifactInfoCloseBtn";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 9);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 601;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Close";
            info.mArrowDesc.EventName = "CloseLootUI";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 10);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            guideDict.Add(guideId, ngList);
        }

        /// <summary>
        /// 初始化战斗列表引导
        /// </summary>
        /// <param name="guideId"></param>
        private void InitNewbieGuideBattleList(int guideId)
        {
            if (guideDict.ContainsKey(guideId))
            {
                return;
            }

            List<NewbieGuide> ngList = new List<NewbieGuide>();

            // Two steps: a type 2 step on b_019_warbase_1(Clone), then ButtonFeature2 on canvas 7.
            NewbieGuide info = new NewbieGuide();
            info.mArrowType = 2;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 0;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "b_019_warbase_1(Clone)";
            info.mArrowDesc.EventName = "";
            var actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 1);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            info = new NewbieGuide();
            info.mArrowType = 1;
            info.mArrowDesc.GuideCount = 0;
            info.mArrowDesc.Delay = 0;
            info.mArrowDesc.LongpressDelay = 0;
            info.mArrowDesc.CanvasType = 7;
            info.mScenarioIndex = 4;
            info.mArrowDesc.ObjPath = "Camera/Anchor/Panel/MenuPos/ButtonFeature2";
            info.mArrowDesc.EventName = "BuildingFeature2Msg";
            actorModelText = App.Instance.configMgr.GetGuideDetailConf(guideId, 2);
            SetTextAndModel(info, actorModelText);
            ngList.Add(info);

            guideDict.Add(guideId, ngList);
        }

        #endregion

        #region 接口实现

        /// <summary>
        /// 设置激活的新手引导
        /// </summary>
        /// <param name="guideId">引导控制表id</param>
        public void SetActiveGuide(int guideId)
        {
            // Unknown ids are ignored with no field changes and no error, so a call made before
            // Init or after Shutdown has no effect.
            if (guideDict.ContainsKey(guideId))
            {
                currentNewbieStep = guideId;
                // currentGuides becomes the List stored in guideDict, not a copy.
                currentGuides = guideDict[guideId];
                completed = false;
                // Index -1 makes the next NextStep start step 0. Any step that was running is not
                // exited here, and currentNewbieGuide still points at it, so the next NextStep
                // applies the stay-time check to that earlier step.
                currentNewbieGuideIndex = -1;
                // isForce comes from the guide config for this id, not from the detail rows read
                // in Init. A later SetActiveGuide overwrites it, and finishing a guide leaves it
                // unchanged.
                isForce = App.Instance.configMgr.GetGuideConf(guideId).isForce;
            }
        }

        /// <summary>
        /// Queues one follow-up guide, which NextStep activates as soon as the current list
        /// finishes. A second call before then replaces the first, and an unknown id leaves any
        /// queued guide unchanged.
        /// </summary>
        public void SetActiveNextGuide(int guideId)
        {
            if (guideDict.ContainsKey(guideId))
            {
                // nextStep keeps the id because SetActiveGuide needs it later to set
                // currentNewbieStep and read isForce.
                nextStep = guideId;
                nextGuide = guideDict[guideId];
            }
        }

        /// <summary>
        /// 触发下一步
        /// </summary>
        public void NextStep()
        {
            // Each guard here returns without changing any field, so a rejected call is simply
            // lost and the caller has to call again later. A finished guide with nothing queued is
            // rejected until SetActiveGuide clears completed.
            if (this.completed)
            {
                return;
            }
            // currentGuides is null before any SetActiveGuide, after a guide finishes with nothing
            // queued, and after Shutdown. An empty list is rejected the same way, so
            // currentGuides[0] below is never read from an empty list.
            if (currentGuides == null || currentGuides.Count == 0)
            {
                return;
            }
            // While the Scenario frame is open, the call is dropped rather than deferred, and the
            // current step keeps running; the guide moves only on a call made after the frame
            // closes.
            if(App.Instance.GUIFrameMgr.IsActive(GUIFrameID.Scenario))
            {
                return;
            }
            // When currentNewbieGuide is null, for example on the first call after a guide
            // finished, this check is skipped.
            if(currentNewbieGuide != null && currentNewbieGuide.mTextStayTimes > 0)
            {
                return;
            }
            // An index of -1 means the list has not started yet. The first call only starts step 0
            // and does not check mScenarioIndex.
            if (currentNewbieGuideIndex == -1)
            {
                // Worked count: a four-step list needs five accepted calls. One starts index 0,
                // three move to indexes 1, 2 and 3, and one more at index 3 finishes the guide.
                currentNewbieGuideIndex = 0;
                currentNewbieGuide = currentGuides[currentNewbieGuideIndex];
                currentNewbieGuide.Start();
            }
            else
            {
                // A one-step list already takes this branch on its second call.
                if (currentNewbieGuideIndex == currentGuides.Count - 1)
                {
                    // Finishing a step requires the screen to be in the step's mScenarioIndex. Otherwise
                    // the call is dropped and the same step stays active.
                    if (currentNewbieGuide.mScenarioIndex != App.Instance.GameStateMgr.CurrentState.ID)
                    {
                        return;
                    }
                    // The last step is exited before any field is cleared, so its Exit runs while
                    // the index and list still describe the finished guide.
                    currentNewbieGuide.Exit();
                    // completed stops Update, OnGUI and further NextStep calls, and makes Shutdown
                    // return at once.
                    completed = true;
                    currentNewbieGuideIndex = -1;
                    currentNewbieGuide = null;
                    // The index goes back to -1, so whichever list is activated next starts from
                    // step 0.
                    currentGuides = null;

					// A queued guide is activated right away. nextStep and nextGuide are cleared
					// before the recursive call, so that call cannot chain the same guide again;
					// it lands in the index -1 branch and starts step 0. If the Scenario frame is
					// open at that moment, step 0 waits for the next call.
					if(null != nextGuide)
					{
						SetActiveGuide(nextStep);
						nextStep = 0;
						nextGuide = null;
						completed = false;
						NextStep();
					}
                    return;
                }
                else
                {
                    // The mScenarioIndex gate works the same way as on the last step. A mismatched view
                    // leaves the index unchanged.
                    if (currentNewbieGuide.mScenarioIndex != App.Instance.GameStateMgr.CurrentState.ID)
                    {
                        return;
                    }
                    currentGuides[currentNewbieGuideIndex].Exit();
                    currentNewbieGuide.Exit();

                    // Worked case: in a six-step list, moving from index 4 to 5 reaches Count - 1,
                    // so the next accepted call takes the finishing branch instead of this one.
                    currentNewbieGuideIndex++;
                    currentNewbieGuide = currentGuides[currentNewbieGuideIndex];
                    // The new step starts in the same call, and its own mScenarioIndex is not
                    // checked until the call that leaves it.
                    currentNewbieGuide.Start();

                }
            }
        }

        /// <summary>
        /// 关掉当前新手引导
        /// </summary>
        public void Shutdown()
        {
            // When a guide has finished, Shutdown returns here and leaves guideDict, nextGuide and
            // every step untouched.
            if (completed)
            {
                return;
            }
            if (currentNewbieGuide != null)
            {
                // The running step is exited first, before the steps of its list are released
                // below.
                currentNewbieGuide.Exit();
                // Dropping the reference stops Update and OnGUI from forwarding to the exited
                // step, since completed stays false.
                currentNewbieGuide = null;
            }
            // Without an active list the method stops here, before the queued guide and guideDict
            // are cleared.
            if (currentGuides == null)
            {
                return;
            }
            foreach (NewbieGuide ng in currentGuides)
            {
                // Release runs on every step of the active list, including steps that were never
                // started.
                ng.Release();
            }
            if (currentGuides != null)
            {
                // This List is the one stored in guideDict, so clearing it empties that entry too.
                currentGuides.Clear();
            }

            if (nextGuide != null)
            {
                // nextGuide is also a list held in guideDict and is emptied the same way.
                nextGuide.Clear();
            }
            currentGuides = null;
            // Both fields are nulled after the Clear calls. A follow-up can only be queued again
            // after Init refills guideDict, since SetActiveNextGuide ignores ids it cannot find.
            nextGuide = null;

            // With guideDict empty, SetActiveGuide ignores every id until Init runs again, and
            // Init then rebuilds all guides because the duplicate-id guards no longer find them.
            // completed and currentNewbieGuideIndex are not reset here; SetActiveGuide resets
            // both.
            guideDict.Clear();
            
        }

        /// <summary>
        /// 更新
        /// </summary>
        public void Update()
        {
            // Nothing is forwarded once completed is set, and nothing is forwarded while
            // currentNewbieGuide is null either.
            if (completed)
            {
                return;
            }
            if (currentNewbieGuide != null)
            {
                // The step is updated even while NextStep is held back by the Scenario frame or a
                // positive stay time; only completed or a null step stops it.
                currentNewbieGuide.Update();
            }
        }



        public void OnGUI()
        {
            // Same gate as Update: OnGUI is forwarded only while the guide is unfinished and a
            // step is current.
            if (completed)
            {
                return;
            }
            if (currentNewbieGuide != null)
            {
                currentNewbieGuide.OnGUI();
            }
        }
        #endregion
    }
}
