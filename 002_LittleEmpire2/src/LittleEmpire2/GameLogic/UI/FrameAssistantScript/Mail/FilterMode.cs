namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Mail
{
    /// <summary>
    /// 邮件的过滤方式。此类型可以对邮件类型进行过滤。
    /// </summary>
    public enum FilterMode
    {
        /// <summary>
        /// 进攻
        /// </summary>
        AttackBattle,

        /// <summary>
        /// 防守
        /// </summary>
        DefenceBattle
    }
}
