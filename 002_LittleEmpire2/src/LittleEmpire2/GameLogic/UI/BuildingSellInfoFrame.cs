namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Sell confirmation screen of a building. Nothing opens it: BuildingMenuSelectFrame asks
    /// through the CommonDialogFrame instead.
    /// </summary>
    class BuildingSellInfoFrame : GUIFrame
    {
        public BuildingSellInfoFrame(int frameID) : base(frameID)
        {
        }
    }
}
