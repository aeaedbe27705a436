/// <summary>
/// Quality grade of a hero config (hero.quality): 1 white, 2 green, 3 blue, 4 purple, 5 orange.
/// </summary>
public enum BattleHeroQuality
{
    BattleHeroQualityNormal = 1,
    BattleHeroQualityGreen = 2,
    BattleHeroQualityBlue = 3,
    BattleHeroQualityPurple = 4,
    BattleHeroQualityOrange = 5
}
