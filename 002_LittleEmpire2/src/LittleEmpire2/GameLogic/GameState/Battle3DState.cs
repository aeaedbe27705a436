/*
 * Runs a battle scene as a game state, from troop deployment through the fight to the result
 * screen. EnterBattle records the battle type and flags and asks for a scene switch. Enter then
 * builds the walls and both grids, starts loading character assets, sets up lights and camera, and
 * creates a BattleManager whose events call back into this class. CacheOneAsset counts
 * asset-loaded events up to a total fixed in advance, then opens deployment, plays a start movie
 * or starts a replay. Update steps the engine each frame, scaled by battleSpeedUp, and moves
 * battleState through the run-to-position, fighting and result timers. Much of the state is
 * static, so other code can read and set the battle type, instance configs and flags between
 * battles.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using UnityEngine;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2.GameLogic.Conf;

using VALRORIO;
using VALRORIO.Data;
using VALRORIO.Highlord;
using VALRORIO.Configs;

using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;

namespace LittleEmpire2.GameLogic.GameState
{
    /// <summary>
    /// The constructor subscribes CacheOneAsset to "CachedOneAsset" events. That handler does
    /// nothing once realLoaded is set, so only the loading phase of each battle reacts to those
    /// events.
    /// </summary>
    public class Battle3DState : GameState
    {

        /// <summary>
        /// The battle type decides the scene, the first camera view, which assets are cached, and
        /// what OnFinish sends or stores. EnterBattle sets the static value, and Exit puts it back
        /// to eNormal.
        /// </summary>
        public enum EBattleType
        {
            eNormal = 0,
            eEmbattle = 1,
            eArena = 2,
            eInstance = 3,
            eExpand = 4,
            eLoot = 5,
            eBattleReport = 6,
            eRaidInstance = 7
        }

        /// <summary>
        /// Update steps through these phases. eNull becomes ePrepareBattle on the first frame.
        /// WarriorRunToTherePosition sets eRunToPosition, StartFight sets eFighting and OnFinish
        /// sets eResult. The result timers then end in eShowUpgradeFrame or eIdle.
        /// </summary>
        public enum EBattleState
        {
            eNull              =   0,
            ePreparePVE        =   1,
            ePrepareBattle     =   2,
            eRunToPosition     =   3,
            eFighting          =   4,
            eResult            =   5,
            eIdle              =   6,
            eShowUpgradeFrame  =   7
        }

        /// <summary>
        /// eNormal centres the camera over both armies and ends deployment. eViewMyArmy and
        /// eViewEnemy shift the camera left or right of cameraOriginalPos.
        /// </summary>
        public enum EBattleCameraMoveType
        {
            eNormal = 0,
            eViewEnemy = 1,
            eViewMyArmy = 2,
            eViewSwith = 3
        }

        /// <summary>
        /// Only BattleSkip sets this flag, before it runs the engine to the end. OnFinish then
        /// clears effect objects and cancels start effects, and resets the flag.
        /// </summary>
        public static bool isLeft = false;
        /// <summary>
        /// Set by the engine's OnStart. It is cleared when the result phase finishes, and by
        /// BattleQuit.
        /// </summary>
        public static bool isFighting = false;
        /// <summary>
        /// Copied from EnterBattle's bIsNew. While it is true, finished loading plays the start
        /// movie instead of opening the battle screen. StartSceneMovieOver and Exit clear it.
        /// </summary>
        public static bool isFreezing = false;
        /// <summary>
        /// Copied from EnterBattle's bSkip. Together with a win, it sends the result phase to the
        /// end movie instead of the result frame.
        /// </summary>
        public static bool isPaused = false;
        /// <summary>
        /// Follows the engine's freezing phase: OnFreezingStart sets it and OnFreezingEnd clears
        /// it. NotifyFreezing passes it on to effects.
        /// </summary>
        public static bool freezing = false;
        /// <summary>
        /// PlayPlayBack sets it and EnterBattle clears it, so it is true only while a recorded
        /// fight is shown.
        /// </summary>
        public static bool isReplaying = false;
        public static int playingInstanceLevel = 0;
        /// <summary>
        /// Must be set before an eInstance battle is entered. The scene name, colour index, first
        /// camera view and enemy revisions all read it.
        /// </summary>
        public static InstanceLevelConfig instanceConf = null;
        /// <summary>
        /// Index into instanceConf.revisionHp and revisionAtk. InitCamera also compares it with the
        /// chapter's first level rank, so it must be in range for those arrays.
        /// </summary>
        public static int rank = 0;
        public static int chance = 0;
        public static int raidType = 0;
        /// <summary>
        /// The raid counterpart of instanceConf. It must be set before an eRaidInstance battle for
        /// the scene, colour and enemy revision.
        /// </summary>
        public static EventInstanceLevelConfig raidInstanceConf = null;
        // Background objects
        public GameObject freezingAll;
        /// <summary>
        /// Parents of the player's grid and the enemy's grid. Fights and replays hide them, and
        /// PrepareRestartBattle shows them again.
        /// </summary>
        GameObject backBattleGround;
        GameObject backBattleGroundEnemy;

        // Objects
        GameObject leftDoor;
        /// <summary>
        /// Wall models at x = -4.3 and x = 4.3. Wall warriors, the hit door and the explosion
        /// effect are placed from these transforms.
        /// </summary>
        GameObject rightDoor;

        /// <summary>
        /// Static so that UI and other code can read the phase. Enter sets it back to eNull on each
        /// entry.
        /// </summary>
        public static EBattleState battleState = EBattleState.eNull;

        // Logic Data;
        BattleManager manager;
        /// <summary>
        /// Built by StartInstanceFight. CameraMoveComplete prepares a PVE fight from them when the
        /// camera reaches the centred view.
        /// </summary>
        ArmyInfo leftArmy;
        ArmyInfo rightArmy;


        /// <summary>
        /// The camera pose after InitCamera has chosen the first view, not the base pose in
        /// cameraOriginalPos.
        /// </summary>
        Vector3 cameraOriginPos;
        Quaternion cameraOriginRot;

        /// <summary>
        /// The number of CachedOneAsset events that must arrive before loading is complete.
        /// cachePlaybackIndex counts those received, and the loading bar shows their ratio.
        /// </summary>
        int playbackCacheAssetCount;
        int cachePlaybackIndex;
        /// <summary>
        /// Selects the completion branch in CacheOneAsset. It is true when a recorded enemy army or
        /// a battle report was cached as well.
        /// </summary>
        bool isPlayBacking;
        /// <summary>
        /// True for a live fight whose result is stored and sent. PlayPlayBack sets it false, so
        /// OnFinish shows the playback end UI and the result phase ends at half time.
        /// </summary>
        bool bCache = true;
        public static EBattleType battleType = EBattleType.eNormal;
        /// <summary>
        /// Set once loading completes, so that later asset events are ignored. Enter and
        /// CachePlayBackAsset clear it again.
        /// </summary>
        bool realLoaded;
#pragma warning disable 414
        bool ahead = false;
#pragma warning restore 414

        private LoadingFrame m_loadingScreen;
        /// <summary>
        /// Seconds left before the scenario frame opens. LaunchStartMovie sets it to 1, and Update
        /// counts it down to zero.
        /// </summary>
        private float m_nextMoveTime = 0.0f;

        /// <summary>
        /// Seconds spent in eResult or eShowUpgradeFrame. It is reset each time one of those phases
        /// ends.
        /// </summary>
        private float runingTime = 0.0f;
        /// <summary>
        /// Grows at 1.5 times real time, and the fight starts when it passes 4.96. That is 4.96 /
        /// 1.5 ≈ 3.3 seconds of running at any battle speed.
        /// </summary>
        private float runToPositionTime = 0.0f;
        /// <summary>
        /// At half of this (2 s) the wall explosion step runs. At the full 4 s a live battle
        /// decides between the result frame and the net-wait frame.
        /// </summary>
        private float resultShowTime = 4.0f;
        private float upgradeShowTime = 2.4f;
        /// <summary>
        /// Sideways shift added to 4.96 for the army views. The camera therefore sits 8.46 units
        /// left or right of cameraOriginalPos.
        /// </summary>
        private float cameraMoveDistance = 3.5f;

        private GameObject mainCamera;
        /// <summary>
        /// Base camera position (0, 8.088109, -4.670176) set by InitCamera. The army views are
        /// offsets from it along x.
        /// </summary>
        private Vector3 cameraOriginalPos;
        /// <summary>
        /// Makes the half-time step of the result phase run once per result. OnFinish resets it.
        /// </summary>
        private bool cameraShake;
        /// <summary>
        /// Arena and loot set this in OnFinish. For expand, instance and raid, OnFinish leaves it
        /// false, and the result phase shows the net-wait frame once and waits each frame until it
        /// turns true.
        /// </summary>
        public static bool battleIsOver = false;
        /// <summary>
        /// Keeps the net-wait frame from being shown more than once. It is cleared when the
        /// half-time wall explosion plays.
        /// </summary>
        private bool battleResultUIShow = false;
        /// <summary>
        /// Scene objects found by the names leftDoor and rightDoor. GameObject.Find returns only
        /// active objects, so either may be null, and every use checks for that.
        /// </summary>
        private GameObject hittedleftDoor;
        private GameObject hittedrightDoor;
        /// <summary>
        /// The last explosion instance. PrepareDoors destroys it before a replay.
        /// </summary>
        private GameObject boomEffect;

        /// <summary>
        /// OnAddWarrior records the wall warriors here: leftHero for the opposite-side wall and
        /// rightHero for the other. IsOnWallDead reads them.
        /// </summary>
        VALRORIO.Warrior  leftHero;
        VALRORIO.Warrior  rightHero;

        public Battle3DState(int id):base(id)
        {
            App.Instance.EventMgr.RegisterHandler("CachedOneAsset", CacheOneAsset);
        }


        /// <summary>
        /// Multiplier for engine time steps and warrior animation speed. BattleSpeedUp cycles it
        /// through 1, 2 and 4, and the result phase and Exit reset it to 1.
        /// </summary>
        public static float battleSpeedUp = 1.0f;

        /// <summary>
        /// Static entry point into a battle. The flags and battleType are stored first, because
        /// GetCurrentSceneName and GetCurrentSceneColorIndex read battleType. The scene name and
        /// colour index then go to the SwitchRole state, which switches to Battle3D.
        /// </summary>
        public static void EnterBattle(EBattleType type, bool bIsNew = false, bool bSkip = false)
        {
            isFreezing = bIsNew;
            isPaused = bSkip;

            // Clears the current camera AI before the scene switch is requested.
            App.Instance.LogicSceneMgr.GameCamera.CurCameraAI = null;

            battleType = type;
            // Both lookups depend on the battleType assigned just above.
            int index                           = GetCurrentSceneColorIndex();
            string sceneName                    = GetCurrentSceneName();
            SwitchingStateParam switchingParam  = new SwitchingStateParam();
            switchingParam.resName              = sceneName;
            switchingParam.switchToStateId      = (int)GameStateID.Battle3D;
            switchingParam.switchToStateParam   = new Battle3DStateParam(index);
            switchingParam.switchingStyle       = SwitchingStateParam.SwitchingStyle.Normal;
            App.Instance.GameStateMgr.SwitchTo((int)GameStateID.SwitchRole, switchingParam);
            // This runs after the switch request, so a new battle starts as not replaying and not
            // over (the last battle's result left battleIsOver set).
            isReplaying = false;
            battleIsOver = false;
        }

        /// <summary>
        /// Arena and loot use one fixed scene name. Expand reads the enlarge config for the next
        /// city level at the current progress, and instance and raid read their static configs.
        /// Every other type uses the default name. Instance and raid therefore need their configs
        /// set first.
        /// </summary>
        public static string GetCurrentSceneName()
        {
            string sceneName = "";
            if (battleType == EBattleType.eArena|| battleType == EBattleType.eLoot)
            {
                sceneName = "zc02";
            }
            else if (battleType == EBattleType.eExpand)
            {
                DataSysUser datasysUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
                // The lookup uses cityLevel + 1. For example, a city at level 3 with
                // enlargeProgress 2 reads the level-4 entry at progress 2.
                var enlargeConf = App.Instance.configMgr.GetEnlargeInstanceConf((int)datasysUser.user.cityLevel + 1, (int)datasysUser.user.enlargeProgress);
                sceneName = enlargeConf.scene;
            }
            else if (battleType == EBattleType.eInstance)
            {
                sceneName = instanceConf.scene;
            }
            else if (battleType == EBattleType.eRaidInstance)
            {
                sceneName = raidInstanceConf.scene;
            }
            else
            {
                sceneName = "zc01";
            }

            return sceneName;
        }

        /// <summary>
        /// Follows the same branches as GetCurrentSceneName but returns the scene colour.
        /// EnterBattle puts the value into Battle3DStateParam, and Enter passes the param's
        /// missionID to ChangeColorIndex.
        /// </summary>
        public static int GetCurrentSceneColorIndex()
        {
            int index = 0;

            if (battleType == EBattleType.eArena || battleType == EBattleType.eLoot)
            {
                index = 0;
            }
            else if (battleType == EBattleType.eExpand)
            {
                DataSysUser datasysUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
                var enlargeConf         = App.Instance.configMgr.GetEnlargeInstanceConf((int)datasysUser.user.cityLevel + 1, (int)datasysUser.user.enlargeProgress);
                index                   = enlargeConf.sceneColor;
            }
            else if (battleType == EBattleType.eInstance)
            {
                index = instanceConf.sceneColor;
            }
            else if (battleType == EBattleType.eRaidInstance)
            {
                index = raidInstanceConf.sceneColor;
            }
            else
            {
                index = 0;
            }

            return index;
        }

        public static void ChangeBattleState(EBattleState state)
        {
            battleState = state;
        }

        /// <summary>
        /// The order of the setup steps matters. The area size must be set before CreateGameBoard
        /// hides out-of-range cells. Soldier data depends on the carried-warrior dictionary filled
        /// just before it. InitCamera needs battleType. The engine and its event handlers are
        /// created near the end of setup.
        /// </summary>
        public override void Enter(GameStateParam param)
        {
            Logger.Log("Battle3D State Begin...");

            // Runs a full garbage collection before the battle assets are loaded.
            GC.Collect();

            // Every entry starts as a live battle. PlayPlayBack switches this off for replays.
            bCache                      = true;

            //初始化武将阵型
            UI.BattleMainFrame.InitCarryedWarroirDic(false);
            
            m_loadingScreen = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.Loading) as LoadingFrame;
            App.Instance.GUIFrameMgr.SetMainAssetBarActive(true);

            // Sets a fixed near-white ambient light, 0.933 on each channel, for the battle scene.
            RenderSettings.ambientLight = new UnityEngine.Color(0.93333334f, 0.93333334f, 0.93333334f);

            // Must run before CreateBattleSceneObjects, because CreateGameBoard reads the MIN and
            // MAX row and column limits set here.
            ReSetBattleAreaSize();

            CreateBattleSceneObjects();

            InitSoliderData();

            CacheCharacterAsset();

            InitLight();

            InitCamera();

            Battle3DStateParam battleParam = param as Battle3DStateParam;
            // The param's missionID carries the colour index that EnterBattle computed.
            ChangeColorIndex(battleParam.missionID);

            // Starts deployment input. LoadFormation and AutoFormation expect OpMgr to be an
            // EmbattleOperation.
            OperationMgr op = new EmbattleOperation();
            App.Instance.LogicSceneMgr.SetOpMgr(op);
            App.Instance.SoundMgr.Play(MusicResources.fight, 0.6f, true, false);

            // Builds a new BattleManager and subscribes its events. Exit unsubscribes them.
            InitBattleEngine();

            // On the next frame, Update moves eNull on to ePrepareBattle.
            battleState = EBattleState.eNull;
            realLoaded = false;
        }

        /// <summary>
        /// Loads scenario config 1 for the playback instance id and starts a 1-second delay. Update
        /// opens the scenario frame when the delay runs out.
        /// </summary>
        void LaunchStartMovie()
        {
            ScenarioFrame scenarioFrame     = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.Scenario) as ScenarioFrame;
            scenarioFrame.m_config          = App.Instance.configMgr.ScenarioConfigManager.QueryConfig(DataSysPlayBackData.instanceId, 1);
            m_nextMoveTime                  = 1.0f;
        }

        /// <summary>
        /// Loads scenario config 2, hides the battle screen and opens the scenario frame at once.
        /// EndSceneMovieOver then opens the results.
        /// </summary>
        public void LaunchEndMovie()
        {
            ScenarioFrame scenarioFrame     = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.Scenario) as ScenarioFrame;
            scenarioFrame.m_config          = App.Instance.configMgr.ScenarioConfigManager.QueryConfig(DataSysPlayBackData.instanceId, 2);

            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.BattleMain, false);

            ActivateScenarioFrame();
        }

        void ActivateScenarioFrame()
        {
            App.Instance.GUIFrameMgr.Active(GUIFrameID.Scenario);
        }
        
        /// <summary>
        /// Makes the same choice as the result phase when no movie is played: the upgrade state if
        /// its flag is set, idle otherwise. Then it opens the result frame.
        /// </summary>
        public void EndSceneMovieOver()
        {
            battleState = PlayerUpgradeFrame.instance.GetShowUpgradeFlag() ? EBattleState.eShowUpgradeFrame : EBattleState.eIdle;
            App.Instance.GUIFrameMgr.Active(GUIFrameID.BattleResult);
        }

        /// <summary>
        /// After the start movie: faces the enemy, loads formation slot 0 and clears isFreezing, so
        /// that later loads go straight to the battle screen. Then it opens that screen.
        /// </summary>
        public void StartSceneMovieOver()
        {
            CameraMoveTo(EBattleCameraMoveType.eViewEnemy, false);
            LoadFormation(0);
            isFreezing = false;

            App.Instance.GUIFrameMgr.Active(GUIFrameID.BattleMain);


        }

        /// <summary>
        /// The walls come first so the door references exist. Then the player's grid is built,
        /// followed by the enemy's.
        /// </summary>
        public void CreateBattleSceneObjects()
        {
            createWalls();
            CreateGameBoard();
            GreateEnemyGameBoard();
        }

        /// <summary>
        /// Copies the grid limits for the player's level into the static limits of
        /// DataSysBattleGrid. CreateGameBoard hides cells whose column is outside [MIN_COL,
        /// MAX_COL) or whose row is outside [MIN_ROW, MAX_ROW).
        /// </summary>
        public void ReSetBattleAreaSize()
        {
            DataSysUser datasysUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            var userLevelConf = App.Instance.configMgr.GetUserLevelConf((int)datasysUser.user.level);
           
            DataSysBattleGrid.MIN_ROW = userLevelConf.battleRightTopY;
            DataSysBattleGrid.MIN_COL = userLevelConf.battleRightTopX;
            DataSysBattleGrid.MAX_ROW = userLevelConf.battleLeftDownY;
            DataSysBattleGrid.MAX_COL = userLevelConf.battleLeftDownX;

        }

        /// <summary>
        /// Steps the engine first, then the start-movie countdown, then the battleState machine
        /// below.
        /// </summary>
        public override void Update()
        {
            UpdateBattleEngine();

            if (m_nextMoveTime > 0)
            {
                m_nextMoveTime -= Time.deltaTime;
                if (m_nextMoveTime <= 0.0f)
                {
                    ActivateScenarioFrame();
                    m_nextMoveTime = 0.0f;
                }
            }
            if (battleState == EBattleState.eNull)
            {
                battleState = EBattleState.ePrepareBattle;
            }
            else if (battleState == EBattleState.ePreparePVE)
            {
            }
            else if (battleState == EBattleState.ePrepareBattle)
            {
            }
            else if (battleState == EBattleState.eRunToPosition)
            {
                // Uses real deltaTime, not battleSpeedUp, so running always takes about 3.3
                // seconds (4.96 / 1.5) before StartFight.
                runToPositionTime += Time.deltaTime * 1.5f;

                if (runToPositionTime > 4.96f)
                {
                    StartFight();
                    runToPositionTime = 0.0f;
                }
            }
            else if (battleState == EBattleState.eFighting)
            {
            }
            else if (battleState == EBattleState.eResult)
            {
                runingTime += Time.deltaTime;
                // The half-time step, at 2 s when resultShowTime is 4. cameraShake makes it run
                // once per result.
                if (!cameraShake && (runingTime > (resultShowTime / 2)))
                {
                    cameraShake = true;
                    // OnFinish already played the explosion if a wall died. The explosion is
                    // played here only when neither recorded wall is dead, and the net-wait guard
                    // is cleared.
                    if(!IsOnWallDead())
                    {
                        ShowWallExplosion();
                        battleResultUIShow = false;
                    }

                    // Replays (bCache false) end here at half time, without a result frame or
                    // net-wait frame.
                    if (!bCache)
                    {
                        isFighting = false;
                        runingTime = 0.0f;
                        battleState = EBattleState.eIdle;
                        battleSpeedUp = 1;
                    }
                }
                // A live battle decides at 4 s. If the result is known it moves on; otherwise the
                // net-wait frame is shown once and this check repeats every frame.
                if (bCache && runingTime > resultShowTime)
                {
                    if (battleIsOver)
                    {
                        isFighting = false;
                        runingTime = 0.0f;
                        battleSpeedUp = 1;
                        // A win with isPaused set (EnterBattle's bSkip) plays the end movie.
                        // EndSceneMovieOver opens the result frame afterwards.
                        if (isPaused && manager.result.Win)
                        {
                            battleState = EBattleState.eIdle;
                            LaunchEndMovie();
                            
                        }
                        else
                        {
                            battleState = PlayerUpgradeFrame.instance.GetShowUpgradeFlag() ? EBattleState.eShowUpgradeFrame : EBattleState.eIdle;
                            App.Instance.GUIFrameMgr.Active(GUIFrameID.BattleResult);
                        }

                    }
                    else if (!App.Instance.GUIFrameMgr.IsActive(GUIFrameID.NetWait) && !battleResultUIShow)
                    {
                        battleResultUIShow = true;
                        UICommon.ShowNetWait();
                    }
                }
            }
            else if (battleState == EBattleState.eShowUpgradeFrame)
            {
                // After 2.4 s the upgrade frame's UI is initialised and the state goes idle.
                runingTime += Time.deltaTime;
                if (runingTime > upgradeShowTime)
                {
                    PlayerUpgradeFrame.instance.InitUI();
                    battleState = EBattleState.eIdle;
                    runingTime = 0.0f;
                }
            }
            else if (battleState == EBattleState.eIdle)
            {

            }

        }

        /// <summary>
        /// Resets the static speed, battleType, isFreezing and isPaused for the next battle. It
        /// unsubscribes the engine events, clears the grid data and all logic objects, and rebuilds
        /// the battle pool. Last, it closes every active frame.
        /// </summary>
        public override void Exit()
        {
            App.Instance.GUIFrameMgr.SetMainAssetBarActive(true);
           
            battleSpeedUp = 1;
            // Unsubscribes so the old manager no longer calls into this state. The next Enter
            // creates a new manager and subscribes again.
            RemoveEventListener();
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.BattleMain,false);
            battleType = EBattleType.eNormal;

            DataSysBattleGrid grid = App.Instance.DataSysMgr.GetDataSys(DataSysID.BattleGrid) as DataSysBattleGrid;
            grid.ClearAllGridData();
            ClearAllTempWarriors();
            ClearAllWarriorsAndWeapon();
            App.Instance.LogicSceneMgr.ReCreateBattlePool();

            isFreezing              = false;
            isPaused                = false;
            BattleResultFrame.isShown = false;


            //强制自动释放frame及其资源
            App.Instance.GUIFrameMgr.CloseAllActiveFrm();
        }

        /// <summary>
        /// Loads BattleDoor and creates it twice, at x = -4.3 and x = 4.3. The right copy is turned
        /// 180° about y. The objects that play the explode animation are separate scene objects
        /// looked up by name.
        /// </summary>
        void createWalls()
        {
            var prefab = "BattleDoor";
            UnityEngine.Object wall = UnityEngine.Resources.Load(prefab);
            leftDoor                = GameObject.Instantiate(wall, new Vector3(-4.3f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
            rightDoor               = GameObject.Instantiate(wall, new Vector3(4.3f, 0.0f, 0.0f), Quaternion.Euler(0, 180, 0)) as GameObject;

            hittedleftDoor          = GameObject.Find("leftDoor");
            hittedrightDoor         = GameObject.Find("rightDoor");

        }

        /// <summary>
        /// Rebuilds the soldier data list from the keys of BattleMainFrame.CarriedWarrior.
        /// InitCarryedWarroirDic(false) fills those keys at the start of Enter.
        /// </summary>
        void InitSoliderData()
        {
            DataSysCharacter characterDataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Character) as DataSysCharacter;
            characterDataSys.ClearSoldierData();

            foreach (int character_id in BattleMainFrame.CarriedWarrior.Keys)
            {
                CharacterData data = new CharacterData(character_id);
                characterDataSys.AddSoldierData(data);
            }

        }


        /// <summary>
        /// Tiles copies of the ground pieces outward: n - 1 copies to the left and m - 1 to the
        /// right, each 6.5 units further along. A value of 1 or less adds nothing. For example, n =
        /// 3 places copies 6.5 and 13 units left of the original.
        /// </summary>
        public void GenerateBattleGroundByArmySize(int n, int m)
        {
            GameObject leftWall     = GameObject.Find("BattleGround_left");
            if (null != leftWall)
            {
                for (int i = 1;i < n;++i)
                {
                    GameObject ins      = GameObject.Instantiate(leftWall as UnityEngine.Object) as GameObject;
                    ins.transform.position = leftWall.transform.position + Vector3.left * i * 6.5f;

                }
            }

            GameObject rightWall     = GameObject.Find("BattleGround_right");
            if (null != rightWall)
            {

                for (int i = 1; i < m; ++i)
                {
                    GameObject ins = GameObject.Instantiate(rightWall as UnityEngine.Object) as GameObject;
                    ins.transform.position = rightWall.transform.position + Vector3.right * i * 6.5f;

                }

            }
            
        }

        /// <summary>
        /// Builds the player's 10 × 6 grid with 0.62 spacing. Columns i run toward -x and rows j
        /// run toward -z. Each cell is linked into the DataSysBattleGrid entry for (i, j).
        /// Invisible helper cells tagged GridAssist are added beyond row 0 and beyond column 0.
        /// </summary>
        void CreateGameBoard()
        {
            UnityEngine.GameObject piece = (UnityEngine.GameObject)UnityEngine.Resources.Load("GameBoardPiece2");
            backBattleGround = new UnityEngine.GameObject("GameBoard");
            UnityEngine.Vector3 anchor = new UnityEngine.Vector3(-0.62f, 0f, 1.86f);
            UnityEngine.Vector3 offset = new UnityEngine.Vector3(0.31f, 0f, 0.31f);

            // Moves the origin 4.96 units left, the same distance the army camera views use, so
            // the anchor becomes (-5.58, 0, 1.86).
            anchor.x -= 4.96f;
            // battleOriginPos is the corner before the half-cell shift. Cells are centred 0.31
            // further along -x and -z, starting at (-5.89, 0, 1.55).
            DataSysBattleGrid.battleOriginPos = anchor;

            anchor -= offset;
            backBattleGround.transform.position = anchor;

            for (int i = 0; i < 10; ++i)
            {
                for (int j = 0; j < 6; ++j)
                {
                    // Cell (i, j) is centred at anchor - (0.62 i, 0, 0.62 j). For example, cell
                    // (2, 1) is at (-7.13, 0, 0.93).
                    UnityEngine.GameObject clone = UnityEngine.GameObject.Instantiate(piece, new UnityEngine.Vector3(anchor.x - (i * 0.62f), anchor.y, anchor.z - (j) * 0.62f), UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
                    clone.name = i + "," + j;
                    Color cr;
                    if ((j + i) % 2 == 0)
                    {
                        cr  = Color.white;
                    }
                    else
                    {
                        cr  = Color.white;
                    }
                    clone.renderer.material.color = cr;
                    clone.transform.localScale = clone.transform.localScale * 0.62f;
                    clone.transform.parent = backBattleGround.transform;

                    // Every cell is registered in the grid data, including the cells hidden just
                    // below.
                    DataSysBattleGrid grid = App.Instance.DataSysMgr.GetDataSys(DataSysID.BattleGrid) as DataSysBattleGrid;
                    BattleGridData gridData = grid.GetGridData(i, j);
                    gridData.go = clone;
                    clone.tag = "BattleGrid";

                    // Hides cells outside the level's area. The MIN limits are inclusive and the
                    // MAX limits exclusive, so MIN_COL 2 with MAX_COL 8 keeps columns 2 to 7.
                    if (i < DataSysBattleGrid.MIN_COL || i >= DataSysBattleGrid.MAX_COL || j < DataSysBattleGrid.MIN_ROW || j >= DataSysBattleGrid.MAX_ROW)
                    {
                        clone.SetActive(false);
                    }

                    // Once per column, at the last row, a hidden helper named c,i is placed one
                    // row beyond row 0, at anchor.z + 0.62.
                    if (j == 5)
                    {
                        UnityEngine.GameObject copy = UnityEngine.GameObject.Instantiate(piece, new UnityEngine.Vector3(anchor.x - (i * 0.62f), anchor.y, anchor.z + 0.62f), UnityEngine.Quaternion.identity) as GameObject;
                        copy.name = "c," + i;
                        Color cr1;
                        if (i % 2 == 0)
                        {
                            cr1 = Color.cyan;
                        }
                        else
                        {
                            cr1 = Color.magenta;
                        }
                        copy.renderer.material.color = cr1;
                        copy.transform.localScale = copy.transform.localScale * 0.62f;
                        copy.transform.parent = backBattleGround.transform;
                        copy.tag = "GridAssist";

                        copy.GetComponent<MeshRenderer>().enabled = false;

                    }

                    // Once per row, at the last column, a hidden helper named r,j is placed one
                    // column beyond column 0, at anchor.x + 0.62.
                    if (i == 9)
                    {
                        UnityEngine.GameObject copy = UnityEngine.GameObject.Instantiate(piece, new UnityEngine.Vector3(anchor.x + 0.62f, anchor.y, anchor.z - (j) * 0.62f), UnityEngine.Quaternion.identity) as GameObject;
                        copy.name = "r," + j;
                        Color cr1;
                        if (j % 2 == 0)
                        {
                            cr1 = Color.cyan;
                        }
                        else
                        {
                            cr1 = Color.magenta;
                        }
                        copy.renderer.material.color = cr1;
                        copy.transform.localScale = copy.transform.localScale * 0.62f;
                        copy.transform.parent = backBattleGround.transform;
                        copy.tag = "GridAssist";

                        copy.GetComponent<MeshRenderer>().enabled = false;
                    }
                    
                }
            } 
        }

        /// <summary>
        /// Builds the mirror of CreateGameBoard on the right side. The anchor is (5.58, 0, 1.86),
        /// cells are centred from (5.89, 0, 1.55) and columns run toward +x. Cells are tagged
        /// EnemyGrid, with no range hiding, grid-data links or helpers.
        /// </summary>
        private void GreateEnemyGameBoard()
        {
            UnityEngine.GameObject piece = (UnityEngine.GameObject)UnityEngine.Resources.Load("GameBoardPiece2");

            UnityEngine.GameObject back = new UnityEngine.GameObject("GameBoard");
            backBattleGroundEnemy = back;

            UnityEngine.Vector3 anchor = new UnityEngine.Vector3(0.62f, 0f, 1.86f);
            UnityEngine.Vector3 offset = new UnityEngine.Vector3(-0.31f, 0f, 0.31f);

            anchor.x += 4.96f;
            // PutOnInstancePlayBackWarriors places the recorded enemy models relative to this
            // point.
            DataSysBattleGrid.EnemyOrigin = anchor;

            anchor -= offset;
            backBattleGroundEnemy.transform.position = anchor;
            for (int i = 0; i < 10; ++i)
            {
                for (int j = 0; j < 6; ++j)
                {
                    UnityEngine.GameObject clone = UnityEngine.GameObject.Instantiate(piece, new UnityEngine.Vector3(anchor.x + (i * 0.62f), anchor.y, anchor.z - (j) * 0.62f), UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
                    clone.name = i + "," + j;
                    clone.transform.localScale = clone.transform.localScale * 0.62f;
                    clone.transform.parent = backBattleGroundEnemy.transform;

                    clone.tag = "EnemyGrid";
                }
            }

        }

        /// <summary>
        /// Sets up two named scene lights if they exist. Each gets a fixed rotation, a red or blue
        /// tint at low intensity, no shadows and per-vertex lighting. A missing light is skipped.
        /// </summary>
        void InitLight()
        {
            UnityEngine.GameObject goLight1 = GameObject.Find("redlight");
            if (null != goLight1)
            {
                goLight1.transform.rotation = Quaternion.Euler(345, 87.5f, 54.43f);
                goLight1.GetComponent<Light>().color = new UnityEngine.Color(227 / 255.0f, 42 / 255.0f, 0 / 255.0f);
                goLight1.GetComponent<Light>().intensity = 0.3f;
                goLight1.GetComponent<Light>().shadows = UnityEngine.LightShadows.None;
                goLight1.GetComponent<Light>().renderMode = UnityEngine.LightRenderMode.ForceVertex;
            }
            UnityEngine.GameObject goLight2 = GameObject.Find("bluelight");
            if (null != goLight2)
            {
                goLight2.transform.rotation = Quaternion.Euler(359.9f, 272.4f, 235.63f);
                goLight2.GetComponent<Light>().color = new UnityEngine.Color(36 / 255.0f, 42 / 255.0f, 169 / 255.0f);
                goLight2.GetComponent<Light>().intensity = 0.4f;
                goLight2.GetComponent<Light>().shadows = UnityEngine.LightShadows.None;
                goLight2.GetComponent<Light>().renderMode = UnityEngine.LightRenderMode.ForceVertex;

            }
        }

        /// <summary>
        /// Finds Main Camera, hides several layers from it, places it at cameraOriginalPos facing
        /// the origin and adds two freezing cameras. It then picks the first view from battleType
        /// and records the resulting pose. Every battle type except battle reports then switches to
        /// the battle observe camera AI.
        /// </summary>
        void InitCamera()
        {
            mainCamera = GameObject.Find("Main Camera");
            UnityEngine.Camera mainCameraComponent  = mainCamera.GetComponent<UnityEngine.Camera>();
            mainCameraComponent.cullingMask  = UnityEngine.LayerMask.NameToLayer("Everything");
            // Each XOR flips one layer's bit, which clears it when the mask set above has that bit
            // on.
            mainCameraComponent.cullingMask ^= 1 << UnityEngine.LayerMask.NameToLayer("GUI");
            mainCameraComponent.cullingMask ^= 1 << UnityEngine.LayerMask.NameToLayer("SceneSwitching");
            mainCameraComponent.cullingMask ^= 1 << UnityEngine.LayerMask.NameToLayer("Newbieguide");
            mainCameraComponent.cullingMask ^= 1 << BattleObserveCamAI.freezingLayer;
            mainCameraComponent.cullingMask ^= 1 << BattleObserveCamAI.freezing2Layer;
            mainCameraComponent.nearClipPlane = 0.3f;
            mainCameraComponent.farClipPlane = 15000;


            cameraOriginalPos = new Vector3(0f, 8.088109f, -4.670176f);
            mainCamera.transform.position = cameraOriginalPos;

            mainCamera.transform.LookAt(Vector3.zero);

            // The first freezing camera stands free 100 units up. The second, created next, is
            // parented to the main camera at zero offset so it follows every move.
            GameObject artExaggerateCamera     = GameObject.Instantiate(UnityEngine.Resources.Load("FreezingCamera")) as GameObject;
            artExaggerateCamera.transform.localPosition   = Vector3.up * 100.0f;
            artExaggerateCamera.transform.localRotation   = Quaternion.identity;
            artExaggerateCamera.transform.localScale      = Vector3.one;

            artExaggerateCamera            = GameObject.Instantiate(UnityEngine.Resources.Load("FreezingCamera2")) as GameObject;
            artExaggerateCamera.transform.parent    = mainCamera.transform;
            artExaggerateCamera.transform.localPosition = Vector3.zero;
            artExaggerateCamera.transform.localRotation = Quaternion.identity;
            artExaggerateCamera.transform.localScale    = Vector3.one;
            
            App.Instance.LogicSceneMgr.GameCamera.UnityCamera     = mainCamera.GetComponent<UnityEngine.Camera>();

            BattleCameraPath mainCameraPath = mainCamera.AddComponent<BattleCameraPath>();
            mainCameraPath.SetCamera(mainCamera);


            // Instance battles start on the player's army when rank is below the chapter's first
            // level rank or the instance type is 0, and on the enemy otherwise. Expand and raid
            // start on the enemy, arena and loot on the player's army. Battle reports use the
            // centred view with the normal camera AI.
            if (battleType == EBattleType.eInstance||battleType == EBattleType.eExpand||battleType == EBattleType.eRaidInstance)
            {
                if (battleType == EBattleType.eInstance)
                {
                    DataSysAdventure sysAdventure = (DataSysAdventure)App.Instance.DataSysMgr.GetDataSys(DataSysID.Adventure);
                    int firstChapterLevelOrder = sysAdventure.GetLevelRank(instanceConf.levelId);

                    if (rank < firstChapterLevelOrder || instanceConf.type == 0)
                    {
                        CameraMoveTo(EBattleCameraMoveType.eViewMyArmy, false);
                    }
                    else
                    {
                        CameraMoveTo(EBattleCameraMoveType.eViewEnemy, false);
                    }
                }
                else
                {
                    CameraMoveTo(EBattleCameraMoveType.eViewEnemy, false);
                }
            }
            else if (battleType == EBattleType.eArena || battleType == EBattleType.eLoot)
            {
                CameraMoveTo(EBattleCameraMoveType.eViewMyArmy, false);
            }
            else if(battleType == EBattleType.eBattleReport)
            {
                CameraMoveTo(EBattleCameraMoveType.eNormal, false);
                NormalCamAIParam normalParam    = new NormalCamAIParam();
                normalParam.CamPos              = mainCamera.transform.position;
                normalParam.CamRot              = mainCamera.transform.rotation;
                normalParam.CamNear             = App.Instance.LogicSceneMgr.GameCamera.UnityCamera.nearClipPlane;
                normalParam.CamFar              = App.Instance.LogicSceneMgr.GameCamera.UnityCamera.farClipPlane;
                normalParam.m_zoomDuration = 0.1f;
                App.Instance.LogicSceneMgr.GameCamera.ActiveCameraAI((int)CamAID.NormalCamAID, normalParam);
            }


            // Taken after the first view was applied, so it records the starting view rather than
            // the base pose.
            cameraOriginPos     = App.Instance.LogicSceneMgr.GameCamera.UnityCamera.transform.position;
            cameraOriginRot     = App.Instance.LogicSceneMgr.GameCamera.UnityCamera.transform.rotation;


            // Battle reports keep the normal camera AI that was activated above.
            if (battleType != EBattleType.eBattleReport)
            {
                App.Instance.LogicSceneMgr.GameCamera.ActiveCameraAI((int)CamAID.BattleObserveCamAID, null);

            }
        }

        /// <summary>
        /// Returns to deployment after a fight. It clears all logic objects and grid data, shows
        /// both grids and restores EmbattleOperation. It then resets the battle screen, reloads
        /// formation 0 and looks at the player's army. bCache is set true again, so the next fight
        /// counts as live.
        /// </summary>
        public void PrepareRestartBattle()
        {
            bCache = true;
            ClearAllWarriorsAndWeapon();
            backBattleGround.SetActive(true);
            backBattleGroundEnemy.SetActive(true);
            DataSysBattleGrid grid = App.Instance.DataSysMgr.GetDataSys(DataSysID.BattleGrid) as DataSysBattleGrid;
            grid.ClearAllGridData();

            OperationMgr op = new EmbattleOperation();
            App.Instance.LogicSceneMgr.SetOpMgr(op);

            BattleMainFrame mainPanel = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.BattleMain) as BattleMainFrame;
            mainPanel.CallWapperFunction("ResetBattle", null);
            LoadFormation(0);
            App.Instance.LogicSceneMgr.GameCamera.ActiveCameraAI((int)CamAID.BattleObserveCamAID, null);
            CameraMoveTo(EBattleCameraMoveType.eViewMyArmy, false);
        }

        /// <summary>
        /// Collects the distinct shared materials of all active MeshRenderers. It sets _Index on
        /// those using the Custom/ColorDiffuse or Custom/Terrain shader. Because shared materials
        /// are changed, every object using them shows the new index until it is set again.
        /// </summary>
        void ChangeColorIndex(int index)
        {
            MeshRenderer[] renderers    =  UnityEngine.Object.FindObjectsOfType<MeshRenderer>();
            List<Material> matList      = new List<Material>();
            foreach(MeshRenderer render in renderers)
            {
                foreach(Material mat in render.sharedMaterials)
                {
                    if (!matList.Contains(mat))
                    {
                        matList.Add(mat);
                    }
                }
            }
            foreach(Material mat in matList)
            {
                if(mat != null && mat.shader != null && mat.shader.name != null)
                {
                    string shaderName = mat.shader.name;
                    if("Custom/ColorDiffuse".Equals(shaderName) || "Custom/Terrain".Equals(shaderName))
                    {
                        mat.SetFloat("_Index",index);
                    }
                }
            }
        }

        /// <summary>
        /// With bMove true, the camera moves over 1.5 s through BattleCameraPath. With bMove false
        /// it jumps there and looks along z at its own x. The eNormal branch also ends deployment:
        /// it clears the embattle operation's temporary data and removes the operation manager.
        /// </summary>
        public void CameraMoveTo(EBattleCameraMoveType type, bool bMove)
        {
            var mainCameraPath = mainCamera.GetComponent<BattleCameraPath>();

            if (type == EBattleCameraMoveType.eNormal)
            {
                // The height depends on the aspect ratio, d = 11.5 · height / width. For a 1920 ×
                // 1080 screen, d ≈ 6.47, so the camera sits at (0, 6.47, -6.47).
                float d = 11.5f * Screen.height / Screen.width;
                if (bMove)
                {
                    mainCameraPath.MoveTo(new Vector3(0, d, -d), 1.5f, type);
                }
                else
                {
                    mainCamera.transform.position = new Vector3(0, d, -d);
                    mainCamera.transform.LookAt(new Vector3(mainCamera.transform.position.x, 0, 0));
                }

                if ((App.Instance.LogicSceneMgr.OpMgr) is LittleEmpire2.GameLogic.Operation.EmbattleOperation)
                {
                    (App.Instance.LogicSceneMgr.OpMgr as LittleEmpire2.GameLogic.Operation.EmbattleOperation).ClearTempData();
                }


                App.Instance.LogicSceneMgr.SetOpMgr(null);

            }
            else if (type == EBattleCameraMoveType.eViewMyArmy)
            {

                // EmbattleOperation.bShowInfo records which side is in view: false for the player's
                // army, true for the enemy. SwithViewBattle relies on this flag.
                LittleEmpire2.GameLogic.Operation.EmbattleOperation.bShowInfo = false;
                if (bMove)
                {
                    // The army views sit 4.96 + 3.5 = 8.46 units along x from cameraOriginalPos,
                    // so the player's view is centred at x = -8.46.
                    mainCameraPath.MoveTo(cameraOriginalPos - (4.96f + cameraMoveDistance) * Vector3.right, 1.5f, type);
                }
                else
                {
                    mainCamera.transform.position = cameraOriginalPos - (4.96f + cameraMoveDistance) * Vector3.right;
                    mainCamera.transform.LookAt(new Vector3(mainCamera.transform.position.x, 0, 0));
                }
            }
            else if (type == EBattleCameraMoveType.eViewEnemy)
            {
                LittleEmpire2.GameLogic.Operation.EmbattleOperation.bShowInfo = true;
                if (bMove)
                {
                    mainCameraPath.MoveTo(cameraOriginalPos + (4.96f + cameraMoveDistance) * Vector3.right, 1.5f, type);
                }
                else
                {
                    mainCamera.transform.position = cameraOriginalPos + (4.96f + cameraMoveDistance) * Vector3.right;
                    mainCamera.transform.LookAt(new Vector3(mainCamera.transform.position.x, 0, 0));
                }

            }

        }

        /// <summary>
        /// Moves the camera only when the requested side differs from the one bShowInfo says is in
        /// view, so asking for the current side does nothing. The soldier panel is shown for the
        /// player's side and hidden for the enemy's.
        /// </summary>
        public void SwithViewBattle(EBattleCameraMoveType type)
        {
            var mainCameraPath = mainCamera.GetComponent<BattleCameraPath>();
            if (EmbattleOperation.bShowInfo && type == EBattleCameraMoveType.eViewMyArmy)
            {
                
                    EmbattleOperation.bShowInfo = false;
                    mainCameraPath.MoveTo(cameraOriginalPos - (4.96f + cameraMoveDistance) * Vector3.right, 1.5f, type);
                    BattleMainFrame.BattleMainFrameSelf.CallWapperFunction("ShowSoldierPanel", true);
                
            }
            else if (!EmbattleOperation.bShowInfo && type == EBattleCameraMoveType.eViewEnemy)
            {
                EmbattleOperation.bShowInfo = true;
                mainCameraPath.MoveTo(cameraOriginalPos + (4.96f + cameraMoveDistance) * Vector3.right, 1.5f, type);
                BattleMainFrame.BattleMainFrameSelf.CallWapperFunction("ShowSoldierPanel", false);

            }
        }

        /// <summary>
        /// Follows a finished animated move. At eNormal it prepares the fight: arena and loot
        /// replay their cached playback, and other types prepare PVE from leftArmy and rightArmy.
        /// It then starts the run-to-position timer and hands the camera at its current pose to the
        /// normal camera AI. Arriving at the player's army opens the main panel.
        /// </summary>
        public void CameraMoveComplete(EBattleCameraMoveType type)
        {
            if (type == EBattleCameraMoveType.eNormal)
            {
                if (battleType == EBattleType.eArena)
                {
                    PrepareReplay(DataSysPlayBackData.CACHE_ArenaInstancePlayBackData);
                }
                else if(battleType == EBattleType.eLoot)
                {
                    PrepareReplay(DataSysPlayBackData.CACHE_LootInstancePlayBackData);
                }
                else
                {
                    // leftArmy and rightArmy must already be set, as StartInstanceFight does
                    // before it asks for this move.
                    PrepareBattle(leftArmy, rightArmy, BattleMode.PVE);
                }
                WarriorRunToTherePosition();
                NormalCamAIParam normalParam    = new NormalCamAIParam();
                normalParam.CamPos              = mainCamera.transform.position;
                normalParam.CamRot              = mainCamera.transform.rotation;
                normalParam.CamNear             = App.Instance.LogicSceneMgr.GameCamera.UnityCamera.nearClipPlane;
                normalParam.CamFar              = App.Instance.LogicSceneMgr.GameCamera.UnityCamera.farClipPlane;
                normalParam.m_zoomDuration      = 0.1f;
                App.Instance.LogicSceneMgr.GameCamera.ActiveCameraAI((int)CamAID.NormalCamAID, normalParam);
            }
            else if (type == EBattleCameraMoveType.eViewMyArmy)
            {
                BattleMainFrame mainPanel = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.BattleMain) as BattleMainFrame;
                mainPanel.CallWapperFunction("OpenMainPanel", null);
            }
        }

        /// <summary>
        /// Clears the current deployment, then places each saved element of slot idx that the
        /// player still owns, through the active EmbattleOperation. OpMgr must be an
        /// EmbattleOperation. A missing layout leaves the field empty. SelectedCharacterId holds
        /// the current element and is cleared at the end.
        /// </summary>
        public void LoadFormation(int idx)
        {
            ClearFormation();

            DataSysFormantion dataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Formation) as DataSysFormantion;
            DataSysWarrior warriorSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;

            PBViewLayout layout = dataSys.LoadFormation(idx);
            if (null == layout)
            {
                return;
            }
            List<FormationElement> formation = dataSys.ParseDataToFormationList(layout);
            foreach (var element in formation)
            {
                PBWarriorConf warriorConf;
                if (DataSysUser.IsHero(element.CharacterIds.heroId))
                {
                    warriorConf = App.Instance.configMgr.GetHeroConf(element.CharacterIds.soldierId);
                }
                else
                {
                    warriorConf = App.Instance.configMgr.GetWarriorConf(element.CharacterIds.heroId, 0);
                }

                DataSysCharacter.SelectedCharacterId = new SelectCharacterIDs(element.CharacterIds);
                // Elements for warriors the player no longer has are skipped, so that part of the
                // saved formation stays empty.
                if (!BattleMainFrame.HaveThisWarrior(DataSysCharacter.SelectedCharacterId))
                {
                    continue;
                }

                float showRate = 1f;
                PBViewHero findHero = warriorSys.GetHero(element.CharacterIds.soldierId);
                if (findHero != null)
                {
                    // A hero with skill 40000223 in any of its four skill slots is placed with
                    // showRate 1.3 instead of 1.
                    if (findHero.skill1Gid == 40000223 || findHero.skill2Gid == 40000223 || findHero.skill3Gid == 40000223 || findHero.skill4Gid == 40000223)
                    {
                        showRate = 1.3f;
                    }else
                    {
                        showRate = 1f;
                    }
                }
                (App.Instance.LogicSceneMgr.OpMgr as LittleEmpire2.GameLogic.Operation.EmbattleOperation).PutWarriorOnGrid(element.GridX, element.GridY, warriorConf, null, showRate);
            }

            DataSysCharacter.SelectedCharacterId.Clear();
        }

        public void LoadRandomFormation()
        {

        }

        /// <summary>
        /// Destroys only soldier objects placed on the grid (isInBattle), switching their grid
        /// cells off first. Then it rebuilds the carried-warrior dictionary with
        /// InitCarryedWarroirDic(true).
        /// </summary>
        public void ClearFormation()
        {
            List<LogicObj> warriors = App.Instance.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.SoldierType);
            foreach(LogicObj obj in warriors)
            {
                CharacterDataComp charComp  = obj.GetComp(LogicObjCompID.CharacterData) as CharacterDataComp;
                if(charComp.isInBattle)
                {
                    charComp.SetGridsActive(false);
                    App.Instance.LogicSceneMgr.DestroyLogicObj(obj.UnitID);
                }
            }
            BattleMainFrame.InitCarryedWarroirDic(true);
        }

        /// <summary>
        /// Cycles the speed 1 → 2 → 4 → 1, and any other value resets it to 1. The new speed drives
        /// the engine step in UpdateBattleEngine and is applied at once to the animation of each
        /// warrior present.
        /// </summary>
        public void BattleSpeedUp()
        {
            if(battleSpeedUp == 1)
            {
                battleSpeedUp = 2;
            }
            else if(battleSpeedUp == 2)
            {
                battleSpeedUp = 4;
            }
            else
            {
                battleSpeedUp = 1;
            }

            List<LogicObj> warriors = App.Instance.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.WarriorType);
            foreach(LogicObj obj in warriors)
            {
                AnimationComp animComp  = obj.GetComp(LogicObjCompID.Animation) as AnimationComp;
                if(null != animComp)
                {
                    animComp.ChangeAniSpeed(battleSpeedUp);
                }
            }
        }

        /// <summary>
        /// Chooses where to go. An instance battle with BuildingState.s_fristID 0 returns to
        /// chapter select through loading. A non-zero s_fristID, or an expand, report, arena, loot
        /// or raid battle, goes to the main city through loading. All other cases use the
        /// cloud-style switch.
        /// </summary>
        public void BattleQuit()
        {
            if (isFighting)
            {
                isFighting = false;
            }

            if (battleType == EBattleType.eInstance && BuildingState.s_fristID == 0)
            {
                App.Instance.GameStateMgr.PushWaitingState((int)GameStateID.AdventureChapter, new AdventureChapterStateParam(instanceConf.levelId));
                LoadingStateParam para = new LoadingStateParam("InstanceChapterSelectScene", true);
                App.Instance.GameStateMgr.SwitchTo((int)GameStateID.Loading, para);
            }
            else if (BuildingState.s_fristID != 0 || battleType == EBattleType.eExpand || battleType == EBattleType.eBattleReport || battleType == EBattleType.eArena || battleType == EBattleType.eLoot||battleType == EBattleType.eRaidInstance)
            {
                App.Instance.GameStateMgr.PushWaitingState((int)GameStateID.Building, new BuildingStateParam());
                LoadingStateParam para = new LoadingStateParam("zhucheng", true);
                App.Instance.GameStateMgr.SwitchTo((int)GameStateID.Loading, para);
            }
            else
            {
                SwitchingStateParam switchingParam  = new SwitchingStateParam();
                switchingParam.switchToStateId      = (int)GameStateID.Building;
                switchingParam.resName              = "zhucheng";
                switchingParam.switchingStyle       = SwitchingStateParam.SwitchingStyle.Cloud;

                // If the current state is the adventure chapter, its camera AI is cast and told to
                // move away before the switch.
                if(App.Instance.GameStateMgr.CurrentState.ID == (int)GameStateID.AdventureChapter)
                {
                    AdventureChapterCameraAI advCamAi = (AdventureChapterCameraAI)App.Instance.LogicSceneMgr.GameCamera.CurCameraAI;
                    advCamAi.MoveAway();
                }

                App.Instance.GameStateMgr.SwitchTo((int)GameStateID.SwitchRole, switchingParam);
            }
        }

        /// <summary>
        /// Replays the last locally saved playback. Both grids are hidden, and if there is no data
        /// the method returns. Otherwise it clears temporary soldiers, prepares the replay with
        /// caching off and starts the fight at once, without the run-to-position phase.
        /// </summary>
        public void BattlePlayPlayBack()
        {
            backBattleGround.SetActive(false);
            backBattleGroundEnemy.SetActive(false);
            DataSysPlayBackData dataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.PlayBackData) as DataSysPlayBackData;
            PlaybackData playback = null;
            dataSys.LoadPlayBackData(out playback);
            if (null == playback)
            {
                return;
            }
            Playback exePlayback = PlaybackUtils.Decode(playback);

            ClearAllTempWarriors();
            PrepareReplay(exePlayback, false);
            StartFight();
        }

        /// <summary>
        /// Posts a manipulation that turns auto-spell on or off as given. BattleSkip turns it on
        /// before running the engine to the end.
        /// </summary>
        public void AutoSpellLeftSide(bool leftAutoSpell)
        {
            manager.PostManipulation(new AutoSpellManipulation(true, leftAutoSpell));

        }

        public void StartFightScenePrepare()
        {
            backBattleGround.SetActive(false);
            backBattleGroundEnemy.SetActive(false);
        }

        /// <summary>
        /// Creates a new BattleManager on each Enter, its first argument 0.62 matching the grid
        /// spacing, and subscribes this state's handlers. freezing is cleared so a new battle does
        /// not start frozen.
        /// </summary>
        void InitBattleEngine()
        {
            freezing = false;
            manager = new BattleManager(0.62f, 6, 5, 2, 0, 0);
            AddEventListener();
        }

        /// <summary>
        /// Every handler added here is removed in RemoveEventListener, which Exit calls.
        /// </summary>
        void AddEventListener()
        {
            manager.OnStart += OnStart;
            manager.OnFinish += OnFinish;
            manager.OnJumpToEnd += OnJumpToEnd;
            manager.OnAddWarrior += OnAddWarrior;
            manager.OnFreezingStart += OnFreezingStart;
            manager.OnFreezingEnd += OnFreezingEnd;
        }

        void RemoveEventListener()
        {
            manager.OnStart -= OnStart;
            manager.OnFinish -= OnFinish;
            manager.OnJumpToEnd -= OnJumpToEnd;
            manager.OnAddWarrior -= OnAddWarrior;
            manager.OnFreezingStart -= OnFreezingStart;
            manager.OnFreezingEnd -= OnFreezingEnd;
        }

        void ClearAllTempWarriors()
        {
            App.Instance.LogicSceneMgr.ClearLogicObjsByType(LogicObjTypeID.SoldierType, true);
        }

        /// <summary>
        /// Passes the freezing flag to the Effect component of every warrior and every effect
        /// object. Objects without that component are skipped.
        /// </summary>
        public void FreezingAllInvokeFunction(bool freezing)
        {
            List<LogicObj> warriors = App.Instance.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.WarriorType);
            foreach(LogicObj obj in warriors)
            {
                EffectComp effectComp   = obj.GetComp(LogicObjCompID.Effect) as EffectComp;
                if (null != effectComp)
                {
                    effectComp.FreezingInvoke(freezing);
                }
            }

            List<LogicObj> magics   = App.Instance.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.EffectType);
            foreach (LogicObj obj in magics)
            {
                EffectComp effectComp = obj.GetComp(LogicObjCompID.Effect) as EffectComp;
                if (null != effectComp)
                {
                    effectComp.FreezingInvoke(freezing);
                }
            }
        }

        /// <summary>
        /// Sends the current static freezing flag to the effect manager first, then to each
        /// component.
        /// </summary>
        public void NotifyFreezing()
        {
            App.Instance.efctMgr.FreezingAll(freezing);
            FreezingAllInvokeFunction(freezing);
        }

        /// <summary>
        /// Creates the black mask on first use, shows it and sets freezing before notifying.
        /// </summary>
        void OnFreezingStart()
        {
            if (null == freezingAll)
            {
                freezingAll = GameObject.Instantiate(UnityEngine.Resources.Load("BlackMask")) as GameObject;
                freezingAll.transform.position      = Vector3.down * 1000;
            }

            freezingAll.SetActive(true);
            freezing                                = true;
            NotifyFreezing();
        }

        /// <summary>
        /// Relies on OnFreezingStart having created freezingAll. It hides the mask, clears
        /// freezing, notifies, and then resets the objects on the freezing layers.
        /// </summary>
        void OnFreezingEnd()
        {
            freezingAll.SetActive(false);
            freezing                                = false;
            NotifyFreezing();
            App.Instance.LogicSceneMgr.ResetAllFreezingLayerObject();

        }

        /// <summary>
        /// When the engine starts, temporary soldier models are removed. The battle observe
        /// operation replaces deployment input, and isFighting is set.
        /// </summary>
        void OnStart()
        {
            ClearAllTempWarriors();

            OperationMgr batte = new BattleObserveOperationMgr();
            App.Instance.LogicSceneMgr.SetOpMgr(batte);
            isFighting = true;
        }

        /// <summary>
        /// True if either recorded wall warrior is dead. It is false when no walls have been
        /// recorded.
        /// </summary>
        bool IsOnWallDead()
        {
            if (leftHero != null && leftHero.IsDead)
            {
                return true;
            }
            else if (rightHero != null && rightHero.IsDead)
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Handles the engine's finish. It tidies up after a skip, explodes a dead wall, tells the
        /// battle screen the outcome and puts animation speed back to 1. Then it stores or sends
        /// the result for live battles, or shows the playback end UI for replays.
        /// </summary>
        void OnFinish()
        {
            // isLeft is set only by BattleSkip. A skipped fight clears effect objects and cancels
            // start effects that were already launched.
            if (isLeft)
            {
                this.ClearWeapons();
                TryCancelLaunchedStartEffects();
            }
            // A destroyed wall explodes at once. Otherwise the result phase may play the explosion
            // at half time.
            if (IsOnWallDead())
            {
                ShowWallExplosion();
            }

            isLeft = false;
            cameraShake = false;

            BattleMainFrame mainFrame       = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.BattleMain) as BattleMainFrame;
            

            mainFrame.CallWapperFunction("FinishBattle", manager.result.Win);

            // Animations drop back to speed 1 here, while battleSpeedUp itself is reset when the
            // result phase ends.
            List<LogicObj> warriors = App.Instance.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.WarriorType);
            foreach(LogicObj obj in warriors)
            {
                AnimationComp animComp  = obj.GetComp(LogicObjCompID.Animation) as AnimationComp;
                if(null != animComp)
                {
                    animComp.ChangeAniSpeed(1f);
                }

            }

            if (bCache)
            {
                // Arena and loot results are final here: battleIsOver is true, so the result phase
                // opens the result frame at 4 s.
                if (battleType == EBattleType.eArena)
                {
                    battleIsOver = true;
                    battleState = EBattleState.eResult;
                }
                else if (battleType == EBattleType.eLoot)
                {
                    battleIsOver = true;
                    battleState = EBattleState.eResult;
                }
                else if (battleType == EBattleType.eExpand)
                {
                    // Expand, instance and raid encode the engine's playback, keep it in the
                    // matching static cache, save it locally and send it with the win flag.
                    // battleIsOver stays false, so the result phase waits until it is set.
                    PlaybackData data = PlaybackUtils.Encode(manager.GetPlayback());
                    DataSysPlayBackData.CACHE_ExpandInstancePlayBackData = data;
                    SavePlayBack();
                    Http_Building_Sender.ExpandTerrainFightRequest(data, manager.result.Win);
                    battleIsOver = false;
                    battleState = EBattleState.eResult;
                }
                else if (battleType == EBattleType.eInstance)
                {
                    PlaybackData data = PlaybackUtils.Encode(manager.GetPlayback());
                    DataSysPlayBackData.CACHE_AdventureInstancePlayBackData = data;
                    SavePlayBack();
                    HttpBattleSender.InstanceFightRequest(data, manager.result.Win);
                    battleIsOver = false;
                    battleState = EBattleState.eResult;
                }
                else if (battleType == EBattleType.eRaidInstance)
                {
                    PlaybackData data = PlaybackUtils.Encode(manager.GetPlayback());
                    DataSysPlayBackData.CACHE_RaidInstancePlayBackData = data;
                    SavePlayBack();
                    HttpBattleSender.RaidInstanceFightRequest(data, manager.result.Win);
                    battleIsOver = false;
                    battleState = EBattleState.eResult;
                }
                else if (battleType == EBattleType.eBattleReport)
                {
                    // Battle reports only show the playback end UI; battleState is left unchanged.
                    mainFrame.CallWapperFunction("ShowPlayBackEndUI", null);

                }
            }
            else
            {
                // Replays of the listed types show the end UI, and the result phase then idles at
                // half time without a result frame. eNormal and eEmbattle replays take neither
                // step.
                if (battleType == EBattleType.eArena || battleType == EBattleType.eExpand || battleType == EBattleType.eInstance || battleType == EBattleType.eBattleReport || battleType == EBattleType.eLoot || battleType == EBattleType.eRaidInstance)
                {
                    mainFrame.CallWapperFunction("ShowPlayBackEndUI", null);
                    battleIsOver = false;
                    battleState = EBattleState.eResult;
                }

            }
        }

        /// <summary>
        /// The losing side's wall explodes: the left one if the engine's left army lost, the right
        /// one otherwise. The explode animation plays once, bao_001 is spawned at the door, and the
        /// door's PrefabSettings switches to Destroy with fade speed 0.5. If the effect cannot be
        /// loaded, the method logs and returns before the fade and sound.
        /// </summary>
        void ShowWallExplosion()
        {
            GameObject hittedDoor = null;

            if (manager.leftArmy.IsLost)
            {
                hittedDoor = leftDoor;
                if (null != hittedleftDoor)
                {
                    hittedleftDoor.GetComponent<Animation>()["explode"].wrapMode    = WrapMode.Once;
                    hittedleftDoor.GetComponent<Animation>().Play("explode");
                }
            }
            else
            {
                hittedDoor = rightDoor;
                if (null != hittedrightDoor)
                {
                    hittedrightDoor.GetComponent<Animation>()["explode"].wrapMode   = WrapMode.Once;
                    hittedrightDoor.GetComponent<Animation>().Play("explode");
                }
            }

            GameObject hitEffect    = Resources.Load("bao_001", typeof(GameObject)) as GameObject;
            if (null == hitEffect)
            {
                Logger.LogError("spwanBattlePrefab failed ,effect name: bao_001 ");
                return;
            }
            boomEffect              = GameObject.Instantiate(hitEffect, hittedDoor.transform.position, hittedDoor.transform.rotation) as GameObject;
            boomEffect.transform.position = hittedDoor.transform.position;
            boomEffect.SetActive(true);
            PrefabSettings prefabSetting    = hittedDoor.GetComponent<PrefabSettings>();
            prefabSetting.PrefabStatus      = PrefabStatus.Destroy;
            prefabSetting.FadeOutSpeed      = 0.5f;

            // 爆炸声音
            App.Instance.SoundMgr.Play("boom", false, false, 1f);
        }

        /// <summary>
        /// Rewinds each door's explode animation to time 0 by sampling it at full weight, then
        /// disables it. It also destroys the previous explosion, so a replay starts with whole
        /// walls.
        /// </summary>
        void PrepareDoors()
        {
            if (null != hittedleftDoor)
            {
                hittedleftDoor.GetComponent<Animation>()["explode"].time        = 0f;
                hittedleftDoor.GetComponent<Animation>()["explode"].weight      = 1f;
                hittedleftDoor.GetComponent<Animation>()["explode"].enabled     = true;
                hittedleftDoor.GetComponent<Animation>().Sample();
                hittedleftDoor.GetComponent<Animation>()["explode"].enabled     = false;
            }
            if (null != hittedrightDoor)
            {
                hittedrightDoor.GetComponent<Animation>()["explode"].time       = 0f;
                hittedrightDoor.GetComponent<Animation>()["explode"].weight     = 1f;
                hittedrightDoor.GetComponent<Animation>()["explode"].enabled    = true;
                hittedrightDoor.GetComponent<Animation>().Sample();
                hittedrightDoor.GetComponent<Animation>()["explode"].enabled    = false;
            }
            if (null != boomEffect)
            {
                GameObject.Destroy(boomEffect);
                boomEffect                                                      = null;
            }

        }

        void ClearWeapons()
        {
            App.Instance.LogicSceneMgr.ClearLogicObjsByType(LogicObjTypeID.EffectType, true);
        }

        /// <summary>
        /// Reuses an existing soldier model for a new engine warrior. A match needs isInBattle
        /// equal to the warrior's IsOpposite and the same origin cell. The first match is converted
        /// and true is returned; false means a new model must be made.
        /// </summary>
        bool TryToCreateWarriorByOldRes(VALRORIO.Warrior warrior)
        {
            List<LogicObj> listObj = App.Instance.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.SoldierType);
            foreach (LogicObj obj in listObj)
            {
                CharacterDataComp charComp = obj.GetComp(LogicObjCompID.CharacterData) as CharacterDataComp;
                if (null != charComp)
                {
                    if (charComp.isInBattle == warrior.IsOpposite)
                    {
                        if (charComp.gridRect.m_x == warrior.inf_.origineX && charComp.gridRect.m_y == warrior.inf_.origineY)
                        {
                            LogicObjFactory.CreateWarroirByTempWarroir(obj, warrior);
                            return true;
                        }
                    }
                }

            }
            return false;
        }

        /// <summary>
        /// Returns IsOpposite XOR manager.vs. Without vs the opposite warriors are on the left;
        /// with vs, the other warriors are.
        /// </summary>
        public bool WarriorIsLeftSide(VALRORIO.Warrior war)
        {
            if((!manager.vs && war.IsOpposite) || (manager.vs && !war.IsOpposite))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Called by the engine for each warrior it adds. A non-wall warrior reuses a temporary
        /// model or gets a new one. A wall is created at a door, the left door for the opposite
        /// side. Opposite-side heroes are added to the battle screen, and walls are recorded and
        /// initialised on it. With no root object yet, calls go through CallWapperFunction;
        /// otherwise they go to the wrapper component directly.
        /// </summary>
        void OnAddWarrior(VALRORIO.Warrior warrior)
        {
            if (!warrior.IsBase)
            {
                if (!TryToCreateWarriorByOldRes(warrior))
                {
                    LogicObjFactory.CreateWarroir(SysUtil.CreateGUID(), warrior);
                }
            }
            
            else
            {
                LogicObjFactory.CreateWall(SysUtil.CreateGUID(), warrior, warrior.IsOpposite? leftDoor.transform.position : rightDoor.transform.position);
            }

            if (warrior.IsHero)
            {
                if (warrior.IsOpposite)
                {
                    BattleMainFrame mainFrame   = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.BattleMain) as BattleMainFrame;
                    if (null == mainFrame.RootObject)
                    {
                        mainFrame.CallWapperFunction("AddHero", warrior);
                    }
                    else
                    {
                        mainFrame.RootObject.GetComponent<BattleMainFrameWapper>().AddHero(warrior);
                    }
                }
            }
            else if (warrior.IsBase)
            {
                BattleMainFrame mainFrame   = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.BattleMain) as BattleMainFrame;
                if (warrior.IsOpposite)
                {
                    leftHero                = warrior;
                    if (null == mainFrame.RootObject)
                    {
                        mainFrame.CallWapperFunction("InitLeftWall", warrior);
                    }
                    else
                    {
                        mainFrame.RootObject.GetComponent<BattleMainFrameWapper>().InitLeftWall(warrior);
                    }
                }
                else
                {
                    rightHero               = warrior;
                    if (null == mainFrame.RootObject)
                    {
                        mainFrame.CallWapperFunction("InitRightWall", warrior);
                    }
                    else
                    {
                        mainFrame.RootObject.GetComponent<BattleMainFrameWapper>().InitRightWall(warrior);
                    }
                }
            }
            
        }

        /// <summary>
        /// Clears temporary soldiers and prepares a PVE fight only when both armies exist.
        /// </summary>
        void LoadArmy()
        {
            ClearAllTempWarriors();
            if (null != leftArmy)
            {
                if (null != rightArmy)
                {
                    PrepareBattle(leftArmy, rightArmy, BattleMode.PVE);
                }
            }
        }

        /// <summary>
        /// Engine time runs battleSpeedUp times faster than real time. At speed 4, a 16 ms frame
        /// advances the engine by 64 ms.
        /// </summary>
        void UpdateBattleEngine()
        {
            manager.Update(Time.deltaTime * battleSpeedUp);
        }

        /// <summary>
        /// Stores the playback locally when the engine reports a jump to its end.
        /// </summary>
        void OnJumpToEnd()
        {
            SavePlayBack();
        }

        /// <summary>
        /// Asks each warrior's Effect component to cancel start effects that were already launched.
        /// OnFinish uses it after a skip.
        /// </summary>
        void TryCancelLaunchedStartEffects()
        {
            List<LogicObj> warriors = App.Instance.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.WarriorType);
            foreach(LogicObj obj in warriors)
            {
                EffectComp effComp      = obj.GetComp(LogicObjCompID.Effect) as EffectComp;
                effComp.TryCancelLaunchedStartEffects();
            }
        }

        void ClearAllBuffEffects()
        {
            List<LogicObj> warriors = App.Instance.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.WarriorType);
            foreach (LogicObj obj in warriors)
            {
                EffectComp effComp      = obj.GetComp(LogicObjCompID.Effect) as EffectComp;
                effComp.DestoryAllEffectEffects();
            }
        }

        /// <summary>
        /// Clears buff effects, marks the coming finish as skipped through isLeft and turns on
        /// left-side auto-spell. It then runs the engine to its end and saves the playback.
        /// </summary>
        public void BattleSkip()
        {
            ClearAllBuffEffects();

            isLeft = true;
            AutoSpellLeftSide(true);
            manager.UpdateToEnd();
            OnJumpToEnd();
        }

        /// <summary>
        /// Starts the run-to-position phase (about 3.3 s, see Update). It prewarms effects through
        /// the current game state, provided that state is a Battle3DState.
        /// </summary>
        public void WarriorRunToTherePosition()
        {
            battleState = EBattleState.eRunToPosition;

            Battle3DState curState = App.Instance.GameStateMgr.CurrentState as Battle3DState;
            if (null != curState)
            {
                curState.PreWarm();
            }
        }

        /// <summary>
        /// Starts the engine and the battle screen, and sets both door prefabs to Wait. The battle
        /// screen's root object must exist, because the wrapper component is called directly.
        /// </summary>
        public void StartFight()
        {
            manager.Fight();
            battleState = EBattleState.eFighting;
            BattleMainFrame mainFrame       = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.BattleMain) as BattleMainFrame;
            mainFrame.RootObject.GetComponent<BattleMainFrameWapper>().StartBattle();

            InitWallState();
        }

        /// <summary>
        /// Callback to trigger to load effect to reduce pop.
        /// </summary>
        public void PreWarm()
        {
            if(null == manager)
            {
                return;
            }

            // Warms every flag effect config first, then the distinct skill effects of each army.
            ICollection<PBFlagEffectConf> flagEffConfList = App.Instance.configMgr.GetFlagEffectConfs();
            foreach(var flagEffectConf in flagEffConfList)
            {
                App.Instance.LogicSceneMgr.SpawnWarm(flagEffectConf.effectName);
            }

            PreWarm(manager.leftArmy.Info);
            PreWarm(manager.rightArmy.Info);
        }

        /// <summary>
        /// Gathers the distinct spell config ids of all warriors in a HashSet, so a shared skill is
        /// warmed once. For example, three warriors sharing one spell plus one with another spell
        /// give two PrewarmEffects calls.
        /// </summary>
        private void PreWarm(ArmyInfo armyInfo)
        {
            if(null == armyInfo)
            {
                return;
            }

            HashSet<int> effectIds  = new HashSet<int>();
            foreach(WarriorInfo warriorInfo in armyInfo.Warriors)
            {
                SpellConfig[] spCfgs    = warriorInfo.GetSpells();
                foreach(SpellConfig config in spCfgs)
                {
                    effectIds.Add(config.configID);
                }
            }

            foreach(int id in effectIds)
            {
                PrewarmEffects(id);
            }
        }

        /// <summary>
        /// Spawns every start effect of the skill, plus its dead, fly, hit and end effects. The hit
        /// and start sounds are registered only when their names are set.
        /// </summary>
        private void PrewarmEffects(int effectId)
        {
            PBSkillConf skillConf       = App.Instance.configMgr.GetSkillConf(effectId);
            foreach(PBSkillEffectDetailConf detailConfig in skillConf.effectDetailList)
            {
                App.Instance.LogicSceneMgr.SpawnWarm(detailConfig.startEffectName);
            }
            App.Instance.LogicSceneMgr.SpawnWarm(skillConf.deadEffect);
            App.Instance.LogicSceneMgr.SpawnWarm(skillConf.flyEffect);
            App.Instance.LogicSceneMgr.SpawnWarm(skillConf.hitEffect);
            App.Instance.LogicSceneMgr.SpawnWarm(skillConf.endEffect);
            if (!string.IsNullOrEmpty(skillConf.hitSound))
            {
                App.Instance.SoundMgr.Register(skillConf.hitSound);
            }
            if (!string.IsNullOrEmpty(skillConf.starSound))
            {
                App.Instance.SoundMgr.Register(skillConf.starSound);
            }
        }

        /// <summary>
        /// Sets both doors' PrefabSettings to Wait at fight start. ShowWallExplosion later switches
        /// the losing door to Destroy.
        /// </summary>
        public void InitWallState()
        {
            PrefabSettings settings = leftDoor.GetComponent<PrefabSettings>();
            settings.PrefabStatus   = PrefabStatus.Wait;
            settings                = rightDoor.GetComponent<PrefabSettings>();
            settings.PrefabStatus   = PrefabStatus.Wait;
        }

        public void FinishBattle(bool win)
        {
            manager.Finish(win);
        }

        public void PrepareBattle(ArmyInfo left, ArmyInfo right, BattleMode mode = BattleMode.PVE)
        {
            manager.PrepareFight(left, right, mode);
        }

        public void PrepareReplay(VALRORIO.Data.Playback playback, bool bCache)
        {	//播放录像
            manager.PrepareReplay(playback, bCache);
        }

        /// <summary>
        /// Null data does nothing. Otherwise the data is decoded and prepared with caching off.
        /// </summary>
        public void PrepareReplay(PlaybackData data)
        {
            if (null != data)
            {
                VALRORIO.Data.Playback playback = PlaybackUtils.Decode(data);
                PrepareReplay(playback, false);
            }
        }

        /// <summary>
        /// Removes every logic object: warriors, temporary soldiers and effect objects.
        /// </summary>
        public void ClearAllWarriorsAndWeapon()
        {
            App.Instance.LogicSceneMgr.ClearLogicObjs(true);
        }

        /// <summary>
        /// Builds one enemy tech segment from the instance's revision for the current rank. The
        /// attack value scales both ap and attack, and the hp value scales hp; each is applied only
        /// when non-zero. If both are zero it returns null. For example, revisionAtk[rank] 0.2 and
        /// revisionHp[rank] 0 give apScale and attackScale deltas of 0.2 and no hpScale.
        /// </summary>
        public TechSegment[] GetCurrInstanceEnemySegments()
        {
            TechSegment tech = null;
            float hp = instanceConf.revisionHp[rank];
            float attack = instanceConf.revisionAtk[rank];
            if (hp != 0 || attack != 0)
            {
                TechInfo techInfo = new TechInfo();
                tech = new TechSegment(techInfo);
                if (attack != 0)
                {
                    techInfo.Delta(new TechItem(TechTarget.All, AbilityType.apScale, attack));
                    techInfo.Delta(new TechItem(TechTarget.All, AbilityType.attackScale, attack));
                }
                if (hp != 0)
                {
                    techInfo.Delta(new TechItem(TechTarget.All, AbilityType.hpScale, hp));
                }
                return new TechSegment[] { tech };
            }
            return null;
        }

        /// <summary>
        /// Works like GetCurrInstanceEnemySegments, but reads single values from the raid config,
        /// without indexing by rank.
        /// </summary>
        public TechSegment[] GetCurrRaidInstanceEnemySegments()
        {
            TechSegment tech = null;

            float hp = raidInstanceConf.revisionHp;
            float attack = raidInstanceConf.revisionAtk;
            if (hp != 0 || attack != 0)
            {
                TechInfo techInfo = new TechInfo();
                tech = new TechSegment(techInfo);
                if (attack != 0)
                {
                    techInfo.Delta(new TechItem(TechTarget.All, AbilityType.apScale, attack));
                    techInfo.Delta(new TechItem(TechTarget.All, AbilityType.attackScale, attack));
                }
                if (hp != 0)
                {
                    techInfo.Delta(new TechItem(TechTarget.All, AbilityType.hpScale, hp));
                }
                return new TechSegment[] { tech };
            }
            return null;
        }

        /// <summary>
        /// Adds the deco battle abilities of every owned building into one hero-targeted segment,
        /// skipping zero values. It returns a one-element array even when nothing was added.
        /// </summary>
        public TechSegment[] GetMyTechSegments()
        {
            TechSegment tech = null;
            TechInfo techInfo = new TechInfo();
            DataSysBuildings buildingSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Buildings) as DataSysBuildings;
            foreach (PBViewBuilding pbViewBuilding in buildingSys.buildingList)
            {
                PBBuildingConf pbBuildingConfig = App.Instance.configMgr.GetBuildingConf(pbViewBuilding.type);
                if (pbBuildingConfig != null && pbBuildingConfig.decoBattleConf != null)
                {
                    PBBuildingDecoBattleConf pbBuildingDecoBattleConf = pbBuildingConfig.decoBattleConf;
                    for (int i = 0; i < pbBuildingDecoBattleConf.abilities.Count; i++)
                    {
                        if (pbBuildingDecoBattleConf.abilityValues[i] != 0)
                        {
                            // Each ability is converted to AbilityType by its name through
                            // Enum.Parse, which throws if a name has no matching member.
                            techInfo.Delta(TechTarget.Hero, (AbilityType)Enum.Parse(typeof(AbilityType), pbBuildingDecoBattleConf.abilities[i].ToString()), pbBuildingDecoBattleConf.abilityValues[i]);
                        }
                    }
                }
            }

            tech = new TechSegment(techInfo);
            return new TechSegment[] { tech };
        }

        /// <summary>
        /// Builds the enemy from the playback's right army, with the given wall hp and the instance
        /// or raid revision. Builds the player's army from the user's wall hp, on-fight heroes and
        /// building techs, then adds each soldier placed on the grid. Last, it starts the animated
        /// move to the centred view and disables the UI; CameraMoveComplete continues from there.
        /// </summary>
        public void StartInstanceFight(PlaybackData playBackData, int wallHp)
        {
            DataSysWarrior warriorSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
            DataSysUser userSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            rightArmy = new ArmyInfo();
            rightArmy.Initiate(PlaybackElem.ToIntsInts(playBackData.rightArmyData.ToArray()), playBackData.versionId);
            rightArmy.SetWallHp(wallHp);
            if (battleType == EBattleType.eInstance)
            {
                rightArmy.TechSegments = GetCurrInstanceEnemySegments();
            }else if(battleType == EBattleType.eRaidInstance)
            {
                rightArmy.TechSegments = GetCurrRaidInstanceEnemySegments();
            }

            leftArmy = new ArmyInfo((int)userSys.user.wallHp, (TechSegment[])null, warriorSys.GetAllOnFightHeroGid());
            //加入火源技术
            leftArmy.TechSegments = GetMyTechSegments();
            DataSysPlayBackData.CACHE_PlayBackGFormations.Clear();
            BattleResultFrame.m_warrior.Clear();
            List<LogicObj> warriors = App.Instance.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.SoldierType);
            foreach (LogicObj obj in warriors)
            {
                CharacterDataComp charComp = obj.GetComp(LogicObjCompID.CharacterData) as CharacterDataComp;
                if (null != charComp && charComp.isInBattle)
                {
                    // Each placed hero appends four ints, soldierId, heroId, x and y, and is
                    // listed in BattleResultFrame.m_warrior. For example, a hero at cell (3, 1)
                    // appends soldierId, heroId, 3, 1.
                    if (DataSysUser.IsHero(charComp.characterIDs.heroId))
                    {
                        DataSysPlayBackData.CACHE_PlayBackGFormations.Add(charComp.characterIDs.soldierId);
                        DataSysPlayBackData.CACHE_PlayBackGFormations.Add(charComp.characterIDs.heroId);
                        DataSysPlayBackData.CACHE_PlayBackGFormations.Add(charComp.gridRect.m_x);
                        DataSysPlayBackData.CACHE_PlayBackGFormations.Add(charComp.gridRect.m_y);

                        PBViewHero hero = warriorSys.GetHero(charComp.characterIDs.soldierId);
                        VALRORIO.Data.HeroInfo heroInfo = DataSysBattleList.CreateHeroInfoByViewData(hero, charComp.gridRect.m_x, charComp.gridRect.m_y);
                        leftArmy.AddWarrior(heroInfo);
                        BattleResultFrame.m_warrior.Add(charComp.characterIDs.soldierId);
                    }
                    else
                    {
                        leftArmy.AddWarrior(VALRORIO.Data.WarriorInfo.Create(charComp.characterIDs.heroId, warriorSys.GetSoldierProductLevel(charComp.characterIDs.heroId), 0, charComp.gridRect.m_x, charComp.gridRect.m_y));
                    }
                }

            }

            if (leftArmy != null)
            {
                if (rightArmy != null)
                {
                    CameraMoveTo(EBattleCameraMoveType.eNormal, true);
                    BattleMainFrame mainFrame       = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.BattleMain) as BattleMainFrame;
                    mainFrame.CallWapperFunction("EnableAllUI", false);
                }
            }
        }

        /// <summary>
        /// Resets the counters and realLoaded so CacheOneAsset runs its playback branch again for
        /// this data.
        /// </summary>
        public void CachePlayBackAsset(PlaybackData data)
        {
            realLoaded          = false;
            isPlayBacking       = true;
            cachePlaybackIndex  = 0;
            ArmyInfo armyInfo   = new ArmyInfo();
            armyInfo.Initiate(PlaybackElem.ToIntsInts(data.rightArmyData.ToArray()), data.versionId);
            // Each warrior counts as three "CachedOneAsset" events, the same weight
            // CacheCharacterAsset uses. CacheOneAsset finishes loading only when
            // cachePlaybackIndex reaches this total, so the factor must match the number of events
            // each CharacterCacher raises. The wall has no model (PutOnInstancePlayBackWarriors
            // puts it up by its hp), so it is not cached; a side of only a wall caches nothing, and
            // the playback is put on at once.
            playbackCacheAssetCount = armyInfo.Warriors.Count(w => !w.IsWall) * 3;
            foreach (var warrior in armyInfo.Warriors.Where(w => !w.IsWall))
            {
                PBWarriorConf warriorConf           = App.Instance.configMgr.GetWarriorConf(warrior.libId, warrior.level);
                CharacterCacher cacher              = new CharacterCacher(warriorConf.model, warriorConf.texture);
            }
            if (playbackCacheAssetCount == 0) CacheOneAsset(null);
        }

        /// <summary>
        /// Counts and starts loading every asset the battle needs: all usable soldiers and the
        /// heroes with heroState 1, at three events each. A stored expand, instance or raid
        /// playback adds its enemy army. Battle reports count both report armies instead and skip
        /// walls. For example, 5 soldiers, 2 heroes and a 4-warrior enemy give 3·(5+2) + 3·4 = 33
        /// events.
        /// </summary>
        public void CacheCharacterAsset()
        {
            isPlayBacking                   = false;
            cachePlaybackIndex              = 0;
            List<int> soldierList           = DataSysCharacter.GetAllCanBeUsedCharacters();
            Dictionary<int, int> heroList   = new Dictionary<int, int>();
            DataSysWarrior warriorSys       = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
            var hero_dic                    = warriorSys.GetHeroDic();
            foreach(var item in hero_dic.Values)
            {
                if(item.heroState == 1)
                {
                    // Keyed by hero gid, with the star as value. The star selects the hero config
                    // level when caching.
                    heroList.Add((int)item.gid, item.star);
                }
            }
            playbackCacheAssetCount         = 3 * (soldierList.Count + heroList.Count);

            if (battleType == EBattleType.eExpand && null != DataSysPlayBackData.ExpandInstancePlayBackData)
            {
                isPlayBacking               = true;
                ArmyInfo armyInfo           = new ArmyInfo();
                armyInfo.Initiate(PlaybackElem.ToIntsInts(DataSysPlayBackData.ExpandInstancePlayBackData.rightArmyData.ToArray()), DataSysPlayBackData.ExpandInstancePlayBackData.versionId);
                playbackCacheAssetCount     += armyInfo.Warriors.Count * 3;
                foreach (var warrior in armyInfo.Warriors)
                {
                    PBWarriorConf warriorConf       = warrior.isHero ? App.Instance.configMgr.GetHeroConf(warrior.libId, warrior.level) : App.Instance.configMgr.GetWarriorConf(warrior.libId, 0);
                    CharacterCacher cacher  = new CharacterCacher(warriorConf.model, warriorConf.texture);
                }
            }
            else if (battleType == EBattleType.eInstance && null != DataSysPlayBackData.AdventureInstancePlayBackData)
            {
                isPlayBacking               = true;
                ArmyInfo armyInfo           = new ArmyInfo();
                armyInfo.Initiate(PlaybackElem.ToIntsInts(DataSysPlayBackData.AdventureInstancePlayBackData.rightArmyData.ToArray()), DataSysPlayBackData.AdventureInstancePlayBackData.versionId);
                playbackCacheAssetCount     += armyInfo.Warriors.Count * 3;
                foreach (var warrior in armyInfo.Warriors)
                {
                    PBWarriorConf warriorConf   = warrior.isHero ? App.Instance.configMgr.GetHeroConf(warrior.libId, warrior.level) : App.Instance.configMgr.GetWarriorConf(warrior.libId, 0);
                    CharacterCacher cacher      = new CharacterCacher(warriorConf.model, warriorConf.texture);
                }
            }
            else if (battleType == EBattleType.eRaidInstance && null != DataSysPlayBackData.RaidInstancePlayBackData)
            {
                isPlayBacking = true;
                ArmyInfo armyInfo = new ArmyInfo();
                armyInfo.Initiate(PlaybackElem.ToIntsInts(DataSysPlayBackData.RaidInstancePlayBackData.rightArmyData.ToArray()), DataSysPlayBackData.RaidInstancePlayBackData.versionId);
                playbackCacheAssetCount += armyInfo.Warriors.Count * 3;
                foreach (var warrior in armyInfo.Warriors)
                {
                    PBWarriorConf warriorConf = warrior.isHero ? App.Instance.configMgr.GetHeroConf(warrior.libId, warrior.level) : App.Instance.configMgr.GetWarriorConf(warrior.libId, 0);
                    CharacterCacher cacher      = new CharacterCacher(warriorConf.model, warriorConf.texture);
                }
            }
            else if (battleType == EBattleType.eBattleReport && null != BattleResultFrame.playBackInfo)
            {
                soldierList.Clear();
                heroList.Clear();
                playbackCacheAssetCount         = 0;
                isPlayBacking                   = true;
                // An empty side adds nothing to the count. If both sides are empty the count stays
                // 0, and the early exit below takes over. Walls have no model and are not cached.
                if (BattleResultFrame.playBackInfo.rightArmyData.Count > 0)
                {
                    ArmyInfo rightArmyInfo  = new ArmyInfo();
                    rightArmyInfo.Initiate(PlaybackElem.ToIntsInts(BattleResultFrame.playBackInfo.rightArmyData.ToArray()), BattleResultFrame.playBackInfo.versionId);
                    playbackCacheAssetCount         += rightArmyInfo.Warriors.Count(w => !w.IsWall) * 3;
                    foreach (var warrior in rightArmyInfo.Warriors.Where(w => !w.IsWall))
                    {
                        PBWarriorConf warriorConf   = warrior.isHero ? App.Instance.configMgr.GetHeroConf(warrior.libId, warrior.level) : App.Instance.configMgr.GetWarriorConf(warrior.libId, 0);
                        CharacterCacher cacher      = new CharacterCacher(warriorConf.model, warriorConf.texture);
                    }
                }
                if (BattleResultFrame.playBackInfo.leftArmyData.Count > 0)
                {
                    ArmyInfo leftArmyInfo   = new ArmyInfo();
                    leftArmyInfo.Initiate(PlaybackElem.ToIntsInts(BattleResultFrame.playBackInfo.leftArmyData.ToArray()), BattleResultFrame.playBackInfo.versionId);
                    playbackCacheAssetCount += leftArmyInfo.Warriors.Count(w => !w.IsWall) * 3;
                    foreach (var warrior in leftArmyInfo.Warriors.Where(w => !w.IsWall))
                    {
                        PBWarriorConf warriorConf = warrior.isHero ? App.Instance.configMgr.GetHeroConf(warrior.libId, warrior.level) : App.Instance.configMgr.GetWarriorConf(warrior.libId, 0);
                        CharacterCacher cacher  = new CharacterCacher(warriorConf.model, warriorConf.texture);
                    }
                }

            }

            // With nothing to load, the loading frame is hidden and the code goes straight to the
            // battle screen or the start movie.
            if (playbackCacheAssetCount == 0)
            {
                App.Instance.GUIFrameMgr.DeActive(GUIFrameID.Loading, false);
                if (!isFreezing)
                {
                    App.Instance.GUIFrameMgr.Active(GUIFrameID.BattleMain);
                }
                else
                {
                    LaunchStartMovie();
                }
                return;
            }
            
            // Cachers are created only after playbackCacheAssetCount is final, so any event raised
            // at once is compared with the full total.
            foreach(var charId in soldierList)
            {
                PBWarriorConf warriorConf       = App.Instance.configMgr.GetWarriorConf(charId, 0);
                CharacterCacher cacher          = new CharacterCacher(warriorConf.model, warriorConf.texture);
            }
            foreach(var charId in heroList.Keys)
            {
                PBWarriorConf warriorConf       = App.Instance.configMgr.GetHeroConf(charId, heroList[charId]);
                CharacterCacher cacher          = new CharacterCacher(warriorConf.model, warriorConf.texture);
            }

        }

        /// <summary>
        /// Handles each asset-loaded event. It counts events, and at the total runs one completion
        /// step for the current mode, then sets realLoaded so later events are ignored. Every call
        /// it handles also updates the loading bar.
        /// </summary>
        public void CacheOneAsset(LittleEmpire2.GameLogic.GameEvent.Event eve)
        {
            if (realLoaded)
            {
                return;
            }
            if (isPlayBacking)
            {
                ++cachePlaybackIndex;
                if (cachePlaybackIndex >= playbackCacheAssetCount)
                {
                    // Arena and loot place the recorded enemy models and start the animated move
                    // to the centred view. When that move completes, the cached playback is
                    // replayed.
                    if (battleType == EBattleType.eArena)
                    {
                        PutOnInstancePlayBackWarriors(DataSysPlayBackData.CACHE_ArenaInstancePlayBackData);
                        CameraMoveTo(EBattleCameraMoveType.eNormal, true);
                        BattleMainFrame mainFrame       = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.BattleMain) as BattleMainFrame;
                        mainFrame.CallWapperFunction("EnableAllUI", false);
                    }
                    else if(battleType == EBattleType.eLoot)
                    {
                        PutOnInstancePlayBackWarriors(DataSysPlayBackData.CACHE_LootInstancePlayBackData);
                        CameraMoveTo(EBattleCameraMoveType.eNormal, true);
                        BattleMainFrame mainFrame       = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.BattleMain) as BattleMainFrame;
                        mainFrame.CallWapperFunction("EnableAllUI", false);
                    }
                    else if (battleType == EBattleType.eExpand)
                    {
                        // Expand and instance place the recorded enemy models and open deployment
                        // with formation 0, or play the start movie when isFreezing is set.
                        App.Instance.GUIFrameMgr.DeActive(GUIFrameID.Loading, false);
                        PutOnInstancePlayBackWarriors(DataSysPlayBackData.ExpandInstancePlayBackData);
                        if (!isFreezing)
                        {
                            App.Instance.GUIFrameMgr.Active(GUIFrameID.BattleMain);
                            LoadFormation(0);
                        }
                        else
                        {
                            LaunchStartMovie();
                        }
                    }
                    else if (battleType == EBattleType.eInstance)
                    {
                        App.Instance.GUIFrameMgr.DeActive(GUIFrameID.Loading, false);
                        PutOnInstancePlayBackWarriors(DataSysPlayBackData.AdventureInstancePlayBackData);
                        if (!isFreezing)
                        {
                            App.Instance.GUIFrameMgr.Active(GUIFrameID.BattleMain);
                            LoadFormation(0);
                        }
                        else
                        {
                            LaunchStartMovie();
                        }
                    }
                    else if (battleType == EBattleType.eRaidInstance)
                    {
                        // Raid places the recorded enemy and always opens deployment with
                        // formation 0; it has no start-movie branch.
                        App.Instance.GUIFrameMgr.DeActive(GUIFrameID.Loading, false);
                        PutOnInstancePlayBackWarriors(DataSysPlayBackData.RaidInstancePlayBackData);
                        App.Instance.GUIFrameMgr.Active(GUIFrameID.BattleMain);
                        LoadFormation(0);
                    }
                    else if (battleType == EBattleType.eBattleReport)
                    {
                        backBattleGround.SetActive(false);
                        backBattleGroundEnemy.SetActive(false);
                        // The battle screen is asked for (and so built) first: the fight starts on it.
                        App.Instance.GUIFrameMgr.DeActive(GUIFrameID.Loading, false);
                        App.Instance.GUIFrameMgr.Active(GUIFrameID.BattleMain);
                        PlayPlayBack(BattleResultFrame.playBackInfo, BattleResultFrame.isAttackSuccess);
                    }
                    realLoaded                  = true;
                }
            }
            else
            {
                // Plain battles show the battle screen or the start movie. Arena and loot also
                // load formation 0 here.
                ++cachePlaybackIndex;
                if (cachePlaybackIndex >= playbackCacheAssetCount)
                {
                    App.Instance.GUIFrameMgr.DeActive(GUIFrameID.Loading, false);
                    if (!isFreezing)
                    {
                        App.Instance.GUIFrameMgr.Active(GUIFrameID.BattleMain);
                    }
                    else
                    {
                        LaunchStartMovie();
                    }
                    if (battleType == EBattleType.eLoot || battleType == EBattleType.eArena)
                    {
                        LoadFormation(0);
                    }
                    realLoaded                  = true;
                }
            }

            LoadingFrame sc = (LoadingFrame)m_loadingScreen;
            if (null != sc && sc.IsActived)
            {
                // The progress bar shows the ratio of events received to the total; for example,
                // 11 of 33 shows 0.333.
                sc.CallWapperFunction("SetProgress", (float)cachePlaybackIndex / (float)playbackCacheAssetCount);
            }

        }

        /// <summary>
        /// Rewinds the doors and switches to replay mode (bCache false), so OnFinish shows the
        /// playback end UI. It clears all objects, then decodes and prepares the replay. The fight
        /// starts at once and the fight music restarts.
        /// </summary>
        public void PlayPlayBack(PlaybackData data, bool bCachePlayBack = false)
        {

            PrepareDoors();


            bCache = false;
            ClearAllWarriorsAndWeapon();
            Playback playback = PlaybackUtils.Decode(data);
            PrepareReplay(playback, bCachePlayBack);
            isReplaying = true;
            StartFight();
            App.Instance.SoundMgr.Play(MusicResources.fight, 0.6f, true, false);
        }

        /// <summary>
        /// Points the game camera at the scene's Main Camera, places it at (0, 7.3, -7.3) facing
        /// the origin, and returns to deployment input.
        /// </summary>
        void ResetCamera()
        {
            GameObject mainCamera           = GameObject.Find("Main Camera");
            App.Instance.LogicSceneMgr.GameCamera.UnityCamera = mainCamera.GetComponent<UnityEngine.Camera>();
            App.Instance.LogicSceneMgr.GameCamera.UnityCamera.transform.position   = new Vector3(0f, 7.3f, -7.3f);
            App.Instance.LogicSceneMgr.GameCamera.UnityCamera.transform.LookAt(Vector3.zero);
            OperationMgr op = new EmbattleOperation();
            App.Instance.LogicSceneMgr.SetOpMgr(op);
        }

        /// <summary>
        /// Encodes the engine's current playback and saves it with the local time as a standard
        /// string. Nothing is saved when encoding returns null.
        /// </summary>
        void SavePlayBack()
        {
            PlaybackData data = PlaybackUtils.Encode(manager.GetPlayback());
            if (null == data)
            {
                return;
            }

            DataSysPlayBackData dataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.PlayBackData) as DataSysPlayBackData;
            dataSys.SavePlayBackData(data, SysUtil.ToStandardDateTimeString((DateTime.Now)));
        }

        /// <summary>
        /// Places static models of a recorded enemy army on the enemy grid for viewing during
        /// deployment. The wall entry only sets wall hp on this local ArmyInfo, and no model is
        /// made for it.
        /// </summary>
        void PutOnInstancePlayBackWarriors(PlaybackData data)
        {
            if (battleType != EBattleType.eArena && battleType != EBattleType.eLoot && data.leftArmyData.Count > 0)
            {
                ArmyInfo leftArmyInfo = new ArmyInfo();
                leftArmyInfo.Initiate(PlaybackElem.ToIntsInts(data.leftArmyData.ToArray()), data.versionId);
            }
            if (data.rightArmyData.Count > 0)
            {
                ArmyInfo rightArmyInfo = new ArmyInfo();
                rightArmyInfo.Initiate(PlaybackElem.ToIntsInts(data.rightArmyData.ToArray()), data.versionId);

                foreach (VALRORIO.Data.WarriorInfo warriorInfo in rightArmyInfo.Warriors)
                {
                    if (warriorInfo.IsWall)
                    {
                        rightArmyInfo.SetWallHp(warriorInfo.wallHp);
                    }
                    else
                    {
                        PBWarriorConf conf = App.Instance.configMgr.GetWarriorConf(warriorInfo.libId, warriorInfo.level);
                        LogicObj obj = LogicObjFactory.CreateTempWarroir(SysUtil.CreateGUID(), conf.model, conf.texture, conf.shadowX, conf.shadowY);
                        CharacterDataComp charComp = obj.GetComp(LogicObjCompID.CharacterData) as CharacterDataComp;
                        charComp.isInBattle = false;
                        charComp.campType = warriorInfo.camp;

                        GridRect rect = new GridRect(warriorInfo.origineX, warriorInfo.origineY, conf.width, conf.height);
                        charComp.SetCharacterInfo(new SelectCharacterIDs(0, warriorInfo.libId), false);
                        charComp.InitRect(rect);
                        // Models are turned -90° about y, and mirrored on x when conf.mirror is 1.
                        obj.DisplayObject.transform.Rotate(Vector3.up, -90);

                        if (conf.mirror == 1)
                        {
                            obj.DisplayObject.transform.localScale = new UnityEngine.Vector3(-1f, 1f, 1f);
                        }

                        // The centre is EnemyOrigin + 0.62·(x, 0, -y) plus half the footprint.
                        // With origin (5.58, 0, 1.86), a 2 × 2 unit at cell (1, 0) is centred at
                        // (6.82, 0, 1.24).
                        obj.DisplayObject.transform.position = DataSysBattleGrid.EnemyOrigin + new Vector3(warriorInfo.origineX * 0.62f, 0f, -warriorInfo.origineY * 0.62f) +
                            new Vector3(rect.m_width * 0.5f * 0.62f, 0f, -rect.m_height * 0.5f * 0.62f);
                        // The prepare rect is the footprint in world x and z, its corner at the
                        // centre minus half the size. For the example above it is (6.2, 0.62,
                        // 1.24, 1.24).
                        charComp.SetPrepareRect(new Rect(obj.DisplayObject.transform.position.x - rect.m_width * 0.5f * 0.62f, obj.DisplayObject.transform.position.z - rect.m_height * 0.5f * 0.62f, rect.m_width * 0.62f, rect.m_height * 0.62f));
                        Animation modelAnim = obj.DisplayObject.GetComponent<Animation>();
                        // Starts each idle animation at a random point and samples it, so the
                        // models do not all show the same pose.
                        modelAnim["idle"].normalizedTime = UnityEngine.Random.Range(0, 1f);
                        modelAnim.Sample();
                        App.Instance.LogicSceneMgr.AddLogicObj(obj);
                    }
                }
            }
        }

        /// <summary>
        /// True as soon as any soldier is placed on the grid.
        /// </summary>
        public bool HaveMyWarriorInBattleField()
        {
            List<LogicObj> warriors = App.Instance.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.SoldierType);
            foreach(LogicObj obj in warriors)
            {
                CharacterDataComp comp  = obj.GetComp(LogicObjCompID.CharacterData) as CharacterDataComp;
                if (comp.isInBattle)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Does nothing unless deployment input (EmbattleOperation) is active.
        /// </summary>
        public void AutoFormation()
        {
            EmbattleOperation eo = (App.Instance.LogicSceneMgr.OpMgr as EmbattleOperation);
            if (null != eo)
            {
                eo.AutoFormation();
            }
        }
    }
}
