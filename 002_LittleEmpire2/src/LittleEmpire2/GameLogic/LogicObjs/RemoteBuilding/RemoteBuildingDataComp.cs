namespace LittleEmpire2.GameLogic.LogicObjs.RemoteBuilding
{
    /// <summary>
    /// Map-side data for another player's building, kept alongside its logic object.
    /// </summary>
    public class RemoteBuildingDataComp : LogicObjComp
    {
        public com.zenmera.highlordserver.proto.view.PBViewBuilding building;

        // Building type id and level, set when the object is created, before the view arrives
        public int BuildingID;
        public int Level;

        public int helpedNum;
        public int currentHelpTimes;
    }
}
