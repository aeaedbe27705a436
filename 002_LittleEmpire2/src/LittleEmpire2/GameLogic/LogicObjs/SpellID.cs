namespace LittleEmpire2.GameLogic.LogicObjs
{
    /// <summary>
    /// Skill gids that EffectComp treats specially: the merged heal and the heal sacrifice, whose
    /// HP bar is hidden while they cast. The gids of these two skills are not in this tree, so no
    /// skill config matches them yet.
    /// </summary>
    public enum SpellID
    {
        SpellID_MergeHeal,
        SpellID_HealSacrifice
    }
}
