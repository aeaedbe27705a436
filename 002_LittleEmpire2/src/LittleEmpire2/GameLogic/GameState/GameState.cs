/*
 * Defines the abstract base that every game state derives from, the integer IDs that states are
 * registered and switched under, and the parameter classes passed into Enter. A state keeps its ID
 * for life and holds a manager reference once SetMgr is called. Its lifecycle hooks do nothing by
 * default, so a subclass overrides only the ones it uses.
 */
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.GameState;

namespace LittleEmpire2.GameLogic.GameState
{
    public abstract class GameState
    {
        /// <summary>
        /// Set once at construction; the factory registers the state under this value.
        /// </summary>
        int mID;
        GameStateMgr mMgr;

        public GameState(int iD)
        {
            mID = iD;
        }

        public int ID
        {
            get { return mID; }
        }

        public GameStateMgr Mgr
        {
            get { return mMgr; }
        }

        /// <summary>
        /// Internal, so only code in this assembly can attach the manager; Mgr stays null until
        /// this is called.
        /// </summary>
        internal void SetMgr(GameStateMgr mgr)
        {
            mMgr = mgr;
        }

        public virtual void Release()
        {
        }

        public virtual void Enter(GameStateParam param)
        {
        }

        public virtual void Exit()
        {
        }

        public virtual void Update()
        {
        }

        public virtual void OnGUI()
        {
        }
    }

    /// <summary>
    /// These are plain int constants, not an enum, so IDs compare and pass as int. UISandbox sits
    /// at 1000, apart from the sequential range, and BundleDownLoad (9) is a different ID from
    /// Bundle (1).
    /// </summary>
    public class GameStateID
    {
        public const int Boot = 0;
        public const int Bundle = 1;
        public const int Loading = 2;
        public const int Login = 3;
        public const int Building = 4;
        public const int Battle  = 5;
        public const int ViewOther = 6;
        public const int NewBattle = 7;
        public const int Battle3D = 8;
        public const int UISandbox = 1000;
        public const int BundleDownLoad = 9;
        public const int AdventureLevelMap = 10;
        public const int AdventureChapter = 11;
        public const int SwitchRole = 12;
    }

    public class GameStateParam
    {
        /// <summary>
        /// Every parameter type inherits this as true unless a caller clears it.
        /// </summary>
        public bool resetCenter = true;
    }

    class BootStateParam : GameStateParam
    {

    }
    class LoadingStateParam : GameStateParam
    {
        public string targetName;
        public bool asyncLoad;
        /// <summary>
        /// asyncLoad defaults to true, so new LoadingStateParam("Login") asks for an asynchronous
        /// load of the "Login" target.
        /// </summary>
        public LoadingStateParam(string name, bool asynLad = true)
        {
            this.targetName = name;
            this.asyncLoad = asynLad;
        }
    }
    class LoginStateParam : GameStateParam
    {
        public LoginStateParam()
        {

        }
    }
    class BattleStateParam : GameStateParam 
    {
        public BattleStateParam()
        {

        }
    }

    class BuildingStateParam : GameStateParam
    {
        public BuildingStateParam()
        {
        }
    }

    class ViewOthersStateParam : GameStateParam
    {
        public ViewOthersStateParam()
        {
        }
    }

    class NewBattleStateParam : GameStateParam
    {
        public NewBattleStateParam()
        {
        }
    }

    class Battle3DStateParam : GameStateParam
    {
        public int missionID;
        public Battle3DStateParam(int mid)
        {
            missionID = mid;
        }
    }

    class BundleDownLoadStateParam : GameStateParam
    {
        public BundleDownLoadStateParam() {}
    }

    class AdventureChapterStateParam : GameStateParam
    {
        int mSection;
        /// <summary>
        /// Section defaults to 0, and the private setter makes it read-only once the object is
        /// constructed.
        /// </summary>
        public AdventureChapterStateParam(int section = 0)
        {
            this.section = section;
        }
        public int section
        {
            get { return mSection; }
            private set { mSection = value; }
        }
    }

}
