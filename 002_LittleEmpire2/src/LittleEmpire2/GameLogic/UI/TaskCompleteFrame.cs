/*
 * Shows the completion notice for one task. Callers set TaskGid, through the static Instance or
 * the frame manager, before activating it; Active plays the reward sound, passes TaskGid to the UI
 * wrapper and advances the newbie guide when the current guide's arrow path is Panel/Grid/item0.
 * Pressing OK closes the frame and, while the task list's batch stack still holds main tasks, pops
 * one and reopens the frame for its id.
 */
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// The dialog that is used to show information when user complete a task
    /// </summary>
    internal class TaskCompleteFrame : GUIFrame
    {
        /// <summary>
        /// Assigned in the constructor, so it refers to the last instance built; the task list
        /// writes TaskGid through it.
        /// </summary>
        public static TaskCompleteFrame Instance = null;

        public int TaskGid;

        public TaskCompleteFrame(int frameID) : base(frameID)
        {
            Instance = this;
            isLogicFrame = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("TaskCompleteOkMsg"), HandleTaskCompleteOkMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("TaskCompleteOkMsg"), HandleTaskCompleteOkMsg);
        }

        public override void Active()
        {
            base.Active();

            //播放音效
            App.Instance.SoundMgr.Play(AudioResources.reward);

            Refresh();

            if (App.Instance.NewbieGuideMgr.currentNewbieGuide != null && (App.Instance.NewbieGuideMgr.currentNewbieGuide.mArrowDesc.ObjPath == "Panel/Grid/item0"))
                App.Instance.NewbieGuideMgr.NextStep();
        }

        private void HandleTaskCompleteOkMsg(GUIMsg guiMsg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.TaskComplete);
            var currTasklist = App.Instance.DataSysMgr.GetDataSys(DataSysID.TaskList) as DataSysTaskList;
            // An empty stack ends the chain with the frame left closed.
            if (currTasklist.batchMainTaskStack.Count > 0)
            {
                var viewTask = currTasklist.batchMainTaskStack.Pop();
                TaskCompleteFrame taskCompleteFrame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.TaskComplete) as TaskCompleteFrame;
                taskCompleteFrame.TaskGid = (int)viewTask.taskGid;
                App.Instance.GUIFrameMgr.Active(GUIFrameID.TaskComplete);
            }
        }

        public void Refresh()
        {
            CallWapperFunction("SetTaskCompleteDesc", TaskGid);
        }
    }
}
