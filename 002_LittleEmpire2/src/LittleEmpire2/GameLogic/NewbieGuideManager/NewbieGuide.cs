/*
 * Draws the newbie-guide hand over one target and blocks taps everywhere else while a guide step
 * runs. Callers set the ArrowDesc, arrow type and scenario index. Start has to run first, because
 * it loads both textures and arms the one-time lock. OnGUI runs only in the matching game state.
 * It advances a back-and-forth swing timer, finds the target by frame child path or scene object
 * name, disables the other colliders and buttons, and draws a shrinking ring with a growing hand
 * (a sliding hand for type 3). Update counts down the text timer and then opens the story frame,
 * and Exit re-enables what OnGUI disabled.
 */
#region namespace

using UnityEngine;
using System;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.GameState;

#endregion

namespace LittleEmpire2.GameLogic.NewbieGuideManager
{
    /// <summary>
    /// Where the guide hand points. CanvasType is a frame id, ObjPath a child path under that frame
    /// (or a scene object name for types 2 and 4), DisPositionX/Y a pixel offset added to the drawn
    /// rectangles. EventName, GuideCount, Delay and LongpressDelay are set per step by
    /// NewbieGuideMgr and read nowhere.
    /// </summary>
    public class ArrowDesc
    {
        public float PositionX = 0;
        public int CanvasType = 0;
        public int Scenario = 0;
        public string ObjPath;
        public string ObjInstancePath;
        public float DisPositionX = 0;
        public float DisPositionY = 0;
        public string EventName;
        public int GuideCount = 0;
        public int Delay = 0;
        public int LongpressDelay = 0;
    }

    public class TextDesc
    {
        public string PromptText = string.Empty;
    }

	#region NewbieGuide

    /// <summary>
    /// State of one guide step: the target description, the swing counters, the story id still
    /// waiting to be shown, and the flags that keep the click lock to a single pass.
    /// </summary>
    public  class NewbieGuide
    {
        /// <summary>
        /// Frame ids for GUIFrameMgr. The main UI frame is locked for type 2 targets and hidden
        /// when the story opens. While the story cover frame is active, no hand is drawn.
        /// </summary>
        const int MainFrameType = 5;
        const int NewbieCoverFrameType = 59;

        /// <summary>
        /// Set true in OnGUI as soon as the target is found for any arrow type, even before
        /// anything is drawn; only Start sets it false.
        /// </summary>
        public bool isClickStart = false;

        /// <summary>
        /// 上/下其他动画资源
        /// </summary>
        Texture2D mArrowOtherTex;
        /// <summary>
        /// 手图资源
        /// </summary>
        Texture2D mArrowTex;
        /// <summary>
        /// True from Start until OnGUI first locks input for types 1 to 3, so the lock helpers run
        /// once and not every frame; only Start sets it true again.
        /// </summary>
        bool mArrowGuideEnd;
		/// <summary>
		/// Selects the OnGUI branch: 1 is a frame child with the frame's camera, 2 a scene object
		/// with the game camera, 3 a frame child with a sliding hand, 4 a scene object with the
		/// object named Camera. Any other value draws nothing, though the swing timer still runs.
		/// </summary>
		public int mArrowType = 0;
        /// <summary>
        /// 手摆动次数
        /// </summary>
        public float mArrowPointerSwingTimes = 2;
		/// <summary>
		/// 引导停留时间
		/// </summary>
        public float mArrowStayTimes = 15;
        /// <summary>
        /// 手势箭头描述
        /// </summary>
        public ArrowDesc mArrowDesc = new ArrowDesc();

        /// <summary>
        /// 按钮播放摆动标志
        /// </summary>
        bool mOrder = true;
        /// <summary>
        /// 文字介绍描述
        /// </summary>
        public TextDesc mTextDesc = new TextDesc();
        /// <summary>
        /// 文字介绍残留时间
        /// </summary>
        public float mTextStayTimes;
        /// <summary>
        /// 手势动画计数
        /// </summary>
        public float mArrowPointerSwing;
        /// <summary>
        /// 箭头渲染索引
        /// </summary>
        Rect mArrowRectIndex;
        /// <summary>
        ///表现层ID
        /// </summary>
        public int mGuideId;
        /// <summary>
        /// /副本新手引导播放索引
        /// </summary>
        public int mScenarioIndex;
        /// <summary>
        /// Start-up delay in seconds (0.01 from Start) that OnGUI counts down before drawing. It is
        /// shared by all branches and never refilled, so only the first frames of the guide skip
        /// drawing.
        /// </summary>
        float buf;

