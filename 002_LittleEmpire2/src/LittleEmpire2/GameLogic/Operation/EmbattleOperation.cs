/*
 * Lets the player arrange their own units on the battle grid before a fight, either by touch or
 * automatically. Press, drag, drag-exit and click events first select a unit. It is either lifted
 * off the grid or already chosen in the BattleMain frame through the static
 * DataSysCharacter.SelectedCharacterId. A preview model then follows the finger, the cells it
 * would cover are highlighted, and on release it is placed, swapping with or removing units
 * already there. State shared across events is the static selection, bExchange, the finger preview
 * and the pool of line-fill models, and drag exit resets all of them. AutoFormation instead fills
 * free cells with carried heroes, then carried troops.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.Base.InputManager;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.Base.Util;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.GameState;


namespace LittleEmpire2.GameLogic.Operation
{
    /// <summary>
    /// Formation setup mode. Grid cell (col, row) maps to world x and z through
    /// GetWarriorCenterPosition, with cells 0.62 wide and indices growing toward smaller x and z
    /// from DataSysBattleGrid.battleOriginPos.
    /// </summary>
    class EmbattleOperation : OperationMgr
    {
        /// <summary>
        /// Static switch checked first on every click: while true, a click only opens the info tip
        /// for a unit outside the battle grid and never places anything.
        /// </summary>
        public static bool bShowInfo = true;

        /// <summary>
        /// Rects of units on the grid, filled by AutoFormation and extended by AutoPutOneWarrior.
        /// Only the auto-placement search (IsEmptyCell) reads it, and drag placement does not
        /// update it.
        /// </summary>
        private List<GridRect> cachedWarriorPosRects = new List<GridRect>();
        /// <summary>
        /// Work queues for AutoFormation, holding ids split by attackRange (1 or less counts as
        /// short range). Heroes are keyed by a long id, troops by an int gid.
        /// </summary>
        private Queue<long> shortDistanceHero = new Queue<long>();
        private Queue<long> longDistanceHero = new Queue<long>();
        private Queue<int> shortDistanceWarrior = new Queue<int>();
        private Queue<int> longDistanceWarrior = new Queue<int>();
        /// <summary>
        /// Pool of models for filling a whole row or column. Key 0 is the hidden template made by
        /// MakeSureResPrepared, and further keys are clones of it, indexed by their slot along the
        /// line.
        /// </summary>
        private Dictionary<int, GameObject> allGroupModels = new Dictionary<int, GameObject>();
        /// <summary>
        /// True after a placed unit has been picked up. The next drop then moves or swaps it
        /// instead of taking a new unit from BattleMainFrame, and a drop off the grid returns it
        /// through BackOneWarrior.
        /// </summary>
        private bool bExchange = false;
        /// <summary>
        /// Set when a drag starts on empty ground. Until drag exit, later drag events go only to
        /// DragScene and presses are ignored.
        /// </summary>
        private bool dragOnScreen = false;
        private bool bTipsShow = false;
        private bool bPutOnSceneTwice = false;
        /// <summary>
        /// Preview model that follows the finger. A single-cell drop hands it to the placed unit;
        /// the other drop paths destroy it.
        /// </summary>
        private GameObject cachedDragModel;
        /// <summary>
        /// Grid rect the picked-up unit occupied before it was lifted;
        /// TryToExchangeWarriorInRectSuccess gives this rect to an exactly matching unit.
        /// </summary>
        private GridRect cachedDragRect;
        /// <summary>
        /// Hero counter and cap used only during AutoFormation; the cap is the battleCount of the
        /// user's level config.
        /// </summary>
        private int curHeroCount = 0;
        private int allowedHeroCount = 0;
        private DataSysBattleGrid dataBattleGrid;
        private DataSysWarrior dataWarrior;
        /// <summary>
        /// Registers for one-finger click, drag, drag-exit and press, all routed to
        /// CaptureInputAction. Release is the matching call that unregisters the listener.
        /// </summary>
        public EmbattleOperation()
        {
            m_inputListener = new InputActionListener();
            m_inputListener.isValid = true;

            m_inputListener.inputActionCallBack = CaptureInputAction;
            m_inputListener.enabledInputActions = IA_Flag.ONE_POINT_CLICK
                                                                        | IA_Flag.ONE_POINT_DRAG
                                                                        | IA_Flag.ONE_POINT_DRAG_OPERATION
                                                                        | IA_Flag.ONE_POINT_DRAG_EXIT
                                                                        | IA_Flag.ONE_POINT_PRESS;

            App.Instance.InputMgr.RegisterListener(m_inputListener);

            InitBattleGridGameObjectReference();
        }

        public void InitBattleGridGameObjectReference()
        {
            // Caches the two data systems; the as casts leave a field null if the registered
            // system has another type.
            dataBattleGrid = App.Instance.DataSysMgr.GetDataSys(DataSysID.BattleGrid) as DataSysBattleGrid;
            dataWarrior = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
        }

        public override void Release()
        {
            App.Instance.InputMgr.UnRegisterListener(m_inputListener);
        }

        /// <summary>
        /// Nothing is polled per frame; all work is driven by the input callbacks.
        /// </summary>
        public override void Update()
        {
        }

        #region handle connection to input

        /// <summary>
        /// Dispatches the four input kinds. They all read and write the shared static selection, so
        /// their order matters: a press or first drag selects, further drags update the preview,
        /// and drag exit or click drops.
        /// </summary>
        protected override void CaptureInputAction(InputAction curInputAction)
        {
            switch (curInputAction.ActionID)
            {
                // While dragOnScreen is set, a drag only reaches DragScene. Otherwise, with no
                // selection, the first drag lifts the unit under the finger or, on empty ground,
                // switches to dragOnScreen. With a selection, marks are cleared and the preview
                // and highlights follow the finger.
                case InputActionID.ActionInputOnePointDrag:
                    {
                        IA_OnePointDrag curAction = curInputAction as IA_OnePointDrag;
                        if (dragOnScreen)
                        {
                            DragScene(curAction.position);
                        }
                        else
                        {
                            if (DataSysCharacter.SelectedCharacterId.HaveNoData())
                            {
                                LogicObj actor = GetActorByScreenPosition(curAction.position);
                                if (null != actor)
                                {
                                    //拖拽出战位引发其他位置变化
                                    CharacterDataComp curCharacterDataComp = actor.GetComp(LogicObjCompID.CharacterData) as CharacterDataComp;
                                    // Lifting a unit: its rect is remembered for a possible swap,
                                    // its cells are freed, its ids become the selection and its
                                    // scene object is destroyed. The preview model built next
                                    // stands in for it.
                                    cachedDragRect = curCharacterDataComp.gridRect;
                                    curCharacterDataComp.SetGridsActive(false);

                                    DataSysCharacter.SelectedCharacterId = curCharacterDataComp.characterIDs;
                                    App.Instance.LogicSceneMgr.DestroyLogicObj(actor.UnitID);

                                    //通过动态临时数据构建移动模型
                                    bExchange = true;
                                    // Builds the preview at the finger position, raised by the
                                    // unit's height offset.
                                    UpdateCurrentInputAction(curAction.position, InputActionID.ActionInputOnePointDrag);
                                    InputMgr.bCanDragScene = true;
                                    this.dragOnScreen = false;
                                }
                                else
                                {
                                    dragOnScreen = true;
                                    DragScene(curAction.position);
                                }
                            }
                            else
                            {
                                // Marks must be cleared on each drag event. ChangeGridCachedData
                                // skips marked cells, so stale marks from the previous position
                                // would keep their highlight.
                                dataBattleGrid.ClearGridMark();
                                //拖拽出战之外的位置
                                UpdateCurrentInputAction(curAction.position, InputActionID.ActionInputOnePointDrag);
                                InputMgr.bCanDragScene = true;
                                // Calls StopAllAlphaTween on the BattleMain frame once the
                                // selected unit is being dragged.
                                StopWarriorSelectedByClick();
                            }
                        }
                        break;
                    }
                // A press does the same pickup as the first drag, so pressing a placed unit
                // already lifts it. Presses during a scene drag are ignored.
                case InputActionID.ActionInputOnePointPress:
                    {
                        IA_OnePointPress curAction = curInputAction as IA_OnePointPress;

                        if (dragOnScreen)
                        {
                            return;
                        }

                        if (DataSysCharacter.SelectedCharacterId.HaveNoData())
                        {
                            LogicObj actor = GetActorByScreenPosition(curAction.startPosition);
                            if (null != actor)
                            {
                                //拖拽出战位引发其他位置变化
                                CharacterDataComp curCharacterDataComp = actor.GetComp(LogicObjCompID.CharacterData) as CharacterDataComp;
                                cachedDragRect = curCharacterDataComp.gridRect;
                                curCharacterDataComp.SetGridsActive(false);

                                DataSysCharacter.SelectedCharacterId = curCharacterDataComp.characterIDs;
                                App.Instance.LogicSceneMgr.DestroyLogicObj(actor.UnitID);

                                // Clears marks here too, because this path does not pass through
                                // the drag branch that normally clears them.
                                dataBattleGrid.ClearGridMark();//清空网格上的占位标记

                                //通过动态临时数据构建移动模型
                                UpdateCurrentInputAction(curAction.startPosition, InputActionID.ActionInputOnePointDrag);
                                bExchange = true;
                                InputMgr.bCanDragScene = true;
                                this.dragOnScreen = false;
                            }
                        }
                        else
                        {
                            dataBattleGrid.ClearGridMark();
                            //拖拽出战之外的位置
                            UpdateCurrentInputAction(curAction.startPosition, InputActionID.ActionInputOnePointDrag);
                            InputMgr.bCanDragScene = true;
                            StopWarriorSelectedByClick();
                        }
                        break;
                    }
                // Drop. dragOnScreen is reset even when nothing is selected. Otherwise the unit is
                // placed at the finger position with the same upward offset used while dragging,
                // and selection, bExchange and pooled models are then reset.
                case InputActionID.ActionInputOnePointDragExit:
                    {
                        this.dragOnScreen = false;
                        if (DataSysCharacter.SelectedCharacterId.HaveNoData())
                        {
                            return;
                        }

                        IA_OnePointDragExit curAction = curInputAction as IA_OnePointDragExit;
                        UpdateCurrentInputAction(curAction.position, InputActionID.ActionInputOnePointDragExit);
                        // Runs after placement so every cell shows its final putSoldier state,
                        // wiping the drag highlights.
                        this.RefreshBattleGrids();
                        DataSysCharacter.SelectedCharacterId.Clear();
                        this.bExchange = false;
                        InputMgr.bCanDragScene = false;
                        ClearModelRes();//清除锚点模型等
                        break;
                    }
                // With bShowInfo set, a click only shows info; with no selection, it just stops
                // the frame tween. Otherwise the selected unit is dropped exactly at the click
                // point, with no finger offset.
                case InputActionID.ActionInputOnePointClick:
                    {
                        IA_OnePointClick curAction = curInputAction as IA_OnePointClick;
                        if (bShowInfo)
                        {
                            //显示地方武将信息
                            TryShowEnemyInfo(curAction.position);
                            return;
                        }
                        else if (DataSysCharacter.SelectedCharacterId.HaveNoData())
                        {
                            StopWarriorSelectedByClick();
                            return;
                        }
                        // The gid comes from the hero record when the selection holds hero data;
                        // otherwise the heroId field is used as the gid. IsHero(gid) then chooses
                        // the hero config (by soldierId) or the troop config (by gid).
                        // UpdateCurrentInputAction repeats the same lookup.
                        int gid;
                        if (DataSysCharacter.SelectedCharacterId.IsHeroData())
                        {
                            gid = dataWarrior.GetHero(DataSysCharacter.SelectedCharacterId.soldierId).gid;
                        }
                        else
                        {
                            gid = DataSysCharacter.SelectedCharacterId.heroId;
                        }
                        PBWarriorConf warriorConf = DataSysUser.IsHero(gid) ?
                            App.Instance.configMgr.GetHeroConf(DataSysCharacter.SelectedCharacterId.soldierId) : App.Instance.configMgr.GetWarriorConf(gid);
                        UpdateDataByWorldPosition(GetWarriorWorldPos(curAction.position, Vector2.zero), warriorConf, InputActionID.ActionInputOnePointDragExit);

                        // After a click that moved a picked-up unit, only the flag is reset. For a
                        // new unit the selection is kept while BattleMainFrame still has that
                        // unit, so further clicks keep placing copies. When none remain, the tween
                        // stops and the selection is cleared.
                        if (this.bExchange)
                        {
                            this.bExchange = false;
                        }
                        else if (!BattleMainFrame.HaveThisWarrior(DataSysCharacter.SelectedCharacterId))
                        {
                            StopWarriorSelectedByClick();
                            DataSysCharacter.SelectedCharacterId.Clear();
                        }
                        InputMgr.bCanDragScene = false;
                        ClearModelRes();
                        break;
                    }
            }
        }

        /// <summary>
        /// 阵型选择ui上的按钮恢复
        /// </summary>
        private void StopWarriorSelectedByClick()
        {
            // Assumes the BattleMain frame is registered; the as cast gives null otherwise.
            BattleMainFrame aFrame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.BattleMain) as BattleMainFrame;
            aFrame.CallWapperFunction("StopAllAlphaTween", null);
        }
        /// <summary>
        /// 拖拽场景
        /// </summary>
        /// <param name="position"></param>
        private void DragScene(Vector2 position)
        {
            // Only clears InputMgr.bCanDragScene, which the placement paths set to true.
            InputMgr.bCanDragScene = false;
        }

        /// <summary>
        /// 从拖拽出发，更新与Warrior相关的动态数据
        /// </summary>
        /// <param name="position"></param>
        /// <param name="type"></param>
        private void UpdateCurrentInputAction(Vector2 position, int type)
        {
            // Resolves the selected unit's config the same way as the click handler. On a drag it
            // first makes sure the preview models exist. Then it maps the finger position, raised
            // by GetScreenInputOffsetY, to the terrain and hands it to UpdateDataByWorldPosition.
            int gid;
            if (DataSysCharacter.SelectedCharacterId.IsHeroData())
            {
                gid = dataWarrior.GetHero(DataSysCharacter.SelectedCharacterId.soldierId).gid;
            }
            else
            {
                gid = DataSysCharacter.SelectedCharacterId.heroId;
            }
            PBWarriorConf warriorConf = DataSysUser.IsHero(gid) ?
                App.Instance.configMgr.GetHeroConf(DataSysCharacter.SelectedCharacterId.soldierId) : App.Instance.configMgr.GetWarriorConf(gid); ;


            if (type == InputActionID.ActionInputOnePointDrag)
            {
                //强制性准备
                float scale = 1.0f;
                PBViewHero hero = dataWarrior.GetHero(DataSysCharacter.SelectedCharacterId.soldierId);
                if (hero != null)
                {
                    // A hero with skill gid 40000223 in any of its four slots is shown at 1.3
                    // times size. The scale only affects models built in MakeSureResPrepared, so
                    // it stays as set by the first drag until ClearModelRes.
                    if (hero.skill1Gid == 40000223 
                        || hero.skill2Gid == 40000223 
                        || hero.skill3Gid == 40000223 
                        || hero.skill4Gid == 40000223)
                    {
                        scale = 1.3f;
                    }
                }

                MakeSureResPrepared(warriorConf, scale);
            }
            UpdateDataByWorldPosition(GetWarriorWorldPos(position,
                GetScreenInputOffsetY(warriorConf)), warriorConf, type);
        }

        /// <summary>
        /// 刷新所有战斗网格,回到默认状态
        /// </summary>
        private void RefreshBattleGrids()
        {
            // Resets every cell's display from its putSoldier flag: occupied cells show
            // PutSoldierOn, free cells BackToNormal. Marks are not touched here.
            for (int y = 0; y < DataSysBattleGrid.MAX_ROW; y++)
            {
                for (int x = 0; x < DataSysBattleGrid.MAX_COL; x++)
                {
                    BattleGridData battleGridData = dataBattleGrid.GetGridData(x, y);
                    if (battleGridData.putSoldier)
                    {
                        battleGridData.gbPiece.PutSoldierOn();
                    }
                    else
                    {
                        battleGridData.gbPiece.BackToNormal();
                    }

                }
            }
        }

        private void ChangeGridCachedData(int curCol, int curRow, PBWarriorConf warriorConf)
        {
            // The rect anchored at (curCol, curRow) covers columns curCol-width+1 to curCol and
            // rows curRow to curRow+height-1. For example, anchor (3,1) with a 2x2 unit covers
            // columns 2-3 and rows 1-2. columEnough is set when that span leaves the grid, and its
            // cells then show NotEnoughGrid instead of InputEnter.
            bool columEnough = false;
            if (curCol + 1 - warriorConf.width < 0 || curRow + warriorConf.height > DataSysBattleGrid.MAX_ROW)
            {
                columEnough = true;
            }
            for (int row = 0; row < DataSysBattleGrid.MAX_ROW; row++)
            {
                for (int col = 0; col < DataSysBattleGrid.MAX_COL; col++)
                {
                    BattleGridData bgData = dataBattleGrid.GetGridData(col, row);
                    // Marked cells were claimed earlier in this pass; several calls are made per
                    // drag when a whole row or column is previewed. Skipping them stops later
                    // calls from resetting them to normal.
                    if (bgData.mark)
                    {
                        continue;
                    }

                    if (row >= curRow && row < curRow + warriorConf.height && col <= curCol && col > curCol - warriorConf.width)
                    {

                        if (columEnough)
                        {
                            bgData.gbPiece.NotEnoughGrid();
                        }
                        else
                        {
                            bgData.gbPiece.InputEnter(bgData.putSoldier);
                        }
                        bgData.mark = true;
                    }
                    else
                    {
                        // Cells outside the rect go back to their resting look.
                        if (bgData.putSoldier)
                        {
                            bgData.gbPiece.PutSoldierOn();
                        }
                        else
                        {
                            bgData.gbPiece.BackToNormal();
                        }
                    }
                }
            }
        }

        private bool TryToExchangeWarriorInRectSuccess(GridRect rect)
        {
            // Looks for an in-battle unit whose rect matches the target exactly. The first one
            // found is given the picked-up unit's old rect (cachedDragRect) and moved there, so
            // the two units trade places. Partial overlaps return false and are handled by
            // removal.
            List<LogicObj> curWarriors = App.Instance.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.SoldierType);
            foreach (LogicObj logicObj in curWarriors)
            {
                CharacterDataComp characterDataComp = logicObj.GetComp(LogicObjCompID.CharacterData) as CharacterDataComp;
                if (characterDataComp.isInBattle && characterDataComp.gridRect.IsPerfectMatch(rect))
                {
                    characterDataComp.InitRect(this.cachedDragRect);
                    logicObj.DisplayObject.transform.position = GetWarriorCenterPosition(this.cachedDragRect.m_y, this.cachedDragRect.m_x,
                        this.cachedDragRect.m_height, this.cachedDragRect.m_width);
                    return true;
                }
            }
            return false;
        }

        private void ModifylappedWarriorsByRectArea(GridRect rect)
        {
            // A dropped picked-up unit swaps with an exact match when one exists; in every other
            // case each overlapped unit is taken off the grid.
            if (this.bExchange)
            {
                if (!TryToExchangeWarriorInRectSuccess(rect))
                {
                    RemoveAllWarriorOverLappedThisRectArea(rect);
                }
            }
            else
            {
                RemoveAllWarriorOverLappedThisRectArea(rect);
            }
        }
        /// <summary>
        /// /删除与当前区域重合的武将
        /// </summary>
        /// <param name="rect"></param>
        private void RemoveAllWarriorOverLappedThisRectArea(GridRect rect)
        {
            // Each in-battle unit whose CharacterDataComp.ContainsRect(rect) holds is returned to
            // BattleMainFrame, has its grid cells freed and has its scene object destroyed.
            List<LogicObj> curWarriors = App.Instance.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.SoldierType);
            foreach (LogicObj logicObj in curWarriors)
            {
                CharacterDataComp characterDataComp = logicObj.GetComp(LogicObjCompID.CharacterData) as CharacterDataComp;
                if (characterDataComp.isInBattle && characterDataComp.ContainsRect(rect))
                {
                    BattleMainFrame.BackOneWarrior(characterDataComp.characterIDs);
                    characterDataComp.SetGridsActive(false);
                    App.Instance.LogicSceneMgr.DestroyLogicObj(logicObj.UnitID);
                }
            }
        }

        /// <summary>
        ///  put a warrior on the specific rect
        /// </summary>
        /// <param name="curCol"></param>
        /// <param name="curRow"></param>
        /// <param name="warriorConf"></param>
        /// <param name="obj">锚点模型</param>
        public void PutWarriorOnGrid(int curCol, int curRow, PBWarriorConf warriorConf, GameObject obj, float scale = 1.0f)
        {
            // A new unit (not a pickup) needs stock left in BattleMainFrame. Without it, the
            // passed model is destroyed and nothing is placed.
            if (!this.bExchange && !BattleMainFrame.HaveThisWarrior(DataSysCharacter.SelectedCharacterId))
            {
                if (!BattleMainFrame.HaveThisWarrior(DataSysCharacter.SelectedCharacterId))
                {
                    GameObject.Destroy(obj);
                }
                return;
            }

            GridRect rect = new GridRect(curCol, curRow, warriorConf.width, warriorConf.height);
            // Overlapped units are swapped or cleared before the hero limit below is checked.
            ModifylappedWarriorsByRectArea(rect);

            // New heroes are refused once BattleMainFrame reports enough heroes in battle. The
            // message shows the battleCount allowed at the user's level, and the finger preview is
            // destroyed.
            if (!this.bExchange && warriorConf.hero != null && BattleMainFrame.EnoughHerosInBattle())
            {
                DataSysUser sysUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
                UICommon.ShowMessageBox(string.Format(App.Instance.TextMgr.GetMutiText("hero_mebattle_max_hero_num"),
                    App.Instance.configMgr.GetUserLevelConf(sysUser.user.level).battleCount));

                if (null != cachedDragModel)
                {
                    GameObject del = cachedDragModel;
                    GameObject.Destroy(del);
                    this.cachedDragModel = null;
                }
                return;
            }

            LogicObj charactersOnScene;
            // A ready model (pooled or the finger preview) is reused as the unit's display.
            // Otherwise one is built from the config, scaled, turned 90 degrees about the up axis,
            // and started on a looping idle at a random phase so neighbouring units do not animate
            // in step.
            if (null != obj)
            {
                charactersOnScene = LogicObjFactory.CreateTempWarroir(SysUtil.CreateGUID(), obj);
            }
            else
            {
                charactersOnScene = LogicObjFactory.CreateTempWarroir(SysUtil.CreateGUID(),
                    warriorConf.model, warriorConf.texture, warriorConf.shadowX, warriorConf.shadowY);

                charactersOnScene.DisplayObject.transform.localScale *= scale;
                charactersOnScene.DisplayObject.transform.Rotate(Vector3.up, 90.0f);
                charactersOnScene.DisplayObject.GetComponent<Animation>()["idle"].wrapMode = WrapMode.Loop;
                charactersOnScene.DisplayObject.GetComponent<Animation>()["idle"].normalizedTime = UnityEngine.Random.Range(0.0f, 1.0f);
                // Sample applies the pose for the random time at once, before Play takes over.
                charactersOnScene.DisplayObject.GetComponent<Animation>().Sample();
                charactersOnScene.DisplayObject.GetComponent<Animation>().Play("idle");
            }
            charactersOnScene.DisplayObject.transform.position = GetWarriorCenterPosition(curCol, curRow, warriorConf.width, warriorConf.height);
            App.Instance.LogicSceneMgr.AddLogicObj(charactersOnScene);
            CharacterDataComp characterDataComp = charactersOnScene.GetComp(LogicObjCompID.CharacterData) as CharacterDataComp;
            // The selection ids become the unit's identity, and InitRect records its grid rect,
            // which later pickups, swaps and overlap checks read.
            characterDataComp.SetCharacterInfo(DataSysCharacter.SelectedCharacterId, true);
            characterDataComp.InitRect(rect);

            // Only a new unit consumes stock through UseOneWarrior; a moved unit was already
            // counted, so only the flag is reset. In a line fill, this means only the first copy
            // of a pickup drop skips UseOneWarrior.
            if (!this.bExchange)
            {
                BattleMainFrame.UseOneWarrior(DataSysCharacter.SelectedCharacterId);
            }
            else
            {
                this.bExchange = false;
            }

            // Advances newbie guide 3 from step 1 once exactly one hero is in battle.
            if (App.Instance.NewbieGuideMgr.currentNewbieGuide != null &&
                App.Instance.NewbieGuideMgr.currentNewbieGuide.mGuideId == 3 &&
                BattleMainFrame.CurrentHeroInBattleCount() == 1 &&
                App.Instance.NewbieGuideMgr.currentNewbieStep == 1)
            {
                App.Instance.NewbieGuideMgr.NextStep();
            }
        }

        public void AutoPutOneWarrior(int startCol, int startRow, PBWarriorConf warriorConf,
            SelectCharacterIDs info, float scale = 1.0f)
        {
            // Placement without checks for AutoFormation, which has already found a free rect. The
            // model is always built fresh from the config and stock is taken with UseOneWarrior.
            // The rect is added to cachedWarriorPosRects so the next GetFirstEmptyCell skips it.
            GridRect rect = new GridRect(startCol, startRow, warriorConf.width, warriorConf.height);

            LogicObj charactersOnScene;

            charactersOnScene = LogicObjFactory.CreateTempWarroir(SysUtil.CreateGUID(),
                warriorConf.model, warriorConf.texture, warriorConf.shadowX, warriorConf.shadowY);

            charactersOnScene.DisplayObject.transform.localScale *= scale;
            charactersOnScene.DisplayObject.transform.Rotate(Vector3.up, 90.0f);
            charactersOnScene.DisplayObject.GetComponent<Animation>()["idle"].wrapMode = WrapMode.Loop;
            charactersOnScene.DisplayObject.GetComponent<Animation>()["idle"].normalizedTime = UnityEngine.Random.Range(0.0f, 1.0f);
            charactersOnScene.DisplayObject.GetComponent<Animation>().Sample();
            charactersOnScene.DisplayObject.GetComponent<Animation>().Play("idle");

            charactersOnScene.DisplayObject.transform.position = GetWarriorCenterPosition(startCol, startRow, warriorConf.width, warriorConf.height);
            App.Instance.LogicSceneMgr.AddLogicObj(charactersOnScene);
            CharacterDataComp characterDataComp = charactersOnScene.GetComp(LogicObjCompID.CharacterData) as CharacterDataComp;
            characterDataComp.SetCharacterInfo(info, true);
            characterDataComp.InitRect(rect);

            BattleMainFrame.UseOneWarrior(info);

            cachedWarriorPosRects.Add(rect);
        }

        private void ReadOutGridColAndRow(GameObject obj, out int col, out int row)
        {
            // Object names carry a single-digit column at index 0 and row at index 2; for example,
            // "3_5" gives column 3, row 5. Any other layout throws from Substring or int.Parse.
            col = int.Parse(obj.name.Substring(0, 1));
            row = int.Parse(obj.name.Substring(2, 1));
        }

        #endregion

        #region hide logic

        private GameObject LoadWarroirFromCachedAsset(string modelType, string texType)
        {
            // Instantiates the cached mesh at the origin and attaches the animation asset named
            // after the model: everything before the last underscore plus "_ani", so "archer_02"
            // uses "archer_ani". The model name must contain an underscore, or Substring gets
            // length -1 and throws.
            GameObject objModel = GameObject.Instantiate(CharacterCacher.GetCachedMeshAsset(modelType)) as GameObject;
            objModel.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
            string animationType = modelType.Substring(0, modelType.LastIndexOf("_")) + "_ani";
            CharacterLoader.CopyAnimation(objModel, CharacterCacher.GetCachedAnimationAsset(animationType), null);

            Texture tex = CharacterCacher.GetCachedTextureAsset(texType) as Texture;
            SkinnedMeshRenderer curSkinnedMeshRenderer = objModel.GetComponentInChildren(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
            if (null != curSkinnedMeshRenderer)
            {
                // Only the first SkinnedMeshRenderer in the hierarchy gets the texture.
                curSkinnedMeshRenderer.material.mainTexture = tex;
            }
            return objModel;
        }

        public void ClearTempData()
        {
            // Public reset of a pending selection: clears bExchange, stops the frame tween, clears
            // the shared selection and drops pooled models.
            this.bExchange = false;
            StopWarriorSelectedByClick();
            DataSysCharacter.SelectedCharacterId.Clear();
            ClearModelRes();
        }

        private void ClearModelRes()
        {
            // This only drops the reference to the drag model, so callers destroy it first where
            // needed. Pooled group models still held here were not placed and are destroyed.
            if (null != cachedDragModel)
            {
                cachedDragModel = null;
            }
            if (null != allGroupModels)
            {
                foreach (GameObject model in allGroupModels.Values)
                {
                    if (null != model)
                    {
                        GameObject.Destroy(model);
                    }
                }
                allGroupModels.Clear();
            }
        }

        private void HideGroupModels()
        {
            // Deactivates every pooled model without destroying it, so a later line preview can
            // reuse them.
            foreach (int key in allGroupModels.Keys)
            {
                if (allGroupModels[key].activeSelf)
                {
                    allGroupModels[key].SetActive(false);
                }
            }
        }

        private void ShowGroupModel(int id, Vector3 position)
        {
            // Shows the model for line slot id at position. An existing slot is reactivated with a
            // fresh random idle phase and moved. A missing slot is cloned from slot 0, so
            // MakeSureResPrepared must have created the template first.
            if (allGroupModels.ContainsKey(id))
            {
                if (!allGroupModels[id].activeSelf)
                {
                    allGroupModels[id].SetActive(true);
                    allGroupModels[id].GetComponent<Animation>()["idle"].normalizedTime = UnityEngine.Random.Range(0.0f, 1.0f);
                    allGroupModels[id].GetComponent<Animation>().Sample();
                    allGroupModels[id].GetComponent<Animation>().Play("idle");
                }
                allGroupModels[id].transform.position = position;
            }
            else
            {
                // Slot 0 is shown first in every pass, so the template itself serves as the first
                // copy in a line preview.
                GameObject objClone = UnityEngine.Object.Instantiate((UnityEngine.Object)allGroupModels[0]) as GameObject;
                objClone.transform.position = position;
                //播放静态循环动画
                objClone.GetComponent<Animation>()["idle"].wrapMode = WrapMode.Loop;
                objClone.GetComponent<Animation>()["idle"].normalizedTime = UnityEngine.Random.Range(0.0f, 1.0f);
                objClone.GetComponent<Animation>().Sample();
                objClone.GetComponent<Animation>().Play("idle");
                allGroupModels.Add(id, objClone);
            }
        }

        private GameObject GetGroupModel(int id)
        {
            // Removes the slot's model from the pool and returns it active, so ClearModelRes no
            // longer destroys it once it belongs to a placed unit. Returns null when the slot was
            // never shown, and PutWarriorOnGrid then builds a model from the config.
            if (allGroupModels.ContainsKey(id))
            {
                if (!allGroupModels[id].activeSelf)
                {
                    allGroupModels[id].SetActive(true);
                }
                GameObject model = allGroupModels[id];
                allGroupModels.Remove(id);
                return model;
            }
            return null;
        }

        /// <summary>
        /// align to the world position
        /// </summary>
        /// <param name="curCol"></param>
        /// <param name="curRow"></param>
        /// <param name="widthInCol"></param>
        /// <param name="heightInRow"></param>
        /// <returns></returns>
        public Vector3 GetWarriorCenterPosition(int curCol, int curRow, int widthInCol, int heightInRow)
        {
            // Cell (c, r) has its center at origin.x - 0.31 - 0.62c and origin.z - 0.31 - 0.62r. A
            // wider or taller unit's center moves half its extra size toward larger x and smaller
            // z, matching the anchor rule in ChangeGridCachedData. Example: col 2, width 2 gives
            // origin.x - 1.24, midway between the centers of columns 1 and 2.
            return new Vector3(DataSysBattleGrid.battleOriginPos.x - 0.31f - curCol * 0.62f
                                + (widthInCol - 1) * 0.62f * 0.5f,
                                0,
                                DataSysBattleGrid.battleOriginPos.z - 0.31f - curRow * 0.62f - (heightInRow - 1) * 0.62f * 0.5f);
        }

        private void UpdateDargModalAndClearTempData(Vector3 modelPos)
        {
            // Free-follow step used when no line preview applies: moves the preview, hides every
            // pooled line model and redraws the grid from putSoldier. Does nothing when no preview
            // model exists.
            if (null != cachedDragModel)
            {
                cachedDragModel.transform.position = modelPos;
                HideGroupModels();
                RefreshBattleGrids();
            }
        }

        private Vector2 GetScreenInputOffsetY(PBWarriorConf pbWarriorConf)
        {
            // Raises the touch point by (MIN_OFFSET_RATIOT_BY_SCREEN_HEIGHT +
            // OFFSET_RATIO_BY_FINGER * height) * Screen.height. Taller units therefore sit further
            // above the finger.
            return new Vector2(0.0f,
                (DataSysBattleGrid.MIN_OFFSET_RATIOT_BY_SCREEN_HEIGHT + DataSysBattleGrid.OFFSET_RATIO_BY_FINGER * pbWarriorConf.height) * Screen.height);
        }

        private Vector3 GetWarriorWorldPos(Vector2 position, Vector2 s)
        {
            // Maps a screen point plus offset onto the terrain through
            // LogicSceneMgr.GetTerrainInsect.
            return App.Instance.LogicSceneMgr.GetTerrainInsect(position + s);
        }

        private void MakeSureResPrepared(PBWarriorConf warriorConf, float scale)
        {
            // Builds the hidden line-fill template (slot 0) only while the pool is empty, and the
            // finger preview only while none exists. Both come from the same cached assets and
            // share the scale and the 90 degree turn. It is called on every drag, so later calls
            // skip both steps.
            if (allGroupModels.Count == 0)
            {
                GameObject obj = LoadWarroirFromCachedAsset(warriorConf.model, warriorConf.texture);
                obj.transform.localScale *= scale;
                obj.transform.position = Vector3.zero;
                obj.GetComponent<Animation>()["idle"].wrapMode = WrapMode.Loop;
                obj.GetComponent<Animation>()["idle"].normalizedTime = UnityEngine.Random.Range(0.0f, 1.0f);
                obj.GetComponent<Animation>().Sample();
                obj.GetComponent<Animation>().Play("idle");
                obj.transform.Rotate(Vector3.up, 90.0f);
                obj.SetActive(false);
                allGroupModels.Add(0, obj);
            }
            if (null == this.cachedDragModel)
            {
                this.cachedDragModel = LoadWarroirFromCachedAsset(warriorConf.model, warriorConf.texture);
                this.cachedDragModel.transform.localScale *= scale;
                this.cachedDragModel.transform.Rotate(Vector3.up, 90.0f);
                this.cachedDragModel.GetComponent<Animation>()["idle"].wrapMode = WrapMode.Loop;
                this.cachedDragModel.GetComponent<Animation>().Play("idle");
            }
        }

        /// <summary>
        /// 屏幕坐标到世界坐标的映射
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        private LogicObj GetActorByScreenPosition(Vector2 position)
        {
            Vector3 actorWorldPosition = GetWarriorWorldPos(position, Vector2.zero);

            // Points past the origin in x or z lie before column or row 0 and hit no unit.
            if (actorWorldPosition.x > DataSysBattleGrid.battleOriginPos.x ||
                actorWorldPosition.z > DataSysBattleGrid.battleOriginPos.z)
            {
                return null;
            }

            // Adding 0.5 before the int cast rounds to the nearest cell. A point at origin.x - 1.0
            // gives 0.69 / 0.62 + 0.5 = 1.61, so column 1, whose span is origin.x - 1.24 to
            // origin.x - 0.62.
            int curCol = (int)((DataSysBattleGrid.battleOriginPos.x - 0.31f - actorWorldPosition.x) / 0.62f + 0.5f);
            int curRow = (int)((DataSysBattleGrid.battleOriginPos.z - 0.31f - actorWorldPosition.z) / 0.62f + 0.5f);

            //only check these cached grids
            if (curCol >= 0 && curRow >= 0 && curCol < DataSysBattleGrid.MAX_COL && curRow < DataSysBattleGrid.MAX_ROW)
            {
                DataSysBattleGrid sysBattleGrid = App.Instance.DataSysMgr.GetDataSys(DataSysID.BattleGrid) as DataSysBattleGrid;
                BattleGridData bgData = sysBattleGrid.GetGridData(curCol, curRow);
                // Returns whatever unit the cell's lastTarget holds.
                return bgData.lastTarget;
            }

            return null;
        }

        private void UpdateDataByWorldPosition(Vector3 worldPosition, PBWarriorConf warriorConf, int actionType)
        {
            // The unit's center is shifted back to its anchor cell (largest column, smallest row
            // of its rect). It is then rounded to gridCol and gridRow with the same formula as
            // GetActorByScreenPosition.
            float originPositionX = worldPosition.x - (warriorConf.width - 1) * 0.62f * 0.5f;
            float originPositionZ = worldPosition.z + (warriorConf.height - 1) * 0.62f * 0.5f;
            int gridCol = (int)((DataSysBattleGrid.battleOriginPos.x - 0.31f - originPositionX) / 0.62f + 0.5f);
            int gridRow = (int)((DataSysBattleGrid.battleOriginPos.z - 0.31f - originPositionZ) / 0.62f + 0.5f);

            bool bJobDone = false;
            // curLeftX and curLeftZ are the world edges where column MIN_COL and row MIN_ROW
            // begin. Anchors nearer the origin than either edge are outside the placeable area and
            // pick one of the cases below.
            float curLeftX = DataSysBattleGrid.battleOriginPos.x - DataSysBattleGrid.MIN_COL * 0.62f;
            float curLeftZ = DataSysBattleGrid.battleOriginPos.z - DataSysBattleGrid.MIN_ROW * 0.62f;
            // Beyond both edges (the corner), nothing is done here and the fallback at the end
            // applies.
            if (originPositionX > curLeftX && originPositionZ > curLeftZ)
            {
            }
            else if (originPositionX > curLeftX) //第一行，做动画
            {
                // Row fill: the anchor is in the single column just before MIN_COL, the rect's
                // rows fit, and the unit is not a hero. Copies are laid along row gridRow from the
                // first anchor that keeps the rect inside MIN_COL, stepping by the unit width, up
                // to the carried count (100 when CarriedWarrior has no entry). With width 2 the
                // anchors are MIN_COL+1, MIN_COL+3 and so on, until curCol + width exceeds
                // MAX_COL.
                if (originPositionX < curLeftX + 0.62f &&       //放置点在第一排
                    gridRow < DataSysBattleGrid.MAX_ROW - warriorConf.height + 1 &&   //Row坐标没有超出区域边界
                      warriorConf.hero == null           //不是英雄
                      )
                {
                    // The finger preview stays under the finger while the line copies show where
                    // units would go.
                    if (actionType == InputActionID.ActionInputOnePointDrag)
                    {
                        this.cachedDragModel.transform.position = worldPosition;
                    }

                    int curCol = DataSysBattleGrid.MIN_COL + (warriorConf.width - 1);
                    int showedCount = 0;
                    int maxCount = 100;

                    if (BattleMainFrame.CarriedWarrior.ContainsKey(DataSysCharacter.SelectedCharacterId.heroId))
                    {
                        maxCount = BattleMainFrame.CarriedWarrior[DataSysCharacter.SelectedCharacterId.heroId];
                    }
                    while (curCol < DataSysBattleGrid.MAX_COL && showedCount < maxCount)
                    {
                        if (curCol + warriorConf.width > DataSysBattleGrid.MAX_COL)
                        {
                            //超出边界
                            break;
                        }
                        else if (actionType == InputActionID.ActionInputOnePointDrag)
                        {
                            // On drag, each copy highlights its cells and shows pooled model
                            // showedCount. On drop, each copy is placed with that pooled model,
                            // and the finger preview, which is not placed itself, is destroyed.
                            ChangeGridCachedData(curCol, gridRow, warriorConf);
                            ShowGroupModel(showedCount, GetWarriorCenterPosition(curCol, gridRow, warriorConf.width, warriorConf.height));
                            showedCount++;
                        }
                        else if (actionType == InputActionID.ActionInputOnePointDragExit)
                        {
                            PutWarriorOnGrid(curCol, gridRow, warriorConf, GetGroupModel(showedCount));
                            showedCount++;
                            if (null != this.cachedDragModel)
                            {
                                GameObject del = this.cachedDragModel;
                                GameObject.Destroy(del);
                                this.cachedDragModel = null;
                            }
                        }
                        curCol += warriorConf.width;
                    }
                    bJobDone = true;
                }
            }
            else if (originPositionZ > curLeftZ) //第一列
            {
                // Column fill is row fill with the axes swapped. The anchor must be in the single
                // row just before MIN_ROW, inside the columns and at least width-1 columns past
                // MIN_COL. Copies then go down column gridCol from MIN_ROW, stepping by the unit
                // height.
                if (originPositionZ < curLeftZ + 0.62f &&       //放置点在第一排
                    gridCol < DataSysBattleGrid.MAX_COL &&                                      //列坐标没有超出界限
                    gridCol - DataSysBattleGrid.MIN_COL >= warriorConf.width - 1 &&
                    warriorConf.hero == null           //不是英雄
                    )
                {
                    if (actionType == InputActionID.ActionInputOnePointDrag)
                    {
                        this.cachedDragModel.transform.position = worldPosition;
                    }

                    int curRow = DataSysBattleGrid.MIN_ROW;
                    int showedCount = 0;
                    int maxCount = 100;

                    if (BattleMainFrame.CarriedWarrior.ContainsKey(DataSysCharacter.SelectedCharacterId.heroId))
                    {
                        maxCount = BattleMainFrame.CarriedWarrior[DataSysCharacter.SelectedCharacterId.heroId];
                    }

                    while (curRow < DataSysBattleGrid.MAX_ROW && showedCount < maxCount)
                    {
                        if (curRow + warriorConf.height > DataSysBattleGrid.MAX_ROW)
                        {
                            //超出边界
                            break;
                        }
                        else if (actionType == InputActionID.ActionInputOnePointDrag)
                        {
                            ChangeGridCachedData(gridCol, curRow, warriorConf);
                            ShowGroupModel(showedCount, GetWarriorCenterPosition(gridCol, curRow, warriorConf.width, warriorConf.height));
                            showedCount++;
                        }
                        else if (actionType == InputActionID.ActionInputOnePointDragExit)
                        {
                            PutWarriorOnGrid(gridCol, curRow, warriorConf, GetGroupModel(showedCount));
                            showedCount++;
                            if (null != this.cachedDragModel)
                            {
                                GameObject del = this.cachedDragModel;
                                GameObject.Destroy(del);
                                this.cachedDragModel = null;
                            }
                        }
                        curRow += warriorConf.height;
                    }
                    bJobDone = true;
                }
            }
            else
            {
                // Inside the area, the anchor must keep the whole rect within columns MIN_COL to
                // MAX_COL-1 and rows MIN_ROW to MAX_ROW-1.
                if (gridCol < DataSysBattleGrid.MAX_COL &&
                      gridRow < DataSysBattleGrid.MAX_ROW - warriorConf.height + 1 &&
                      gridCol >= DataSysBattleGrid.MIN_COL + warriorConf.width - 1 &&
                      gridRow >= DataSysBattleGrid.MIN_ROW)
                {
                    //放置的区域是否合法
                    //只做显示效果
                    if (actionType == InputActionID.ActionInputOnePointDrag)
                    {
                        Vector3 adjustPosition = GetWarriorCenterPosition(gridCol, gridRow, warriorConf.width, warriorConf.height);
                        float dis = Vector3.Distance(adjustPosition, worldPosition);
                        Vector3 pos;
                        // While dragging, the preview snaps to the cell-aligned center only when
                        // the finger point is within emb_maxDis of it; otherwise it follows the
                        // finger. Highlights are drawn either way.
                        if (dis < DataSysBattleGrid.emb_maxDis)
                        {
                            pos = adjustPosition;
                        }
                        else
                        {
                            pos = worldPosition;
                        }
                        UpdateDargModalAndClearTempData(pos);
                        ChangeGridCachedData(gridCol, gridRow, warriorConf);
                    }
                    else if (actionType == InputActionID.ActionInputOnePointDragExit)
                    {
                        // On drop, the finger preview becomes the placed unit's model.
                        PutWarriorOnGrid(gridCol, gridRow, warriorConf, cachedDragModel);
                    }
                    bJobDone = true;
                }
            }

            // Fallback when no case applied. On drag the preview just follows. On drop nothing is
            // placed, a picked-up unit goes back to BattleMainFrame, and the preview is destroyed.
            if (bJobDone)
            {
                //已处理
            }
            else if (actionType == InputActionID.ActionInputOnePointDrag)
            {
                //模型跟随
                UpdateDargModalAndClearTempData(worldPosition);
            }
            else if (actionType == InputActionID.ActionInputOnePointDragExit)
            {
                //移除原有的战士
                if (this.bExchange)
                {
                    BattleMainFrame.BackOneWarrior(DataSysCharacter.SelectedCharacterId);
                }
                if (null != this.cachedDragModel)
                {
                    GameObject del = this.cachedDragModel;
                    GameObject.Destroy(del);
                    this.cachedDragModel = null;
                }
            }
        }

        #endregion

        private void TryShowEnemyInfo(Vector2 position)
        {
            // Projects the tap onto the terrain's x-z plane. It shows info for the first unit
            // outside the battle grid whose IsInMyPrepareRect holds for that point, then stops
            // searching.
            Vector3 worldPosition = GetWarriorWorldPos(position, Vector2.zero);
            Vector2 pos = new Vector2(worldPosition.x, worldPosition.z);

            List<LogicObj> curWarriors = App.Instance.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.SoldierType);
            foreach (LogicObj logicObj in curWarriors)
            {
                CharacterDataComp characterDataComp = logicObj.GetComp(LogicObjCompID.CharacterData) as CharacterDataComp;
                if (null != characterDataComp && !characterDataComp.isInBattle)
                {
                    if (characterDataComp.IsInMyPrepareRect(pos))
                    {
                        ShowWarriorInfo(characterDataComp.characterIDs, characterDataComp.campType);
                        break;
                    }
                }
            }
        }

        private void ShowWarriorInfo(SelectCharacterIDs info, int allyOrEnemyID)
        {
            // The tip frame's static viewID and selectID are set first. An open frame is then
            // refreshed with ShowInfo, and a closed one is activated.
            EnemyWarriorTipsFrame.viewID = allyOrEnemyID;
            EnemyWarriorTipsFrame.selectID = info;
            if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.EnemyWarriorTips))
            {
                EnemyWarriorTipsFrame.Instance.ShowInfo();
            }
            else
            {
                App.Instance.GUIFrameMgr.Active(GUIFrameID.EnemyWarriorTips);
            }
        }

        public void AutoFormation()
        {
            // Snapshots occupancy from units already in battle and caps heroes by the user level's
            // battleCount, counting heroes already present. Carried heroes and troops with a
            // nonzero count are sorted into short (attackRange at most 1) and long range queues.
            // They are then placed in the fixed order short heroes, long heroes, short troops,
            // long troops, so earlier groups take the earliest free cells.
            cachedWarriorPosRects.Clear();
            this.bExchange = false;
            //读取用户等级
            //计算编制数量
            DataSysUser user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            this.allowedHeroCount = App.Instance.configMgr.GetUserLevelConf(user.user.level).battleCount;
            this.curHeroCount = BattleMainFrame.CurrentHeroInBattleCount();
            shortDistanceHero.Clear();
            longDistanceHero.Clear();

            List<LogicObj> curWarriors = App.Instance.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.SoldierType);
            List<CharacterDataComp> list = new List<CharacterDataComp>();
            foreach (LogicObj logicObj in curWarriors)
            {
                CharacterDataComp characterDataComp = logicObj.GetComp(LogicObjCompID.CharacterData) as CharacterDataComp;
                if (characterDataComp.isInBattle)
                {
                    cachedWarriorPosRects.Add(characterDataComp.gridRect);
                }
            }

            foreach (long key in BattleMainFrame.CarriedHero.Keys)
            {
                if (BattleMainFrame.CarriedHero[key] == 0)
                {
                    continue;
                }
                PBWarriorConf  warrior = App.Instance.configMgr.GetHeroConf(key);
                if (warrior.attackRange <= 1)
                {
                    shortDistanceHero.Enqueue(key);
                }
                else
                {
                    longDistanceHero.Enqueue(key);
                }
            }

            this.shortDistanceWarrior.Clear();
            this.longDistanceWarrior.Clear();
            foreach (int key in BattleMainFrame.CarriedWarrior.Keys)
            {
                if (BattleMainFrame.CarriedWarrior[key] == 0)
                {
                    continue;
                }
                PBWarriorConf warrior = App.Instance.configMgr.GetWarriorConf(key);

                if (warrior.attackRange <= 1)
                {
                    shortDistanceWarrior.Enqueue(key);
                }
                else
                {
                    longDistanceWarrior.Enqueue(key);
                }
            }
            PutShortDistanceHero();
            PutLongDistanceHero();
            PutShortDistanceWarrior();
            PutLongDistanceWarrior();
        }

        /// <summary>
        /// /读出该武将可以放置的起点
        /// </summary>
        /// <param name="sizeInCol"></param>
        /// <param name="sizeInRow"></param>
        public GridRect GetFirstEmptyCell(int sizeInCol, int sizeInRow)
        {
            // Scans column by column, starting from the first anchor column whose rect begins at
            // MIN_COL. Within each column it tries every row where the rect still fits above
            // MAX_ROW, so free space fills one column at a time. Returns the first anchor not
            // overlapping cachedWarriorPosRects, or null when nothing fits.
            GridRect rect = new GridRect();
            rect.m_y = 0;
            rect.m_x = 0;
            rect.m_width = sizeInCol;
            rect.m_height = sizeInRow;
            for (int col = DataSysBattleGrid.MIN_COL + sizeInCol - 1; col < DataSysBattleGrid.MAX_COL; col++)
            {
                for (int row = DataSysBattleGrid.MIN_ROW; row < DataSysBattleGrid.MAX_ROW - sizeInRow + 1; row++)
                {
                    rect.m_x = col;
                    rect.m_y = row;
                    if (IsEmptyCell(rect))
                    {
                        return rect;
                    }
                }
            }
            return null;
        }

        public bool IsEmptyCell(GridRect rect)
        {
            // A rect counts as empty when no cached rect's ContainsRect reports it; only
            // pre-existing and auto-placed rects are in that list.
            foreach (GridRect viewRect in cachedWarriorPosRects)
            {
                if (viewRect.ContainsRect(rect))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// 放置近程的英雄
        /// </summary>
        public void PutShortDistanceHero()
        {
            // Places one hero per call and recurses until the queue is empty, the hero cap is
            // reached or no space is found. The free-space search always uses 2 by 2 cells for
            // heroes, while the placed rect uses the config size.
            if(shortDistanceHero.Count == 0 || curHeroCount >= allowedHeroCount)
            {
                return;
            }
            long warriorId = shortDistanceHero.Dequeue();
            GridRect rect = GetFirstEmptyCell(2,2);
            if(rect != null)
            {
                float scale = 1.0f;
                PBWarriorConf warriorConf = App.Instance.configMgr.GetHeroConf(warriorId);
                // Same 1.3 scale rule as in UpdateCurrentInputAction, keyed on skill gid 40000223.
                PBViewHero hero = dataWarrior.GetHero(warriorId);
                if (hero != null)
                {
                    if (hero.skill1Gid == 40000223
                        || hero.skill2Gid == 40000223
                        || hero.skill3Gid == 40000223
                        || hero.skill4Gid == 40000223)
                    {
                        scale = 1.3f;
                    }
                }

                AutoPutOneWarrior(rect.m_x, rect.m_y, warriorConf,
                    new SelectCharacterIDs(warriorId, warriorConf.gid), scale);
                curHeroCount++;
                PutShortDistanceHero();
            }
        }

        public void PutLongDistanceHero()
        {
            // Same loop as PutShortDistanceHero without the scale rule, so long range heroes are
            // placed at scale 1.
            if(longDistanceHero.Count == 0 || curHeroCount >= allowedHeroCount)
            {
                return;
            }
            long warriorId = longDistanceHero.Dequeue();
            GridRect rect = GetFirstEmptyCell(2, 2);
            if (rect != null)
            {
                PBWarriorConf warriorConf = App.Instance.configMgr.GetHeroConf(warriorId);
                AutoPutOneWarrior(rect.m_x, rect.m_y, warriorConf,
                    new SelectCharacterIDs(warriorId, warriorConf.gid));
                curHeroCount++;
                PutLongDistanceHero();
            }
        }

        public void PutShortDistanceWarrior()
        {
            // The troop gid stays at the head of the queue and is placed again on each recursion.
            // It is dequeued only when BattleMainFrame.CarriedWarrior[gid], read after placing, is
            // zero or less. Recursion ends when the queue empties or GetFirstEmptyCell finds no
            // room for the troop's width and height.
            if (shortDistanceWarrior.Count == 0)
            {
                return;
            }
            int gid = shortDistanceWarrior.Peek();
            PBWarriorConf warriorConf = App.Instance.configMgr.GetWarriorConf(gid);
            GridRect rect = GetFirstEmptyCell(warriorConf.width, warriorConf.height);
            if (rect != null)
            {
                AutoPutOneWarrior(rect.m_x, rect.m_y, warriorConf, 
                    new SelectCharacterIDs(0, warriorConf.gid));
                if (BattleMainFrame.CarriedWarrior[gid] <= 0)
                {
                    shortDistanceWarrior.Dequeue();
                }
                PutShortDistanceWarrior();
            }
        }

        public void PutLongDistanceWarrior()
        {
            // Same loop as PutShortDistanceWarrior for the long range queue; it runs after it, so
            // these troops get the cells left over.
            if (longDistanceWarrior.Count == 0)
            {
                return;
            }
            int gid = longDistanceWarrior.Peek();
            PBWarriorConf warriorConf = App.Instance.configMgr.GetWarriorConf(gid);
            GridRect rect = GetFirstEmptyCell(warriorConf.width, warriorConf.height);
            if (rect != null)
            {
                AutoPutOneWarrior(rect.m_x, rect.m_y, warriorConf,
                    new SelectCharacterIDs(0, warriorConf.gid));
                if (BattleMainFrame.CarriedWarrior[gid] <= 0)
                {
                    longDistanceWarrior.Dequeue();
                }
                PutLongDistanceWarrior();
            }
        }
    }

}
