namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// The tavern recruit tiers BistroFrame sends; the values are the tavern config index
    /// (0: small, 1: middle, 2: big).
    /// </summary>
    public enum RecruitType
    {
        SMALL_RECRUIT = 0,
        MIDDEL_RECRUIT = 1,
        BIG_RECRUIT = 2
    }
}