        /// <summary>
        /// Loads the hand and ring textures, keeps them across scene loads and arms the one-time
        /// lock; a missing texture is only logged.
        /// </summary>
        public void Start()
        {
            mArrowTex = App.Instance.ResMgr.LoadRes("icon_shou") as Texture2D;
            mArrowOtherTex = App.Instance.ResMgr.LoadRes("panel_hitpg") as Texture2D;
            if (mArrowTex == null || mArrowOtherTex==null)
            {
                Debug.LogError("mArrowTex == null");
            }
            UnityEngine.Object.DontDestroyOnLoad(mArrowTex);
            UnityEngine.Object.DontDestroyOnLoad(mArrowOtherTex);

            mArrowGuideEnd = true;
            isClickStart = false;
            buf = 0.01f;
        }

        /// <summary>
        /// //关闭质押区域碰撞
        /// </summary>
        void SetMainUIBtnEnable(bool enable)
        {
            // Locking is skipped entirely for non-forced guides, here and in the other two lock
            // helpers.
            if (!App.Instance.NewbieGuideMgr.isForce)
                return;
            GUIFrame type = App.Instance.GUIFrameMgr.GetFrame(MainFrameType);
            if (type == null) return;
            GameObject PForm = type.RootObject;
            // A hidden main frame is left alone, so Exit's unlock also does nothing while the
            // frame is inactive.
            if (PForm == null || !PForm.activeSelf) return;
            // Every BoxCollider and UIButton under the main frame is switched with no exception,
            // since a type 2 target is reached through the game camera instead.
            BoxCollider[] collider = PForm.GetAllComponentsInChildren<BoxCollider>();
            foreach (BoxCollider boxCollider in collider)
            {
                boxCollider.enabled = enable;
            }
            UIButton[] buttons = PForm.GetAllComponentsInChildren<UIButton>();
            foreach (UIButton button in buttons)
            {
                button.enabled = enable;

            }
        }
        /// <summary>
        /// /关闭非关键区域碰撞
        /// </summary>
        void SetBtnEnable(int canvasType, GameObject instanceObject, bool enable)
        {
            if (!App.Instance.NewbieGuideMgr.isForce)
                return;
            GUIFrame forms = App.Instance.GUIFrameMgr.GetFrame(mArrowDesc.CanvasType);
            if (forms == null) return;
            GameObject PForm = forms.RootObject;
            if (PForm == null) return;
            BoxCollider[] collider = PForm.GetAllComponentsInChildren<BoxCollider>();
            foreach (BoxCollider boxCollider in collider)
            {
                // The target keeps its collider on in both directions, so a lock still leaves the
                // guided control clickable. A null target (from Exit when the path is gone)
                // matches nothing, so every collider gets the enable value.
                if (boxCollider.gameObject != instanceObject)
                    boxCollider.enabled = enable;
                else
                    boxCollider.enabled = true;
            }
            UIButton[] buttons = PForm.GetAllComponentsInChildren<UIButton>();
            foreach (UIButton button in buttons)
            {
                if (button.gameObject != instanceObject)
                {
                    // Buttons on objects switched off themselves are not touched.
                    // activeInHierarchy can only be true when activeSelf is, so activeSelf
                    // decides.
                    if (button.gameObject.activeSelf || button.gameObject.activeInHierarchy)
                        button.enabled = enable;
                }
                else
                {
                    if (button.gameObject.activeSelf || button.gameObject.activeInHierarchy)
                        button.enabled = true;
                }
            }
        }

        void SetInstanceSceneEnable(GameObject instanceObject, bool enable)
        {
            if (!App.Instance.NewbieGuideMgr.isForce)
                return;
            // Searches the whole hierarchy under the object named UI Root, not one frame, and
            // switches colliders only; buttons are not touched here.
            GameObject root = GameObject.Find("UI Root");
            BoxCollider[] collider = root.GetAllComponentsInChildren<BoxCollider>();
            foreach (BoxCollider boxCollider in collider)
            {
                if (boxCollider.gameObject != instanceObject)
                    boxCollider.enabled = enable;
                else
                    boxCollider.enabled = true;
            }
        }

