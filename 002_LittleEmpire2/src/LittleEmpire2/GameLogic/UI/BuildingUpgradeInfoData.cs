namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// The building shown in the upgrade dialog: its type id and its current, zero-based level.
    /// </summary>
    public class BuildingUpgradeInfoData
    {
        public int buildingId;
        public int buildingLevel;
    }
}
