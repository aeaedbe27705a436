/*
 * Turns one-finger input on the adventure chapter map into camera moves on an
 * AdventureChapterCameraAI, and zooms into a chosen chapter once its unlock and user-level checks
 * pass. The constructor registers an input listener at priority 2, and Release removes it. Taps
 * are raycast into the scene. Drags scroll the camera, and releasing a drag snaps it back or
 * forward. All three are ignored while the camera is zoomed into a chapter or while an
 * AutoMoveForward scroll runs. ActiveChapterByID only queues an ID; the next Update converts it to
 * an index and calls ActivateChapter without animation.
 */
using System;
using LittleEmpire2.Base.InputManager;
using LittleEmpire2.GameLogic.Adventure;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;

namespace LittleEmpire2.GameLogic.Operation
{
    public class AdventureChapterOperationMgr : OperationMgr
    {
        /// <summary>
        /// Screen position recorded on the first drag event, compared with the release position to
        /// choose the snap direction.
        /// </summary>
        private Vector2 m_dragStartPos;
        /// <summary>
        /// False until the first drag event of a gesture, which only records the start; later drag
        /// events scroll the camera.
        /// </summary>
        private bool m_isDragging;
        /// <summary>
        /// Chapter ID waiting for Update to activate; 0 means nothing is queued, so an ID of 0 can
        /// never be queued.
        /// </summary>
        private int m_cacheChapterID;

        /// <summary>
        /// True while an AutoMoveForward scroll is in progress, so taps and drags are ignored until
        /// it ends.
        /// </summary>
        private bool m_isScrolling = false;

        public AdventureChapterOperationMgr()
        {
            m_inputListener = new InputActionListener();
            m_inputListener.isValid = true;
            m_inputListener.inputActionCallBack = CaptureInputAction;
            m_inputListener.priority = 2;

            App.Instance.InputMgr.RegisterListener(m_inputListener);
            m_isDragging = false;
        }

        public override void Release()
        {
            App.Instance.InputMgr.UnRegisterListener(m_inputListener);
        }

        /// <summary>
        /// Casts the current camera AI to AdventureChapterCameraAI, so this throws if another
        /// camera AI is active; the caller's callback runs before the scroll flag is cleared.
        /// </summary>
        public void AutoMoveForward(Action cb)
        {
            var camAI = (AdventureChapterCameraAI)App.Instance.LogicSceneMgr.GameCamera.CurCameraAI;

            Action secondCB = delegate()
            {
                if (cb != null)
                {
                    cb();
                }

                m_isScrolling = false;
            };

            // Set before MoveForward starts, so a callback that fires immediately still leaves the
            // flag cleared.
            m_isScrolling = true;

            camAI.MoveForward(secondCB);
        }

        protected override void CaptureInputAction(InputAction action)
        {
            var camAI = (AdventureChapterCameraAI)App.Instance.LogicSceneMgr.GameCamera.CurCameraAI;

            switch (action.ActionID)
            {
                case (int)InputActionID.ActionInputOnePointClick:
                    // Taps are ignored while zoomed in or auto-scrolling.
                    if (!camAI.ZoomedToChapter && !m_isScrolling)
                    {
                        IA_OnePointClick tap = (IA_OnePointClick)action;
                        // Converts the tap's screen position into a world ray from the chapter
                        // camera, with z set to 0.
                        Ray ray = camAI.Cam.ScreenPointToRay(new Vector3(tap.position.x, tap.position.y));
                        RaycastHit hit;
                        if (UnityEngine.Physics.Raycast(ray, out hit))
                        {
                            Logger.Log("Object hit: " + hit.collider.gameObject.name);
                            OnModelButtonClick(hit.collider.gameObject);
                        }
                    }
                    break;
                case (int)InputActionID.ActionInputOnePointDrag:
                    if (!camAI.ZoomedToChapter && !m_isScrolling)
                    {
                        IA_OnePointDrag tap = (IA_OnePointDrag)action;
                        if (!m_isDragging)
                        {
                            m_isDragging = true;
                            m_dragStartPos = tap.position;
                        }
                        else
                        {
                            // Scrolls by the vertical component of the drag's deltaDelta only.
                            camAI.MoveDelta(tap.deltaDelta.y);
                        }

                    }
                    break;
                case (int)InputActionID.ActionInputOnePointDragExit:
                    if (!camAI.ZoomedToChapter && !m_isScrolling)
                    {
                        IA_OnePointDragExit tap = (IA_OnePointDragExit)action;
                        // Example: start y 200 and release y 350 give 150, which is over 0.1, so
                        // MoveBack runs; release y 100 gives -100, so MoveForward runs; within
                        // ±0.1 nothing moves.
                        float delta = tap.position.y - m_dragStartPos.y;
                        if (delta > 0.1f)
                        {
                            camAI.MoveBack();
                        }
                        else if (delta < -0.1f)
                        {
                            camAI.MoveForward(null);
                        }
                        // Cleared only when the exit is handled; an exit that arrives while zoomed
                        // or scrolling leaves the flag set.
                        m_isDragging = false;
                    }
                    break;
            }

        }

