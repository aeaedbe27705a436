/*
 * Holds the process-wide application object: a static instance set by Create, the app-level
 * services built with it, and a Game whose managers it re-exposes. The engine's callbacks arrive
 * through Start, Update, LateUpdate and OnGUI, and each forwards in a fixed order. Create must run
 * before Instance is read, and Start must run before the first Update.
 */
using LittleEmpire2.Base.InputManager;
using LittleEmpire2.Base.Multilanguage;
using LittleEmpire2.Base.NetWork;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.NewbieGuideManager;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UserName;

namespace LittleEmpire2
{
    /// <summary>
    /// The one application object. Main creates it and forwards the engine's callbacks to it; it
    /// owns the app-level services and the Game, whose managers it hands on by Game's own names.
    /// </summary>
    public class App
    {
        /// <summary>
        /// Null until Create runs; calling Create again replaces the App and every service it owns
        /// with fresh ones.
        /// </summary>
        private static App s_Instance;

        /// <summary>
        /// All managers are constructed with the App itself; Start only starts them.
        /// </summary>
        private Game m_Game = new Game();
        private Clock m_Clock = new Clock();
        private MultilanguageMgr m_TextMgr = new MultilanguageMgr();
        private MusicMgr m_SoundMgr = new MusicMgr();
        private ResourceMgr m_ResMgr = new ResourceMgr();
        private WWWFileMgr m_WWWFileMgr = new WWWFileMgr();
        private BundleChecksumMgr m_BundleChecksumMgr = new BundleChecksumMgr();
        private HttpMgr m_HttpMgr = new HttpMgr();
        private InputMgr m_InputMgr = new InputMgr();

        public static App Instance
        {
            get { return s_Instance; }
        }

        public static void Create()
        {
            s_Instance = new App();
        }

        public Game Game { get { return m_Game; } }
        public Clock Clock { get { return m_Clock; } }
        public MultilanguageMgr TextMgr { get { return m_TextMgr; } }
        public MusicMgr SoundMgr { get { return m_SoundMgr; } }
        public ResourceMgr ResMgr { get { return m_ResMgr; } }
        public WWWFileMgr WWWFileMgr { get { return m_WWWFileMgr; } }
        public BundleChecksumMgr BundleChecksumMgr { get { return m_BundleChecksumMgr; } }
        public HttpMgr HttpMgr { get { return m_HttpMgr; } }
        public InputMgr InputMgr { get { return m_InputMgr; } }

        /// <summary>
        /// These read m_Game on every access, so they return whatever manager Game holds at that
        /// moment.
        /// </summary>
        public GUIFrameMgr GUIFrameMgr { get { return m_Game.GUIFrameMgr; } }
        public DataSysMgr DataSysMgr { get { return m_Game.DataSysMgr; } }
        public EventMgr EventMgr { get { return m_Game.EventMgr; } }
        public ConfigureMgr configMgr { get { return m_Game.configMgr; } }
        public NewbieGuideMgr NewbieGuideMgr { get { return m_Game.NewbieGuideMgr; } }
        public EffectMgr efctMgr { get { return m_Game.efctMgr; } }
        public UserNameMgr userNameMgr { get { return m_Game.userNameMgr; } }
        public LogicSceneMgr LogicSceneMgr { get { return m_Game.LogicSceneMgr; } }
        public GameStateMgr GameStateMgr { get { return m_Game.GameStateMgr; } }

        /// <summary>
        /// The services start before the game, whose first state uses them.
        /// </summary>
        public void Start()
        {
            Logger.Log("App Start...");
            // Bundle paths are set before any manager starts, ahead of the resource and file
            // managers that come after.
            BundleMgr.InitBundlePath();
            m_Clock.Start();
            m_TextMgr.Start();
            m_SoundMgr.Start();
            m_ResMgr.Start();
            m_WWWFileMgr.Start();
            m_BundleChecksumMgr.Start();
            m_HttpMgr.Start();
            m_InputMgr.Start();
            m_Game.Start();
        }

        /// <summary>
        /// Ticks the services in the same order as Start and the Game last, so game logic sees this
        /// frame's clock and input; BundleChecksumMgr is started but not ticked here.
        /// </summary>
        public void Update()
        {
            m_Clock.Update();
            m_TextMgr.Update();
            m_SoundMgr.Update();
            m_ResMgr.Update();
            m_WWWFileMgr.Update();
            m_HttpMgr.Update();
            m_InputMgr.Update();
            m_Game.Update();
        }

        /// <summary>
        /// LateUpdate and OnGUI reach only the Game; the services take no part in them.
        /// </summary>
        public void LateUpdate()
        {
            m_Game.LateUpdate();
        }

        public void OnGUI()
        {
            m_Game.OnGUI();
        }
    }
}
