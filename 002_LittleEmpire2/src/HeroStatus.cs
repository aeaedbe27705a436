/// <summary>
/// Values of PBViewHero.heroState; Normal is a hero at home, not placed in the battle line.
/// </summary>
public enum HeroStatus
{
    Normal = 0,
    /// <summary>
    /// Placed in the battle line.
    /// </summary>
    Locked = 1
}