        private void OnModelButtonClick(GameObject button)
        {

        }

        /// <summary>
        /// instanceIndex indexes both the instance config and the CameraAnchors and targetedPoints
        /// arrays. Checks run in order: config exists, level map object exists, chapter unlocked,
        /// user level high enough. Each failure shows a toast or logs.
        /// </summary>
        public void ActivateChapter(int instanceIndex, bool movingAnimation = true)
        {
            ChapterContainer container = ChapterContainer.Instance;

            InstanceConfig instanceConfig = App.Instance.configMgr.InstanceConfigManager.GetInstanceConfigByIndex(instanceIndex);

            if (null != instanceConfig)
            {
                if (container.LevelMapCloseObj != null)
                {
                    DataSysAdventure dataSysAdventure = ((DataSysAdventure)App.Instance.DataSysMgr.GetDataSys(DataSysID.Adventure));
                    // When bNewNormalChapterOpened is set, the requirement drops by one. Example:
                    // gid 5 with maxChapterOpened 4 passes when the flag is true (4 >= 4) and
                    // fails when it is false (4 >= 5).
                    if (dataSysAdventure.maxChapterOpened >= instanceConfig.gid - (dataSysAdventure.bNewNormalChapterOpened ? 1 : 0))
                    {
                        DataSysUser dataSysUser = ((DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User));
                        if (dataSysUser.user.level >= instanceConfig.minUserLevel)
                        {
                            //active cam AI.
                            var camAI = (AdventureChapterCameraAI)App.Instance.LogicSceneMgr.GameCamera.CurCameraAI;
                            // Looked up by name on every activation; this throws if the object or
                            // its component is absent.
                            var buttons = GameObject.Find("ChapterButtonModels").GetComponent<ChapterModelButtons>();
                            // The lambda runs when the camera push ends: it shows the level canvas
                            // and chest board for this chapter and hides the chapter buttons.
                            camAI.PushToChapter(buttons.CameraAnchors[instanceIndex].position,
                                buttons.CameraAnchors[instanceIndex].rotation,
                                buttons.targetedPoints[instanceIndex],
                                movingAnimation,
                                () =>
                                {
                                    AdventureLevelCanvas.Instance.gameObject.SetActive(true);
                                    AdventureLevelCanvas.Instance.SetChapter(instanceConfig.gid);
                                    container.ChestInfoBoard.GetComponent<AdventureChestInfoBoard>().SetInstanceID(instanceConfig.gid);
                                    container.ChestInfoBoard.SetActive(true);
                                    container.ChapterButtonSet.SetActive(false);
                                }
                            );



                            // The map objects swap at once, without waiting for the camera push to
                            // finish.
                            container.ChapterMapCloseObj.SetActive(false);
                            container.LevelMapCloseObj.SetActive(true);

                            // Advances the newbie guide only when the current step's arrow targets
                            // that exact button path.
                            if (App.Instance.NewbieGuideMgr.currentNewbieGuide != null && App.Instance.NewbieGuideMgr.currentNewbieGuide.mArrowDesc.ObjPath == "UI Root/ChapterButtonSet/ChapterButton81000001")
                            {
                                App.Instance.NewbieGuideMgr.NextStep();
                            }
                        }
                        else
                        {
                            // Formats the localized message with the chapter's minUserLevel plus
                            // one.
                            UICommon.ShowToast(string.Format(App.Instance.TextMgr.GetMutiText("text_667"),instanceConfig.minUserLevel + 1));
                        }
                    }
                    else
                    {
                        UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_666"));
                    }
                }
                else 
                {
                    Logger.Log("[Error] Failed to get chapter close button.");
                }
            }
            else
            {
                // Reached when no config exists for the index.
                UICommon.ShowToast("Oops~! This chapter (#" + instanceIndex + ") is still under construction. Please wait...");
            }
        }

        /// <summary>
        /// Only stores the ID; Update performs the activation on its next call.
        /// </summary>
        public void ActiveChapterByID(int chapterID)
        {
            m_cacheChapterID = chapterID;
        }

        private void ActiveChapterByIDNow(int chapterID)
        {
            // Converts the chapter ID to the index that ActivateChapter expects.
            var index = App.Instance.configMgr.InstanceConfigManager.GetInstanceIndex(chapterID);

            ActivateChapter(index, false);
        }

        public override void Update()
        {
            base.Update();

            // A queued ID is handled once and then cleared; if several IDs arrive before one
            // Update, only the last is used.
            if (m_cacheChapterID != 0)
            {
                ActiveChapterByIDNow(m_cacheChapterID);
                m_cacheChapterID = 0;
            }

        }
    }
}
