/*
 * Owns one instance of each game subsystem and drives them through the engine lifecycle: Start
 * once, then Update, LateUpdate and OnGUI each frame, and ShutDown on close. Most managers are
 * built as fields when Game is constructed. The game state and logic scene managers are built only
 * in Start, so their properties return null until Start has run. Other code reaches the managers
 * through the read-only properties, such as configMgr and efctMgr.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.NewbieGuideManager;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UserName;
namespace LittleEmpire2.GameLogic
{
    public class Game
    {
        /// <summary>
        /// Stays null until Start builds it, which is why ShutDown checks for null.
        /// </summary>
        private GameStateMgr m_GameState;
        private LogicSceneMgr m_LogicSceneMgr;
        public bool EditModel;
        public bool NeedPlayCg;
        public bool generatedName;
        /// <summary>
        /// Fields built with the instance exist before Start, but their Start methods, where they
        /// have one, run only from Game.Start.
        /// </summary>
        private GUIFrameMgr m_GUIFrameMgr = new GUIFrameMgr();
        private DataSysMgr m_DataSysMgr = new DataSysMgr();
        private EventMgr m_EventMgr = new EventMgr();
        private ConfigureMgr m_ConfigureMgr = new ConfigureMgr();
        private CacheMgr m_CacheMgr = new CacheMgr();
        private NewbieGuideMgr m_NewbieGuideMgr = new NewbieGuideMgr();
        private EffectMgr m_EffectMgr = new EffectMgr();
        private UserNameMgr m_UserNameMgr = new UserNameMgr();

        public LogicSceneMgr LogicSceneMgr
        {
            get { return m_LogicSceneMgr; }
        }

        public GameStateMgr GameStateMgr
        {
            get { return m_GameState; }
        }

        public GUIFrameMgr GUIFrameMgr
        {
            get { return m_GUIFrameMgr; }
        }

        public DataSysMgr DataSysMgr
        {
            get { return m_DataSysMgr; }
        }

        public EventMgr EventMgr
        {
            get { return m_EventMgr; }
        }

        public ConfigureMgr configMgr
        {
            get { return m_ConfigureMgr; }
        }

        public CacheMgr cacheMgr
        {
            get { return m_CacheMgr; }
        }

        public NewbieGuideMgr NewbieGuideMgr
        {
            get { return m_NewbieGuideMgr; }
        }

        public EffectMgr efctMgr
        {
            get
            {
                return m_EffectMgr;
            }
        }

        public UserNameMgr userNameMgr
        {
            get
            {
                return m_UserNameMgr;
            }
        }

        /// <summary>
        /// The state and scene managers are built and started first. InitState runs after
        /// ConfigureMgr.Start and before CacheMgr.Start. The event, newbie guide and effect managers
        /// get no Start call here; the user name manager reads its name lists.
        /// </summary>
        public void Start()
        {
            Logger.Log("Game Start...");
            m_GameState = new GameStateMgr();
            m_GameState.Start();
            m_LogicSceneMgr = new LogicSceneMgr();
            m_LogicSceneMgr.Start();
            m_GUIFrameMgr.Start();
            m_DataSysMgr.Start();
            m_ConfigureMgr.Start();
            //初始化状态管理
            InitState();
            m_CacheMgr.Start();
            m_UserNameMgr.InitXMLConfig();
        }

        /// <summary>
        /// Managers update in a fixed order each frame. EventMgr drains its queue after the GUI,
        /// state, scene and data managers have updated, so an event any of them sends is handled in
        /// the same frame. An event sent later in the frame, from the config, cache or newbie guide
        /// manager, waits for the next frame.
        /// </summary>
        public void Update()
        {
            m_GUIFrameMgr.Update();
            m_GameState.Update();
            m_LogicSceneMgr.Update();
            m_DataSysMgr.Update();
            m_EventMgr.Update();
            m_ConfigureMgr.Update();
            m_CacheMgr.Update();
            m_NewbieGuideMgr.Update();
        }

        public void LateUpdate()
        {
            m_LogicSceneMgr.LateUpdate();
        }

        /// <summary>
        /// OnGUI is passed only to the game state and newbie guide managers.
        /// </summary>
        public void OnGUI()
        {
            m_GameState.OnGUI();
            m_NewbieGuideMgr.OnGUI();
        }

        //游戏关闭之前
        public void ShutDown()
        {
            // These null checks matter for the state and scene managers, which stay null if Start
            // never ran. The effect and user name managers get no shutdown call here.
            if (m_GameState!=null)
            {
                m_GameState.ShutDown();
            }
            
            if (m_LogicSceneMgr != null)
            {
                m_LogicSceneMgr.ShutDown();
            }
            
            if (m_GUIFrameMgr != null)
            {
                m_GUIFrameMgr.Shutdown();
            }
            
            if (m_EventMgr != null)
            {
                m_EventMgr.Shutdown();
            }
            
            if (m_DataSysMgr != null)
            {
                m_DataSysMgr.Shutdown();
            }
            
            if (m_ConfigureMgr != null)
            {
                m_ConfigureMgr.Shutdown();
            }
            
            if (m_CacheMgr != null)
            {
                m_CacheMgr.Shutdown();
            }

            if (m_NewbieGuideMgr != null)
            {
                m_NewbieGuideMgr.Shutdown();
            }
        }

        /// <summary>
        /// The factory is given the manager before the first SwitchTo, and the first state entered
        /// is Boot with a new BootStateParam.
        /// </summary>
        private void InitState()
        {
            GameStateFactory.Build(m_GameState);
            m_GameState.SwitchTo((int)EGameState.Boot, new BootStateParam());
        }
    }
}
