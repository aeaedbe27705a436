namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// eHero is 0, so an unset open mode opens the hero list.
    /// </summary>
    public enum HeroListFrameOpenModel
    {
        /// <summary>
        /// 英雄列表模式
        /// </summary>
        eHero,
        /// <summary>
        /// 英雄灵魂模式
        /// </summary>
        eSoul,
        /// <summary>
        /// 英雄经验模式(材料选择)
        /// </summary>
        eHeroExp
    }
}
