/// <summary>
/// Equip slot numbers of a hero as the equip and unequip requests send them.
/// </summary>
public static class HeroInstructionType
{
    /// <summary>
    /// The artifact slot, where ArtifactListItem equips artifacts and the artifact screens
    /// strengthen and evolve them.
    /// </summary>
    public const int STRENGTHEN_AND_EVOLVE = 6;
}
