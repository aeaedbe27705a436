using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Logic side of one screen. The frame is built once by GUIFrameFact and registered with
    /// GUIFrameMgr under its id; its layout is the asset named for that id in GuiAssetRegister,
    /// instantiated as the frame's root object the first time the frame is asked to open. The
    /// layout's root carries the screen's wrapper MonoBehaviour, which CallWapperFunction reaches
    /// by method name.
    /// </summary>
    public abstract class GUIFrame
    {
        private int frameID;
        private GUIFrameMgr frameMgr;

        /// <summary>
        /// The loaded layout asset, kept between showings unless cacheLayer is cleared.
        /// </summary>
        private UnityEngine.Object layerPrefab;
        private GameObject rootObject;

        private bool isActived;
        private bool isCovered;
        private bool isCloseAnimationPlayed;
        private int depth;

        /// <summary>
        /// When set, the root object is destroyed on close and built again on the next open, so
        /// the screen starts from its layout every time.
        /// </summary>
        protected bool isRebuildFrame = false;

        /// <summary>
        /// When cleared, the layout asset is not kept once the root is built, so the frame holds
        /// nothing between showings but its root.
        /// </summary>
        protected bool cacheLayer = true;

        /// <summary>
        /// What this frame asks of the resource bar while it is the topmost popup.
        /// </summary>
        protected ENeedResBarType needResBarType = ENeedResBarType.eNotNeed;

        /// <summary>
        /// Options the frames set for their layouts (masks, fades, input filters, close rules).
        /// The layout art reads them; the frame manager does not.
        /// </summary>
        protected bool CanESCClose = false;
        protected bool AutoClose = false;
        protected bool needClose = false;
        protected bool needsMaskBG = false;
        protected bool isModal = true;
        protected bool showDarkBackground = true;
        protected bool hideLastGUIWhenActive = true;
        protected bool removeLastGUIWhenActive = true;
        protected bool NeedMoucseFilterLayer = true;
        protected bool NeedFadeInOut = true;
        protected bool needMainStore = true;
        protected bool needUpdate = false;
        protected bool IsNgui = false;
        protected bool IsExclusive = false;
        protected bool isLogicFrame = false;
        protected bool isLevelFrame = false;
        protected bool isBlockedFrame = true;
        protected bool isMyCreateBlockFrame = true;
        protected bool mIsMiniBanner = false;
        protected bool show_hero = false;
        protected bool use_top_space = true;
        protected bool canvasGroupEnable = false;
        protected bool uiCanvasForRenderQueueEnabled = true;
        protected bool uiCanvasForTextScaleEnabled = true;
        protected bool m_ShouldCloseFuzzy = false;

        /// <summary>
        /// True once the frame has built its layout; subclasses may clear it to have themselves
        /// set up again.
        /// </summary>
        protected bool mIsInitialized = false;

        /// <summary>
        /// Set on a frame that is being closed but should come back with the frames GUIFrameMgr
        /// stores next (PushStoreFrame); cleared once stored.
        /// </summary>
        public bool ShouldStore = false;

        /// <summary>
        /// Set by the frame's GUIShowAnim: true while the layout is loaded and showing, false once
        /// its camera is disabled.
        /// </summary>
        public bool m_UILoaded;

        /// <summary>
        /// Set by the frame's GUIShowAnim when the close zoom has moved the screen out of view.
        /// </summary>
        public bool m_bNotInScreen;

        public GUIFrame(int frameID)
        {
            this.frameID = frameID;
        }

        public int FrameID
        {
            get { return frameID; }
        }

        public GUIFrameMgr FrameMgr
        {
            get { return frameMgr; }
            set { frameMgr = value; }
        }

        /// <summary>
        /// The instantiated layout; null until the frame is first asked to open, and again after
        /// a rebuild frame closes or the frame is released.
        /// </summary>
        public GameObject RootObject
        {
            get { return rootObject; }
        }

        public bool IsActived
        {
            get { return isActived; }
        }

        /// <summary>
        /// A popup is drawn in the band above ordinary frames, and while one is open every
        /// ordinary frame is covered.
        /// </summary>
        public bool IsPopup { get; protected set; }

        /// <summary>
        /// A covered frame sits under an open popup and its cameras stop drawing until it is
        /// uncovered.
        /// </summary>
        public bool IsCovered
        {
            get { return isCovered; }
            set
            {
                isCovered = value;
                if (null != rootObject)
                {
                    foreach (UnityEngine.Camera cam in rootObject.GetComponentsInChildren<UnityEngine.Camera>(true))
                    {
                        cam.enabled = !isCovered;
                    }
                }
            }
        }

        /// <summary>
        /// Set by GUIFrameMgr when the frame is reopened from a stored snapshot; cleared when the
        /// frame closes.
        /// </summary>
        public bool IsRestoring { get; set; }

        public ENeedResBarType ResBarType
        {
            get { return needResBarType; }
        }

        /// <summary>
        /// A frame whose layout carries a GUIShowAnim zooms out before it closes.
        /// </summary>
        public bool HasCloseAnimation
        {
            get { return null != GetShowAnim(); }
        }

        public bool IsCloseAnimationPlayed
        {
            get { return isCloseAnimationPlayed; }
        }

        /// <summary>
        /// Starts the close zoom; when it ends, GUIShowAnim asks GUIFrameMgr to close the frame
        /// again, and the played flag lets that request through.
        /// </summary>
        public void PlayCloseAnimation()
        {
            GUIShowAnim anim = GetShowAnim();
            isCloseAnimationPlayed = true;
            if (null == anim)
            {
                return;
            }
            anim.SetFrame(this);
            anim.PlayCloseAni();
        }

        /// <summary>
        /// Depth is the draw order: every camera of the layout draws at it, so a frame opened
        /// later, given a higher depth by GUIFrameMgr, draws over earlier ones.
        /// </summary>
        public void SetDepth(int depth)
        {
            this.depth = depth;
            ApplyDepth();
        }

        public void SetPosition(Vector3 pos)
        {
            if (null != rootObject)
            {
                rootObject.transform.position = pos;
            }
        }

        /// <summary>
        /// Loads the layout asset ahead of the first open. Frames that keep no cached layer load
        /// it only when they open.
        /// </summary>
        public void WarmPrefab()
        {
            if (cacheLayer && null == layerPrefab)
            {
                layerPrefab = LoadLayer();
            }
        }

        /// <summary>
        /// Builds the root object if there is none yet. GUIFrameMgr calls it when an open is
        /// requested, so the root exists before the frame is laid out.
        /// </summary>
        public void TestLoad()
        {
            if (null != rootObject)
            {
                return;
            }

            UnityEngine.Object layer = layerPrefab;
            if (null == layer)
            {
                layer = LoadLayer();
            }

            rootObject = UnityEngine.Object.Instantiate(layer) as GameObject;
            if (null == rootObject)
            {
                rootObject = new GameObject(GetAssetName());
            }
            rootObject.name = GetAssetName();
            // Frames outlive scene loads, like the resource bar GUIFrameMgr builds.
            UnityEngine.Object.DontDestroyOnLoad(rootObject);
            rootObject.SetActive(false);

            GUIFrameBuilder.TransformLanguage(rootObject);
            foreach (GUIShowAnim anim in rootObject.GetComponentsInChildren<GUIShowAnim>(true))
            {
                anim.SetFrame(this);
            }

            layerPrefab = cacheLayer ? layer : null;
            mIsInitialized = true;
        }

        /// <summary>
        /// Shows the layout. Subclasses call this first and then fill their wrapper.
        /// </summary>
        public virtual void Active()
        {
            TestLoad();
            isActived = true;
            isCloseAnimationPlayed = false;
            ApplyDepth();
            rootObject.SetActive(true);
            m_UILoaded = true;
        }

        public virtual void DeActive()
        {
            isActived = false;
            isCloseAnimationPlayed = false;
            IsRestoring = false;

            if (null != rootObject)
            {
                rootObject.SetActive(false);
                if (isRebuildFrame)
                {
                    UnityEngine.Object.Destroy(rootObject);
                    rootObject = null;
                    mIsInitialized = false;
                }
            }
        }

        public virtual void Update()
        {
        }

        public virtual void OnGUI()
        {
        }

        public virtual void Release()
        {
            isActived = false;
            if (null != rootObject)
            {
                UnityEngine.Object.Destroy(rootObject);
                rootObject = null;
            }
            layerPrefab = null;
            mIsInitialized = false;
        }

        /// <summary>
        /// Subclasses register their message handlers here after calling the base.
        /// </summary>
        internal virtual void RegisterHandlers(GUIMsgMgr msgMgr)
        {
        }

        internal virtual void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
        }

        /// <summary>
        /// Calls the method of that name on the layout's wrapper, private ones included. A frame
        /// whose layout is not built, or whose wrapper has no such method, ignores the call.
        /// </summary>
        public void CallWapperFunction(string functionName, object param = null)
        {
            if (null == rootObject)
            {
                return;
            }

            if (null == param)
            {
                rootObject.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                rootObject.SendMessage(functionName, param, SendMessageOptions.DontRequireReceiver);
            }
        }

        /// <summary>
        /// The asset registered for this id, or the frame's class name when none was registered.
        /// </summary>
        private string GetAssetName()
        {
            string assetName = null;
            if (null != frameMgr)
            {
                assetName = frameMgr.FrameBuilder.GetGuiAssetName(frameID);
            }
            if (string.IsNullOrEmpty(assetName))
            {
                assetName = GetType().Name;
            }
            return assetName;
        }

        private UnityEngine.Object LoadLayer()
        {
            return App.Instance.ResMgr.LoadRes(GetAssetName());
        }

        private void ApplyDepth()
        {
            if (null == rootObject)
            {
                return;
            }
            foreach (UnityEngine.Camera cam in rootObject.GetComponentsInChildren<UnityEngine.Camera>(true))
            {
                cam.depth = depth;
            }
        }

        private GUIShowAnim GetShowAnim()
        {
            if (null == rootObject)
            {
                return null;
            }
            return rootObject.GetComponentInChildren<GUIShowAnim>();
        }
    }
}
