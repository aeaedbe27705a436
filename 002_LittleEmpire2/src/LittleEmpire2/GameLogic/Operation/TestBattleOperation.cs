namespace LittleEmpire2.GameLogic.Operation
{
    /// <summary>
    /// Input mode of the test battle state. The scene is only looked at, so it pans, zooms and
    /// rotates the camera as OtherViewOperationMgr does.
    /// </summary>
    class TestBattleOperation : OtherViewOperationMgr
    {
    }
}
