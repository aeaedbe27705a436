/*
 * Runs a small state machine for each game object. Each LogicObjState subclass holds an integer id
 * and its manager. LogicObjStateMgr keeps a list of registered states and one current state. Each
 * frame it forwards Update to the current state, and it switches states by id, calling Exit on the
 * old state and Enter on the new one. ChangeToState can only find states that were first
 * registered with AddState, while StartState sets any state directly.
 */
using System.Collections.Generic;
using UnityEngine;


namespace LittleEmpire2.GameLogic.LogicObjs
{
    //一个LogicObj自身的状态管理，不同状态下显示动画，播放逻辑等
    //所有状态管理器都出自以下基类
    public abstract class LogicObjState
    {
        //配置在状态机中的状态ID
        private int _id = 0;
        //一个状态对象对应一个状态管理器
        private LogicObjStateMgr _stateMgr;

        /// <summary>
        /// The manager is only stored here; the state is not added to its list, so AddState must
        /// still be called before ChangeToState can reach it by id.
        /// </summary>
        public LogicObjState(int id, LogicObjStateMgr a)
        {
            _id = id;
            _stateMgr = a;
        }
        public int id
        {
            get { return _id; }
        }
        public LogicObjStateMgr stateMgr
        {
            get { return _stateMgr; }
        }
        //一般情况下Enter和Exit都记得先调用基类方法
        public virtual void Release() { }

        //进入此状态时调用
        public virtual void Enter() { }
        
        //离开此状态时调用
        public virtual void Exit() { }
        
        //此状态存在时每帧的操作
        public virtual void Update() { }
    }

    //状态ID，大于100为LogicObj状态，管理LogicObj的动画播放，大于200为逻辑状态，管理追踪，战斗逻辑
    public class LogicObjStateID
    {
        /// <summary>
        /// Several values here repeat values in the building group below; for example, 1 is both
        /// State_Attack and BuildingNormal. GetState compares only the number, so within one
        /// manager's list such a pair resolves to the earlier-added state.
        /// </summary>
        public const int State_Idle             = 0;
        public const int State_Attack         = 1;
        public const int State_Move             = 2;
        public const int State_Move2             = 3;
        public const int State_Dead             = 4;
        public const int State_Mining         = 9;
        public const int State_Gathering     = 11;    //采集
        public const int State_Path2            = 12;    //并不实现，仅用于玩家移动状态下逻辑同步
        public const int State_MiningCart    = 13;    //（弃用）建造采矿车状态
        public const int State_Forging        = 15;        //锻造
        public const int State_LoadArrow     = 16;    //装箭
        public const int State_Produce      = 17;    //生产单位
        public const int State_Building         = 18;    //建造
        public const int State_WaitForGather = 19;  //等待采集（进入采集范围，未触发采集）
        public const int State_Assist      = 20;  //NPC协助建造
        public const int State_Return      = 21;  //建造完成时返回村庄


        // Building states, with the ids LogicObjFactory.CreateSampleBuilding adds them under
        public const int BuildingNormal         = 1;
        public const int BuildingSelected       = 2;
        public const int BuildingCreating       = 3;
        public const int BuildingTransforming   = 4;
        public const int BuildingCountdown      = 9;
        public const int BuildingProduce        = 12;
        public const int BuildingProduceComplete = 13;

        // Remote building and terrain states, with the ids LogicObjFactory adds them under
        public const int RemoteBuildingNormal   = 15;
        public const int TerrainReady           = 19;

        //物体自身表现动作状态:idle，attack.。。
        public const int ObjState_Idle             = 101;
        /// <summary>
        /// The presentation ids (101 to 106) and the logic ids (200 and up) sit in ranges apart
        /// from the small unit and building ids.
        /// </summary>
        public const int ObjState_Born             = 102;
        public const int ObjState_Move            = 103;
        public const int ObjState_Dead            = 104;
        public const int ObjState_Working        = 105;
        public const int ObjState_LoadArrow      = 106; //装箭
        //物体逻辑状态
        public const int LogicState_Path         = 200;
        public const int LogicState_Attack     = 201;
        public const int LogicState_Born        = 300;
    }
    //每个LogicObj都需要一个状态管理器，整个LogicObj跟着这个状态管理器一起运行
    public class LogicObjStateMgr
    {
        //LogicObj指针
        LogicObj _pOwner;
        //状态，切换列表
        public List<LogicObjState> States = new List<LogicObjState>();
        //当前状态
        public LogicObjState CurState;

        public LogicObjStateMgr(LogicObj a)
        {
            _pOwner = a;
        }
        public LogicObj logicObj
        {
            get { return _pOwner; }
        }
        //很少用，对人的实现，开始状态机
        public void Start()
        {
        }

        //很少用，对人的实现，结束状态机
        public void Shutdown()
        {
        }

        //帧刷新状态机
        public void Update()
        {
            // When no state is current (before StartState, or after StopState), the frame update
            // does nothing.
            if(CurState != null)
            CurState.Update();
        }


        //将一个状态放入切换列表
        public void AddState(LogicObjState a)
        {
            if (a == null)
                return;
            // Contains only rules out adding the same instance twice. A second state object with
            // an equal id is still appended, and GetState will never return it.
            if (!States.Contains(a))
                States.Add(a);
        }
        //开始一个状态
        public void StartState(LogicObjState a)
        {
            if (a == null)
                return;
            // Unlike ChangeToState, the previous state gets no Exit call, and the state does not
            // need to be in States. Passing the state that is already current runs its Enter
            // again.
            CurState = a;
            CurState.Enter();
        }

        //清除当前状态（不调用Exit）
        public void StopState()
        {
            // The cleared state's Exit is skipped, and a later ChangeToState only Enters the new
            // state.
            CurState = null;
        }
        //切换状态
        public LogicObjState ChangeToState(int stateid)
        {
            // Asking for the id that is already current does nothing. For example, with current id
            // 2, ChangeToState(2) returns the same state without calling Exit or Enter.
            if (CurState == null || CurState.id != stateid)
            {
                LogicObjState newState = GetState(stateid);
                // An unregistered id leaves the current state as it is, and that old state
                // (possibly null) is returned. Callers can detect the failure only by checking the
                // returned id.
                if (newState != null)
                {
                    if (CurState != null)
                        CurState.Exit();
                    // Exit runs while the old state is still current, and Enter runs after the new
                    // one has been assigned.
                    CurState = newState;
                    CurState.Enter();
                }
            }
            return CurState;
        }
        //获取状态
        public LogicObjState GetState(int stateid)
        {
            // The scan follows insertion order, and the first state with a matching id is
            // returned.
            foreach (LogicObjState state in States)
            {
                if (state.id == stateid)
                    return state;
            }
            return null;
        }
        //获取当前状态ID
        public int GetCurrentStateId()
        {
            // Throws if no state is active, since CurState is null before StartState or after
            // StopState.
            return CurState.id;
        }
    }
}
