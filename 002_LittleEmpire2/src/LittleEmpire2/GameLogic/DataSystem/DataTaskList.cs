/*
 * Holds the player's tasks keyed by id, with main and daily tasks in separate dictionaries and
 * separate stacks for batches of each kind. Init does nothing yet.
 */
using System.Collections.Generic;
using com.zenmera.highlordserver.proto.view;

namespace LittleEmpire2.GameLogic.DataSystem
{
    public class TaskInfo
    {
        /// <summary>
        /// Only one of mainTask and dailyTask matches the entry's kind, which is recorded in type.
        /// </summary>
        public PBViewUserTask mainTask;
        public PBViewUserDailyTask dailyTask;
        /// <summary>
        /// 1 for a main task, 2 for a daily task.
        /// </summary>
        public int type;
        public int trackState = -1;
    }
    public class DataSysTaskList : DataSys
    {
        public Dictionary<long, TaskInfo> mainTaskList = new Dictionary<long, TaskInfo>();
        public Dictionary<long, TaskInfo> dailyTaskList = new Dictionary<long, TaskInfo>();
        public Stack<PBViewUserTask> batchMainTaskStack = new Stack<PBViewUserTask>();
        public Stack<PBViewUserDailyTask> batchDailyTaskStack = new Stack<PBViewUserDailyTask>();
        public DataSysTaskList(int type)
            :
            base(type)
        {

        }
        public void Init()
        {

        }
    }
}