		/// <summary>
		/// 引导时箭头、描述渲染
		/// </summary>
        public void OnGUI()
        {
            // Draws only while the game is in the state this guide was made for.
            if (mScenarioIndex != App.Instance.GameStateMgr.CurrentState.ID)
                return;
            // The swing timer goes back and forth. With mArrowPointerSwingTimes 2 it rises from 0
            // to 2 seconds, falls back to 0, then rises again, and its value drives the ring and
            // hand sizes below.
            if (mOrder)
            {
                // For this one soldier-board slot the period is 7 seconds, and the timer snaps
                // back to 0 at the top instead of falling, giving a one-way sweep.
                if (App.Instance.NewbieGuideMgr.currentNewbieGuide.mArrowDesc.ObjPath == "MainUIS/SoldierBoard/AnchorBottom/WarriorItem1")
                {
                    mArrowPointerSwingTimes = 7;
                }
                else
                    mArrowPointerSwingTimes = 2;
                if (mArrowPointerSwing < mArrowPointerSwingTimes)
                {
                    mArrowPointerSwing += Time.deltaTime;
                }
                else
                {
                    mOrder = false;
                    if (App.Instance.NewbieGuideMgr.currentNewbieGuide.mArrowDesc.ObjPath == "MainUIS/SoldierBoard/AnchorBottom/WarriorItem1")
                    {
                        mArrowPointerSwing = 0;
                        mOrder = true;
                    }
                }
            }
            else
            {
                if (mArrowPointerSwing > 0)
                    mArrowPointerSwing -= Time.deltaTime;
                else
                    mOrder = true;
            }
            switch (mArrowType)
            {
                case 1:
                    GUIFrame forms = App.Instance.GUIFrameMgr.GetFrame(mArrowDesc.CanvasType);
                    if (forms == null) return;
                    GameObject PForm = forms.RootObject;
                    if (PForm == null || !PForm.activeSelf) return;
                    string strMP = mArrowDesc.ObjPath;
                    // ObjPath is a child path under the frame root. A missing child or an inactive
                    // frame ends the call before any locking or drawing.
                    Transform tfMP = PForm.transform.Find(strMP);
                    if (tfMP == null) return;
                    isClickStart = true;
                    // The frame's UI camera is looked up as a child named Camera and projects the
                    // target to screen space.
                    Transform CameraMP = PForm.transform.FindChild("Camera");
                    if (CameraMP.camera == null)
                    {
                        Debug.LogError("ArrowsOnGui UICamera == null");
                        return;
                    }
                    // Locks once: everything in the frame except the target is disabled.
                    if (mArrowGuideEnd)
                    {
                        SetBtnEnable(mArrowDesc.CanvasType, tfMP.gameObject, false);
                        mArrowGuideEnd = false;
                    }
                    // In game state 11 the whole UI Root is locked as well, on every call, again
                    // sparing the target.
                    if (this.mScenarioIndex == 11)
                    {
                        SetInstanceSceneEnable(tfMP.gameObject, false);
                    }

                    // The hand is hidden while the story cover frame is open, while the text timer
                    // is still running, or while the target is inactive in the hierarchy; the lock
                    // above stays in place meanwhile.
                    if (mArrowTex != null && !App.Instance.GUIFrameMgr.IsActive(NewbieCoverFrameType) && mTextStayTimes <= 0)
                    {
                        if (tfMP.gameObject.activeInHierarchy)
                        {
                            // The first frames after Start return here without drawing.
                            if (buf > 0)
                            {
                                buf -= Time.deltaTime;
                                return;
                            }

                            Vector3 NGSPositionMP = new Vector3(tfMP.position.x, tfMP.position.y, 0);
                            Vector3 GUIPositionMP = CameraMP.camera.WorldToScreenPoint(NGSPositionMP);
                            float temp = mArrowPointerSwing;
                            // Ring and hand sizes move against each other. With times 2 at swing
                            // 0, the hand scale is 0.8/2 = 0.4 and the ring scale 1.5*(1-0.4) =
                            // 0.9. At swing 2, the hand scale is (0.8+0.4)/2 = 0.6 and the ring
                            // scale 1.5*0.4 = 0.6.
                            float radius = 1.5f * (1.0f - (0.8f + temp / 5) / mArrowPointerSwingTimes);
                            float radiusOther = (0.8f + temp / 5) / mArrowPointerSwingTimes;
                            // Sizes are scaled to a 640-pixel-high layout; on a 1280-pixel-high
                            // screen the factor is 2.
                            float widthPixels = Screen.height / 640.0f;
                            float mArrowOtherTex_Scale_width = mArrowOtherTex.width * radius * widthPixels;
                            float mArrowOtherTex_Scale_height = mArrowOtherTex.height * radius * widthPixels;

                            // The ring is centred on the target. Screen.height minus y turns the
                            // bottom-left screen point into GUI coordinates, whose origin is
                            // top-left, and DisPositionX/Y shift both textures.
                            mArrowRectIndex.Set(GUIPositionMP.x - 0.5f * mArrowOtherTex_Scale_width + mArrowDesc.DisPositionX, Screen.height - GUIPositionMP.y - 0.5f * mArrowOtherTex_Scale_height + mArrowDesc.DisPositionY, mArrowOtherTex_Scale_width, mArrowOtherTex_Scale_height);
                            Graphics.DrawTexture(mArrowRectIndex, mArrowOtherTex);
                            // The hand's top-left corner sits on the target point, so the hand
                            // extends right and down from it.
                            mArrowRectIndex.Set(GUIPositionMP.x + mArrowDesc.DisPositionX, Screen.height - GUIPositionMP.y + mArrowDesc.DisPositionY,
                         mArrowTex.width * radiusOther * widthPixels, mArrowTex.height * radiusOther * widthPixels);
                            Graphics.DrawTexture(mArrowRectIndex, mArrowTex);
                        }
                    }
                    break;
                // Type 2 finds a scene object by name, projects it through the logic scene's game
                // camera and locks the whole main frame once.
                case 2:
                    GameObject objHP = GameObject.Find(mArrowDesc.ObjPath);
                    if (objHP == null) return;
                    Transform tfHP = objHP.GetComponent<Transform>();
                    if (tfHP == null) return;
                    isClickStart = true;
                    if (mArrowGuideEnd)
                    {
                        SetMainUIBtnEnable(false);
                        mArrowGuideEnd = false;
                    }
                    if (mArrowTex != null && !App.Instance.GUIFrameMgr.IsActive(NewbieCoverFrameType) && mTextStayTimes <= 0)
                    {
                        if (buf > 0)
                        {
                            buf -= Time.deltaTime;
                            return;
                        }
                        // Unlike types 1 and 3, this projection keeps the target's z value.
                        Vector3 GUIPosition = App.Instance.LogicSceneMgr.GameCamera.WorldToScreenPoint(tfHP.position);
                        float temp_ = mArrowPointerSwing;
                        float radius_ = 1.5f * (1.0f - (0.8f + temp_ / 5) / mArrowPointerSwingTimes);
                        float radiusOther_ = (0.8f + temp_ / 5) / mArrowPointerSwingTimes;
                        float widthPixels = Screen.height / 640.0f;
                        float mArrowOtherTex_Scale_width = mArrowOtherTex.width * radius_ * widthPixels;
                        float mArrowOtherTex_Scale_height = mArrowOtherTex.height * radius_ * widthPixels;

                        mArrowRectIndex.Set(GUIPosition.x - 0.5f * mArrowOtherTex_Scale_width + mArrowDesc.DisPositionX, Screen.height - GUIPosition.y - 0.5f * mArrowOtherTex_Scale_height + mArrowDesc.DisPositionY, mArrowOtherTex_Scale_width, mArrowOtherTex_Scale_height);
                        Graphics.DrawTexture(mArrowRectIndex, mArrowOtherTex);
                        mArrowRectIndex.Set(GUIPosition.x + mArrowDesc.DisPositionX, Screen.height - GUIPosition.y + mArrowDesc.DisPositionY,
                         mArrowTex.width * radiusOther_, mArrowTex.height * radiusOther_);
                        Graphics.DrawTexture(mArrowRectIndex, mArrowTex);
                    }
                    break;
                // Type 3 slides the hand diagonally instead of pulsing, and only while guide
                // 1 (currentNewbieStep) is active; otherwise the last rectangle set is drawn again.
                case 3:
                    GUIFrame form = App.Instance.GUIFrameMgr.GetFrame(mArrowDesc.CanvasType);
                    if (form == null) return;
                    isClickStart = true;
                    GameObject PForm_ = form.RootObject;
                    if (PForm_ == null || !PForm_.activeSelf) return;
                    string str = mArrowDesc.ObjPath;
                    Transform tf_ = PForm_.transform.Find(str);
                    if (tf_ == null) return;
                    Transform Camera_ = PForm_.transform.FindChild("Camera");
                    if (Camera_.camera == null)
                    {
                        Debug.LogError("ArrowsOnGui UICamera == null");
                        return;
                    }
                    if (mArrowGuideEnd)
                    {
                        SetBtnEnable(mArrowDesc.CanvasType, tf_.gameObject, false);
                        mArrowGuideEnd = false;
                    }
                    if (mArrowTex != null)
                    {
                        if (App.Instance.NewbieGuideMgr.currentNewbieStep == 1)
                        {
                            if (buf > 0)
                            {
                                buf -= Time.deltaTime;
                                return;
                            }

                            Vector3 NGSPosition_ = new Vector3(tf_.position.x, tf_.position.y, 0);
                            Vector3 GUIPosition_ = Camera_.camera.WorldToScreenPoint(NGSPosition_);

                            // i is the swing timer clamped to 0 below 1 and to 5 above 5. With
                            // mArrowStayTimes 15, i = 2 and a 960x640 screen, the hand moves
                            // 2*15*8 = 240 px right and 2*15*4 = 120 px up from the target.
                            float i = 0;
                            float widthPixels = Screen.height / 640.0f;
                            mArrowRectIndex.Set(GUIPosition_.x, Screen.height - GUIPosition_.y, mArrowTex.width * widthPixels, mArrowTex.height * widthPixels);
                            if (mArrowPointerSwing > 5)
                                i = 5;
                            else if (mArrowPointerSwing < 1)
                            {
                                i = 0;
                            }
                            else
                                i = mArrowPointerSwing;
                            mArrowRectIndex.x = mArrowRectIndex.x + mArrowDesc.DisPositionX + i * mArrowStayTimes * 8 * Screen.width / 960;
                            mArrowRectIndex.y = mArrowRectIndex.y + mArrowDesc.DisPositionY - i * mArrowStayTimes * 4 * Screen.height / 640;
                        }
                        // Until step 1 has placed it, mArrowRectIndex is still the zero-sized
                        // default rect.
                        if (!App.Instance.GUIFrameMgr.IsActive(NewbieCoverFrameType) && mTextStayTimes <= 0 && tf_.gameObject.activeInHierarchy)
                        {
                            Graphics.DrawTexture(mArrowRectIndex, mArrowTex);
                        }
                    }
                    break;
                // Type 4 locks the UI Root colliders again on every call instead of once.
                case 4:
                    GameObject objInstance = GameObject.Find(mArrowDesc.ObjPath);
                    if (objInstance == null) return;
                    Transform tfInstance = objInstance.GetComponent<Transform>();
                    if (tfInstance == null) return;
                    isClickStart = true;
                    SetInstanceSceneEnable(objInstance, false);
                    mArrowGuideEnd = false;

                    // Projection uses the first object named Camera found in the scene, not a
                    // frame's camera.
                    GameObject CameraInstance = GameObject.Find("Camera");
                    if (CameraInstance == null)
                    {
                        Debug.LogError("ArrowsOnGui UICamera == null");
                        return;
                    }
                    if (mArrowTex != null && !App.Instance.GUIFrameMgr.IsActive(NewbieCoverFrameType) && mTextStayTimes <= 0)
                    {
                        if (buf > 0)
                        {
                            buf -= Time.deltaTime;
                            return;
                        }

                        Vector3 NGSPositionIns = CameraInstance.camera.WorldToScreenPoint(tfInstance.position);
                        float temp_ = mArrowPointerSwing;
                        float radius_ = 1.5f * (1.0f - (0.8f + temp_ / 5) / mArrowPointerSwingTimes);
                        float radiusOther_ = (0.8f + temp_ / 5) / mArrowPointerSwingTimes;
                        float widthPixels = Screen.height / 640.0f;
                        float mArrowOtherTex_Scale_width = mArrowOtherTex.width * radius_ * widthPixels;
                        float mArrowOtherTex_Scale_height = mArrowOtherTex.height * radius_ * widthPixels;
                        Vector3 GUIPosition_ = NGSPositionIns;

                        mArrowRectIndex.Set(GUIPosition_.x - 0.5f * mArrowOtherTex_Scale_width + mArrowDesc.DisPositionX, Screen.height - GUIPosition_.y - 0.5f * mArrowOtherTex_Scale_height + mArrowDesc.DisPositionY, mArrowOtherTex_Scale_width, mArrowOtherTex_Scale_height);
                        Graphics.DrawTexture(mArrowRectIndex, mArrowOtherTex);
                        mArrowRectIndex.Set(GUIPosition_.x + mArrowDesc.DisPositionX, Screen.height - GUIPosition_.y + mArrowDesc.DisPositionY,
                         mArrowTex.width * radiusOther_ * widthPixels, mArrowTex.height * radiusOther_ * widthPixels);
                        Graphics.DrawTexture(mArrowRectIndex, mArrowTex);
                    }
                    break;
            }
        }
        public void Release()
        {
        }

