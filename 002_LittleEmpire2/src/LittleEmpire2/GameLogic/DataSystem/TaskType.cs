namespace LittleEmpire2.GameLogic.DataSystem
{
    /// <summary>
    /// Values of TaskInfo.type.
    /// </summary>
    public static class TaskType
    {
        public const int MainTask = 1;
        public const int DailyTask = 2;
    }
}
