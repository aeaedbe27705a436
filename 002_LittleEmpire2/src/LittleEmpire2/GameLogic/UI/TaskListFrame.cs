/*
 * Runs the task list screen with two tabs: tab 1 lists main tasks (type 1) and tab 2 lists daily
 * tasks (type 2) not at status 2. Active looks up the infinite list component and calls Refresh
 * for TabIndex, which sorts the tasks, feeds them to the list and resets item state. A detail
 * message claims a task at status 1 by sending a completion request, and a link message closes the
 * list and jumps to the screen or game state named by the task's configured link code. The isBusy
 * flag blocks both messages until the next Refresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.UI.LogicFrame;

namespace LittleEmpire2.GameLogic.UI
{
    internal class TaskListFrame : GUIFrame
    {
        public static TaskListFrame Instance = null;

        /// <summary>
        /// Set by Refresh to the first task in sorted order, or null when the tab is empty, and
        /// replaced by the task from a detail message.
        /// </summary>
        public TaskInfo SelectedTask;

        /// <summary>
        /// 1 selects main tasks and 2 daily tasks; any other value makes Refresh leave the list
        /// untouched.
        /// </summary>
        public int TabIndex = 1;
        /// <summary>
        /// Set when a claim is sent or a link is followed; only Refresh clears it, so further taps
        /// before then are dropped.
        /// </summary>
        public bool isBusy;
        /// <summary>
        /// Looked up again from the frame's children on each Active.
        /// </summary>
        private InfiniteListPopulator listPopulator;

        public TaskListFrame(int frameID) : base(frameID)
        {
            Instance = this;
            isLogicFrame = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("TaskListCloseMsg"), HandleTaskListCloseMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("TaskDetailMsg"), HandleTaskDetailMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("TaskLinkClkMsg"), HandleTaskLinkClkMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("TaskListCloseMsg"), HandleTaskListCloseMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("TaskDetailMsg"), HandleTaskDetailMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("TaskLinkClkMsg"), HandleTaskLinkClkMsg);
        }

        private void HandleTaskLinkClkMsg(GUIMsg guiMsg)
        {
            if (isBusy)
                return;

            // Set before closing, so repeated taps are ignored until Refresh runs on the next
            // Active.
            isBusy = true;
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.TaskList, true);
            TaskLinkClkMsg msg = guiMsg as TaskLinkClkMsg;
            // Main and daily tasks keep their link codes in separate config tables, chosen by the
            // task type; other types close the list without a jump.
            if (msg.TaskInfo.type == 1)
            {
                var confTask = App.Instance.configMgr.GetTaskConf((int)msg.TaskInfo.mainTask.taskGid);
                DoTaskLink(confTask.taskLink);
            }

            if (msg.TaskInfo.type == 2)
            {
                var dailyTask = App.Instance.configMgr.GetDailyTaskConf((int)msg.TaskInfo.dailyTask.taskGid);
                DoTaskLink(dailyTask.taskLink);
            }
        }

        /// <summary>
        /// Codes above 1000 are passed whole to AdventureChapterStateParam for a scene switch;
        /// smaller codes open a screen, bind a building or switch state, and codes with no action,
        /// such as 1, 9, 11, 13, 14 and 17, do nothing.
        /// </summary>
        private void DoTaskLink(int taskLink)
        {
            if (taskLink > 1000)
            {
                if (App.Instance.NewbieGuideMgr.currentNewbieGuide != null)
                {
                    // When a guide is running, steps 10, 12 and 16 are advanced here before the
                    // scene switch.
                    if (App.Instance.NewbieGuideMgr.currentNewbieStep == 10 || App.Instance.NewbieGuideMgr.currentNewbieStep == 12 || App.Instance.NewbieGuideMgr.currentNewbieStep == 16)
                        App.Instance.NewbieGuideMgr.NextStep();
                }

                var stateParam = new SwitchingStateParam();
                stateParam.resName = "InstanceChapterSelectScene";
                // Code 19 builds the same switch parameters but passes 0 instead of the link code.
                stateParam.TargetFrameID = 11;
                stateParam.switchToStateParam = new AdventureChapterStateParam(taskLink);
                stateParam.switchingStyle = SwitchingStateParam.SwitchingStyle.Normal;
                App.Instance.GameStateMgr.SwitchTo(GameStateID.SwitchRole, stateParam);
                return;
            }

            switch (taskLink)
            {
                case 1:
                    break;
                case 2:
                    // alliance page
                    var userInfo = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
                    // A user with no record, no alliance summary or an alliance key of 0 is
                    // treated as having no alliance.
                    if (userInfo.user == null || userInfo.user.allianceSimple == null || userInfo.user.allianceSimple.key == 0L)
                    {
                        //创建/加入 部落
                        App.Instance.GUIFrameMgr.Active(GUIFrameID.AllianceList);
                    }
                    else
                    {                        //部落内
                        App.Instance.GUIFrameMgr.Active(GUIFrameID.AllianceMain);
                    }

                    break;
                case 3:
                    App.Instance.GUIFrameMgr.Active(GUIFrameID.BuildingList);
                    break;
                case 4:
                    App.Instance.GUIFrameMgr.Active(GUIFrameID.BattleList);
                    break;
                case 5:
                    App.Instance.GUIFrameMgr.Active(GUIFrameID.Shop);
                    break;
                case 6:
                    App.Instance.GUIFrameMgr.Active(GUIFrameID.ExpandTerrain);
                    break;
                case 7:
                    App.Instance.GUIFrameMgr.Active(GUIFrameID.Bag);
                    break;
                case 8:
                    // The free barracks is bound to both the recruitment frame and the recruitment
                    // data system before the frame opens; with none free, a message box is shown
                    // instead.
                    LogicObj sr = App.Instance.LogicSceneMgr.GetFreeBarracks();
                    if (sr != null)
                    {
                        SoldierRecruitmentFrame srf = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.SoldierRecruitment) as SoldierRecruitmentFrame;
                        srf.mBuilding = sr;
                        DataSysSoldierRecruitment soldierRecruitmentData = App.Instance.DataSysMgr.GetDataSys(DataSysID.SoldierRecruitment) as DataSysSoldierRecruitment;
                        soldierRecruitmentData.mCurrBuildingInstanceId = sr.DataID;
                        App.Instance.GUIFrameMgr.Active(GUIFrameID.SoldierRecruitment);
                    }
                    else
                        UICommon.ShowMessageBox("No Barrack or Barrack is busy!!!");
                    break;
                case 9:
                    break;
                case 10:
                    // Same binding as code 8, using a free elf tree house.
                    LogicObj elfTree = App.Instance.LogicSceneMgr.GetFreeElfTreeHouse();
                    if (elfTree != null)
                    {
                        SoldierRecruitmentFrame srf = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.SoldierRecruitment) as SoldierRecruitmentFrame;
                        srf.mBuilding = elfTree;
                        DataSysSoldierRecruitment soldierRecruitmentData = App.Instance.DataSysMgr.GetDataSys(DataSysID.SoldierRecruitment) as DataSysSoldierRecruitment;
                        soldierRecruitmentData.mCurrBuildingInstanceId = elfTree.DataID;
                        App.Instance.GUIFrameMgr.Active(GUIFrameID.SoldierRecruitment);
                    }
                    else
                        UICommon.ShowMessageBox("No ElfTreeHouse or ElfTreeHouse is busy!!!");
                    break;
                case 11:
                    break;
                case 12:
                    App.Instance.GUIFrameMgr.Active(GUIFrameID.Bistro);
                    break;
                case 13:
                    break;
                case 14:
                    break;
                case 15:
                    App.Instance.GUIFrameMgr.Active(GUIFrameID.HeroList);
                    break;
                case 16:
                    App.Instance.GUIFrameMgr.Active(GUIFrameID.Equip);
                    break;
                case 17:
                    break;
                case 18:
                    // The login state is queued as the waiting state before switching to the
                    // loading state named Login.
                    App.Instance.GameStateMgr.PushWaitingState(GameStateID.Login, new LoginStateParam());
                    var loadingStateParam = new LoadingStateParam("Login", true);
                    App.Instance.GameStateMgr.SwitchTo(GameStateID.Loading, loadingStateParam);
                    break;
                case 19:
                    SwitchingStateParam stateParam = new SwitchingStateParam();
                    stateParam.resName = "InstanceChapterSelectScene";
                    stateParam.TargetFrameID = 11;
                    stateParam.switchToStateParam = new AdventureChapterStateParam(0);
                    stateParam.switchingStyle = SwitchingStateParam.SwitchingStyle.Normal;
                    App.Instance.GameStateMgr.SwitchTo(GameStateID.SwitchRole, stateParam);
                    break;
                case 20:
                    App.Instance.GUIFrameMgr.Active(GUIFrameID.Loot);
                    break;
                case 21:
                    ArtifactFrame artifact = (ArtifactFrame)App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.Artifact);
                    // Marks the artifact frame as opened from a task before it is activated.
                    artifact.FromTask = true;
                    App.Instance.GUIFrameMgr.Active(GUIFrameID.Artifact);
                    break;
                default:
                    break;
            }
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("SetTitle", null);
            listPopulator = RootObject.GetComponentInChildren<InfiniteListPopulator>();
            Refresh(TabIndex);
        }

        /// <summary>
        /// Orders by main task status with higher statuses first: for left status 1 and right
        /// status 0 it returns -1, putting the status 1 task ahead. Equal statuses compare as
        /// equal.
        /// </summary>
        private int TaskComparator(TaskInfo left, TaskInfo right)
        {
            if (left.mainTask.status == right.mainTask.status)
                return 0;

            if (left.mainTask.status < right.mainTask.status || ((left.mainTask.status == right.mainTask.status) && (left.mainTask.completeTime < right.mainTask.completeTime)))
                return 1;

            return -1;
        }

        /// <summary>
        /// Same order for daily task status: higher status first, equal statuses tied.
        /// </summary>
        private int DailyTaskComparator(TaskInfo left, TaskInfo right)
        {
            if (left.dailyTask.status == right.dailyTask.status)
                return 0;

            if (left.dailyTask.status < right.dailyTask.status)
                return 1;

            return -1;
        }

        public void Refresh(int tab)
        {
            // Clearing the busy flag here is what lets detail and link messages through again.
            isBusy = false;
            if (tab == 1)
            {
                SelectedTask = null;
                DataSysTaskList taskData = App.Instance.DataSysMgr.GetDataSys(DataSysID.TaskList) as DataSysTaskList;
                List<TaskInfo> dailyTasks = new List<TaskInfo>();
                foreach (var task in taskData.mainTaskList.Values)
                {

                    // Only type 1 entries from the main task map are kept, then sorted so higher
                    // statuses come first.
                    if (task.type == 1)
                        dailyTasks.Add(task);
                }
                dailyTasks.Sort(TaskComparator);
                ArrayList list = new ArrayList();

                foreach (var task in dailyTasks)
                {
                    if (task.type == 1)
                    {
                        var confTask = App.Instance.configMgr.GetTaskConf((int)task.mainTask.taskGid);

                        if (SelectedTask == null)
                            SelectedTask = task;

                        list.Add(task);
                    }
                }

                // listPopulator is only assigned in Active, so Refresh needs the frame to have
                // been activated at least once.
                listPopulator.InitTableView(list);
                listPopulator.RefreshTableView();
                CallWapperFunction("ResetTaskItem", null);
            }

            if (tab == 2)
            {
                SelectedTask = null;
                DataSysTaskList taskData = App.Instance.DataSysMgr.GetDataSys(DataSysID.TaskList) as DataSysTaskList;
                List<TaskInfo> dailyTasks = new List<TaskInfo>();
                foreach (var task in taskData.dailyTaskList.Values)
                {
                    // Reads dailyTaskList instead of mainTaskList, and the type check keeps only
                    // daily entries.
                    if (task.type == 2 && task.dailyTask.status != 2)
                        dailyTasks.Add(task);
                }
                dailyTasks.Sort(DailyTaskComparator);
                ArrayList list = new ArrayList();

                foreach (var task in dailyTasks)
                {
                    if (task.type == 2)
                    {
                        var dailyTaskConf = App.Instance.configMgr.GetDailyTaskConf((int)task.dailyTask.taskGid);
                        if (SelectedTask == null)
                            SelectedTask = task;

                        list.Add(task);
                    }
                }

                listPopulator.InitTableView(list);
                listPopulator.RefreshTableView();
                CallWapperFunction("ResetTaskItem", null);
            }
        }

        private void HandleTaskListCloseMsg(GUIMsg guiMsg)
        {
            // Closes with false, where the link path passes true to DeActive.
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.TaskList, false);
            App.Instance.SoundMgr.Play(AudioResources.bubble);
        }

        private void HandleTaskDetailMsg(GUIMsg guiMsg)
        {
            // Dropped once a claim or link has been sent, until the next Refresh.
            if (isBusy)
                return;

            TaskDetailMsg msg = guiMsg as TaskDetailMsg;
            SelectedTask = msg.TaskInfo;
            // Only a status 1 task is claimed; any other status just becomes the selection.
            if (SelectedTask.type == 1 && SelectedTask.mainTask.status == 1)
            {
                Http_Building_Sender.CompleteTaskRequest(SelectedTask.mainTask.taskGid);
                isBusy = true;
            }
            if (SelectedTask.type == 2 && SelectedTask.dailyTask.status == 1)
            {
                // The completion frame gets this daily task's id before the request goes out; the
                // main task path sets no id here.
                TaskCompleteFrame.Instance.TaskGid = (int)SelectedTask.dailyTask.taskGid;
                Http_Building_Sender.CompleteDailyTaskRequest(SelectedTask.dailyTask.taskGid);
                isBusy = true;
            }
        }
    }
}
