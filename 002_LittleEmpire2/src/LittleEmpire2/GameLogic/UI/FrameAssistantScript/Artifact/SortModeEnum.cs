namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Artifact
{
    /// <summary>
    /// 排序的类型
    /// </summary>
    public enum SortModeEnum
    {
        /// <summary>
        /// 共有属性的排序类型
        /// </summary>
        Default,
        /// <summary>
        /// 强化的排序类型
        /// </summary>
        Enhance
    }
}