        public void Update()
        {
            // Runs only while this guide's game state is current and a story id is pending. A
            // BuildingState whose gcTime countdown has reached zero opens the panel at once,
            // without waiting for the text timer.
            if (this.mScenarioIndex == App.Instance.GameStateMgr.CurrentState.ID
                && this.mGuideId != 0)
            {
                var isUpPush = false;
                if (App.Instance.GameStateMgr.CurrentState is BuildingState
                    && (App.Instance.GameStateMgr.CurrentState as BuildingState).gcTime <= 0)
                {
                    isUpPush = true;
                }

                mTextStayTimes -= Time.deltaTime;
                if (mTextStayTimes <= 0 || isUpPush)
                {
                    // The cover frame receives the scenario config for mGuideId, is shown, and the
                    // main frame is hidden. The text timer is zeroed so OnGUI can draw the hand
                    // again once the cover closes.
                    ScenarioFrame form = (ScenarioFrame) App.Instance.GUIFrameMgr.GetFrame(NewbieCoverFrameType);
                    form.m_config = App.Instance.configMgr.ScenarioConfigManager.QueryConfig(this.mGuideId);
                    if (form.m_config != null)
                    {
                        App.Instance.GUIFrameMgr.Active(NewbieCoverFrameType);
                        App.Instance.GUIFrameMgr.DeActive(MainFrameType, false);
                        mTextStayTimes = 0;
                    }
                    else
                    {
                        Logger.LogError("newbieguide Update" + this.mGuideId);
                    }
                    // The id is cleared even when no config was found, so a missing story is
                    // logged once and never retried.
                    this.mGuideId = 0;
                }
            }
           

        }

