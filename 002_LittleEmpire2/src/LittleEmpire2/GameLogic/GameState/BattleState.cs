namespace LittleEmpire2.GameLogic.GameState
{
    /// <summary>
    /// The old battle state, registered under GameStateID.Battle; no code switches to it (the
    /// battles run in Battle3DState), so it keeps GameState's empty hooks.
    /// </summary>
    public class BattleState : GameState
    {
        public BattleState(int iD) : base(iD)
        {
        }
    }
}
