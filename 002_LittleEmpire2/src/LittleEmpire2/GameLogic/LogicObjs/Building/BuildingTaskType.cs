namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    /// <summary>
    /// Values of a building's task status (PBViewBuilding.status), as SampleBuildingDataComp and
    /// BuildingState read them: 1, 2 and 4 count down and then send their harvest request.
    /// </summary>
    public enum BuildingTaskType
    {
        normal = 0,
        construct = 1,
        product = 2,
        upgrade = 4,
    }
}
