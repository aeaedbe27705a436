/*
 * Owns every registered GUI frame by id and decides which frames are shown and in what drawing
 * order. Active and DeActive only queue ids in pendingActives and pendingDeActives. Update applies
 * these queues through SyncActives; if anything changed, UpdateActiveList then reassigns depth, z
 * position and the covered flag along activeFrames, whose order is activation order. After that
 * the message manager and each active frame get their Update. StoreFrame/AcitveRestore and the
 * PushStoreFrame/PopStoreFrame stack save and reopen sets of open ids, and each stack entry is
 * tagged with the current user's id.
 */
using System.Collections.Generic;
using LittleEmpire2.GameLogic.DataSystem;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    public class GUIFrameMgr
    {
        /// <summary>
        /// Set by InitAssetBarUI; until then SetMainAssetBarActive does nothing.
        /// </summary>
        private GameObject mainAssetBar;
        /// <summary>
        /// Only UpdateActiveList turns this camera on or off, which requires InitAssetBarUI to have
        /// run before an update in which MainUIFrame.mThis is active.
        /// </summary>
        private UnityEngine.Camera assetBarCamera;
        private GUIMsgMgr msgMgr = new GUIMsgMgr();
        private GUIFrameBuilder frameBuilder = new GUIFrameBuilder();
        private Dictionary<int, GUIFrame> frames = new Dictionary<int, GUIFrame>();
        /// <summary>
        /// Ids currently shown, in the order they were applied. Later entries get higher depth and
        /// lie further along -z.
        /// </summary>
        private LinkedList<int> activeFrames = new LinkedList<int>();
        /// <summary>
        /// Filled by Active and DeActive, emptied by SyncActives at the next Update. An id can wait
        /// here for up to one frame before it is shown or hidden.
        /// </summary>
        private List<int> pendingActives = new List<int>();
        private List<int> pendingDeActives = new List<int>();
        /// <summary>
        /// A single snapshot written by StoreFrame and consumed and cleared by AcitveRestore.
        /// </summary>
        private List<int> storedFrames = new List<int>();
        /// <summary>
        /// One entry per PushStoreFrame. PopStoreFrame pops back to the newest entry of the current
        /// user.
        /// </summary>
        private Stack<FrmsInfo> storedFrameStack = new Stack<FrmsInfo>();

        private class FrmsInfo
        {
            public long userId;
            public List<int> frameIds;
        }
        
        public void SetMainAssetBarActive(bool active)
        {
            if (null != mainAssetBar)
            {
                mainAssetBar.SetActive(active);
            }
        }

        public GUIMsgMgr MsgMgr
        {
            get { return msgMgr; }
        }
        
        public GUIFrameBuilder FrameBuilder
        {
            get { return frameBuilder; }
        }

        public void Start()
        {
            msgMgr.Start();
        }

        public void InitAssetBarUI()
        {
            mainAssetBar = Object.Instantiate(Resources.Load("MainAssetBar")) as GameObject;

            // Moves the bar 1000 units along +z, away from the frames, which UpdateActiveList
            // places from z = 0 downward in steps of 5.
            mainAssetBar.transform.position += 1000f*Vector3.forward;

            assetBarCamera = mainAssetBar.GetComponentInChildren<UnityEngine.Camera>();
            assetBarCamera.depth = 100;
            // Starts disabled with depth 100; UpdateActiveList enables it while a popup that wants
            // the resource bar is active.
            assetBarCamera.enabled = false;

            Object.DontDestroyOnLoad(mainAssetBar);
        }

        public void Shutdown()
        {
            // Every active frame is deactivated before any frame is released, and the message
            // manager is shut down last.
            foreach (var key in activeFrames)
            {
                frames[key].DeActive();
            }

            activeFrames.Clear();

            foreach (var value in frames.Values)
            {
                value.Release();
            }

            frames.Clear();

            msgMgr.Shutdown();
        }

        public void CloseAllActiveFrm()
        {
            foreach (var key in activeFrames)
            {
                frames[key].DeActive();
            }

            activeFrames.Clear();
        }

        public void Update()
        {
            if (SyncActives())
            {
                UpdateActiveList();
            }

            msgMgr.Update();
            
            // Iterates a copy, so a call that changes activeFrames during a frame's Update, such
            // as UnRegister or CloseAllActiveFrm, does not break the enumeration.
            foreach (int i in new List<int>(activeFrames))
            {
                frames[i].Update();
            }
        }

        public void OnGUI()
        {
            foreach (int key in new List<int>(activeFrames))
            {
                frames[key].OnGUI();
            }
        }

        public void Register(GUIFrame frame)
        {
            if (null == frame)
            {
                return;
            }

            // A second frame with an id already present is ignored without notice, and the first
            // stays registered.
            if (frames.ContainsKey(frame.FrameID))
            {
                return;
            }
            
            frame.FrameMgr = this;
            
            frame.RegisterHandlers(msgMgr);

            frame.WarmPrefab();

            frames.Add(frame.FrameID, frame);
        }

        public void UnRegister(int eID)
        {
            if (frames.ContainsKey(eID))
            {
                // Deactivates immediately rather than queueing, because the frame leaves the
                // dictionary before the next SyncActives could reach it.
                if (activeFrames.Contains(eID))
                {
                    frames[eID].DeActive();
                    activeFrames.Remove(eID);
                }

                pendingActives.Remove(eID);
                frames[eID].UnRegisterHandlers(msgMgr);
                frames[eID].FrameMgr = null;
                frames.Remove(eID);

            }
        }

        public bool IsRegister(int eID)
        {
            return frames.ContainsKey(eID);
        }

        public GUIFrame GetFrame(int eID)
        {
            if (!frames.ContainsKey(eID))
            {
                return null;
            }

            return frames[eID];
        }

        public void StoreFrame()
        {
            // Appends without clearing, so a second StoreFrame before AcitveRestore lists ids
            // twice. Active then ignores the repeat, because an id already in pendingActives is
            // not added again.
            foreach (int i in activeFrames)
            {
                // 因为进入战斗的时候要关闭主界面背景，在此地方要过滤掉
                if (i != GUIFrameID.MainUI)
                    storedFrames.Add(i);
            }
        }
        
        public void AcitveRestore()
        {
            foreach (int i in storedFrames)
            {
                // Active only queues, so restored frames appear on the next Update, in stored
                // order, which becomes their new stacking order. Ids still active are skipped.
                Active(i);
            }

            storedFrames.Clear();
        }

        public void PushStoreFrame()
        {
            FrmsInfo frsInfo = new FrmsInfo();

            List<int> frmsID = new List<int>();
            // Only ids already in activeFrames are saved; an id queued by Active but not yet
            // applied by SyncActives is left out.
            foreach (int i in activeFrames)
            {
				// A frame closing now is left out unless it asked to be stored (ShouldStore).
				if(pendingDeActives.Contains(i) && !frames[i].ShouldStore)
				{
					continue;
				}
                else if (i != GUIFrameID.MainUI && i != GUIFrameID.VisitUserMain)
                {
                    frmsID.Add(i);
                }
                // Skipped frames already have ShouldStore false, so after this loop no frame in
                // activeFrames keeps the flag set.
                frames[i].ShouldStore = false;
            }
            frsInfo.frameIds = frmsID;

            DataSysUser dSysUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            frsInfo.userId = dSysUser.user.userInfo.id;
        
            storedFrameStack.Push(frsInfo);
        }

        public void ClearFrameNeedRestoreStack()
        {
            storedFrameStack.Clear();
        }

        public void PopStoreFrame()
        {
            if (storedFrameStack.Count == 0)
            {
                return;
            }

            DataSysUser user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            bool hasID = false;
            
            // 判断当前ID的界面信息是否存在，如果不存在，则维持原来状态不变
            foreach (var info in storedFrameStack)
            {
                if (info.userId == user.user.userInfo.id)
                {
                    hasID = true;
                }
            }

            if (!hasID)
            {
                return;
            }

            FrmsInfo frsInfo = null;
            // The scan above guarantees a matching entry, so Pop never runs on an empty stack.
            // Newer entries of other users are discarded. Example: with stack [A1, B, A2 (top)]
            // and current user A, only A2 is popped. With current user B, A2 and then B are
            // popped, leaving [A1].
            while (true)
            {
                frsInfo = storedFrameStack.Pop();

                // storedFrameStack不为空，且栈顶数据属于当前ID
                if (frsInfo == null || frsInfo.userId == user.user.userInfo.id)
                {
                    break;
                }
            }

            //恢复切换账号前的主界面状态
            if (frsInfo == null)
            {
                return;
            }

            foreach (var t in frsInfo.frameIds)
            {
                this.GetFrame(t).IsRestoring = true;
                this.Active(t);
            }
        }

        public void PushAccountLoginFrame()
        {
            Active(GUIFrameID.AccountLogin);
        }

        public void Active(int eID)
        {
            GUIFrame frame;
            frames.TryGetValue(eID, out frame);

            if (null == frame)
            {
                Logger.Log("not registered frame: " + eID);
                return;
            }

            // A blocked frame is dropped, not queued for later.
            if (IsNewbieguideForbidenFrm(eID))
            {
                return;
            }

            // An id waiting to close is closed at once and taken out of activeFrames, so the
            // queueing below appends it again at the end, the top of the stack.
            if (pendingDeActives.Contains(eID))
            {
                frames[eID].DeActive();
                pendingDeActives.Remove(eID);
                activeFrames.Remove(eID);
            }

            if (activeFrames.Contains(eID))
            {
                return;
            }
            
            // TestLoad runs only when the id is first queued, not on repeated Active calls before
            // the next Update.
            if (!pendingActives.Contains(eID))
            {
                pendingActives.Add(eID);
                frame.TestLoad();
            }
        }

        public void DeActive(int eID, bool force = false)
        {
            GUIFrame frm = GetFrame(eID);
            if (!force && frm != null)
            {
                // Without force, a frame with an unplayed close animation only starts the
                // animation; nothing is queued in that case.
                if (frm.HasCloseAnimation && !frm.IsCloseAnimationPlayed)
                {
                    frm.PlayCloseAnimation();
                    return;
                }
            }

            if (!frames.ContainsKey(eID))
            {
                Logger.Log("not registered frame " + eID);
                return;
            }

            // A frame not yet shown only has its pending activation cancelled.
            if (!activeFrames.Contains(eID))
            {
                if (pendingActives.Contains(eID))
                {
                    pendingActives.Remove(eID);
                }
                return;
            }

            if (!pendingDeActives.Contains(eID))
            {
                pendingDeActives.Add(eID);
            }
        }

        public bool IsActive(int eID)
        {
            // True as soon as Active has queued the id, before SyncActives shows it. An id queued
            // for closing still counts until the next Update.
            return activeFrames.Contains(eID) || pendingActives.Contains(eID);
        }

        public bool IsNewbieguideForbidenFrm(int eID)
        {
            bool isForbiden = false;

            if (eID == GUIFrameID.PlayerUpgrade || eID == GUIFrameID.Loot || eID == GUIFrameID.BattleList || eID == GUIFrameID.ExpandTerrain)
            {
                // Blocks only when all of the following hold: a guide step exists, the guide is
                // not completed, the step's mScenarioIndex equals the current game state's ID, and
                // the step targets a different frame.
                if (App.Instance.NewbieGuideMgr.currentNewbieGuide != null && App.Instance.NewbieGuideMgr.currentNewbieGuide.mArrowDesc.CanvasType != eID && !App.Instance.NewbieGuideMgr.completed &&
                    App.Instance.NewbieGuideMgr.currentNewbieGuide.mScenarioIndex == App.Instance.GameStateMgr.CurrentState.ID)
                {
                    isForbiden = true;
                }
            }
            
            return isForbiden;
        }

        /**
         * 同步需要激活和消除激活的实际列表
         */
        private bool SyncActives()
        {
            bool flag = false;

            if (pendingActives.Count > 0)
            {
                List<int> tmpFrms = new List<int>();
                // Works on a copy because a frame's Active() may call Active again and add to
                // pendingActives during the loop.
                tmpFrms.AddRange(pendingActives);

                foreach (int i in tmpFrms)
                {
                    if (activeFrames.Contains(i))
                    {
                        continue;
                    }

                    activeFrames.AddLast(i);

                    var _ = frames[i];
                    if (!_.IsActived)
                    {
                        // This depth is provisional. Example: with two frames already active, a
                        // third becomes count 3 and gets 10 + 3 = 13, or 63 as a popup.
                        // UpdateActiveList recomputes all depths right after.
                        int depth = 10 + activeFrames.Count;
                        if (_.IsPopup)
                        {
                            _.SetDepth(50 + depth);
                        }
                        else
                        {
                            _.SetDepth(depth);
                        }
                        Logger.Log("Active frame: " + _.GetType().Name + " (" + i + ")");
                        frames[i].Active();
                    }
                    flag = true;
                }
                // Removes only the ids handled in this pass, so ids queued during the loop stay
                // pending for the next Update.
                pendingActives.RemoveAll(tmpFrms.Contains);
                tmpFrms.Clear();
            }

            if (pendingDeActives.Count > 0)
            {
                foreach (int i in pendingDeActives)
                {
                    // Ids that are not in activeFrames (already closed, or unregistered since
                    // being queued) return false here and are skipped.
                    if (activeFrames.Remove(i))
                    {
                        if (frames[i].IsActived)
                        {
                            frames[i].DeActive();
                        }
                        flag = true;
                    }
                }
                pendingDeActives.Clear();
            }

            return flag;
        }

        private void UpdateActiveList()
        {
            int depth = 10;
            var pos = Vector3.zero;
            bool needOffset = false;
            bool needResbar = false;

            foreach (int i in activeFrames)
            {
                var _ = frames[i];

                // Returning here skips the remaining frames, the covered flags and the
                // resource-bar step for this update.
                if (null == _.RootObject)
                {
                    // there might be some UI gameobject destroyed on exit
                    return;
                }
                if (_.IsPopup)
                {
                    needOffset = true;
                    // Depth rises by one per frame, with 50 added for popups. Example: for active
                    // [MainUI, popup A, B], MainUI gets 10, A gets 61 and B gets 12.
                    _.SetDepth(50 + depth++);
                    switch (_.ResBarType)
                    {
                        // Only popups set needResbar, which starts false, and a later popup
                        // overrides an earlier one. A ResBarType matching neither case keeps the
                        // previous choice.
                        case ENeedResBarType.eNeed:
                            needResbar = true;
                            break;
                        case ENeedResBarType.eNotNeed:
                            needResbar = false;
                            break;
                    }
                }
                else
                {
                    _.SetDepth(depth++);
                }

                if (_.FrameID == GUIFrameID.ShopCount)
                {
                    // Overrides the depth just assigned, whatever ShopCount's position in the
                    // list.
                    _.SetDepth(100);
                }
                _.SetPosition(pos);
                _.IsCovered = false;
                // Each later frame sits 5 units further along -z: the first at 0, the third at
                // -10.
                pos -= Vector3.forward*5;
            }

            if (needOffset)
            {
                foreach (int i in activeFrames)
                {
                    var _ = frames[i];
                    // When any popup is active, every non-popup frame, whatever its position, is
                    // marked covered.
                    _.IsCovered = !_.IsPopup;
                }
            }
            
            if (needResbar)
            {
                // The bar placement and the asset-bar camera change only while MainUIFrame.mThis
                // is active; otherwise both keep their last state.
                if (MainUIFrame.mThis != null && MainUIFrame.mThis.IsActived)
                {
                    MainUIFrame.mThis.SetResBarTop();
                    assetBarCamera.enabled = true;
                }
            }
            else if (MainUIFrame.mThis != null && MainUIFrame.mThis.IsActived)
            {
                MainUIFrame.mThis.SetResBarNormal();
                assetBarCamera.enabled = false;
            }
        }
    }
}