        /// <summary>
        /// Undoes the locking done in OnGUI for the same arrow type, also while the frame is hidden
        /// or its target is gone. Type 2 and any other type fall through to unlocking the main frame.
        /// </summary>
        public void Exit()
        {
            // Types 1 and 3 look the frame up again to find the target; a missing frame or root
            // skips the unlock.
            if (mArrowType == 1 || mArrowType == 3)
            {
                GUIFrame forms = App.Instance.GUIFrameMgr.GetFrame(mArrowDesc.CanvasType);
                if (forms == null) return;
                GameObject PForm = forms.RootObject;
                if (PForm == null) return;
                string strMP = mArrowDesc.ObjPath;
                Transform tfMP = PForm.transform.Find(strMP);
                SetBtnEnable(mArrowDesc.CanvasType, tfMP == null ? null : tfMP.gameObject, true);
                if (this.mScenarioIndex == 11)
                {
                    SetInstanceSceneEnable(tfMP == null ? null : tfMP.gameObject, true);
                }
            }
            else if (mArrowType == 4)
            {
                // If the type 4 target no longer exists, nothing is unlocked.
                GameObject objInstance = GameObject.Find(mArrowDesc.ObjPath);
                if (objInstance == null) return;
                SetInstanceSceneEnable(objInstance, true);
            }
            else
            {
                SetMainUIBtnEnable(true);
            }
        }
    }
    #endregion
}
