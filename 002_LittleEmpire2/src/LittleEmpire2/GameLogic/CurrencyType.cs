namespace LittleEmpire2.GameLogic
{
    /// <summary>
    /// Currencies as the reward and cost entries of the config name them: the player property gids
    /// of DataSystem.ResourceType.
    /// </summary>
    public enum CurrencyType
    {
        Gold = 98000001,
        Mojo = 98000002,
    }
}
