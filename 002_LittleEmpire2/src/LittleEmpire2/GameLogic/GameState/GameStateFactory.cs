/*
 * Creates one instance of each game state and registers it with the manager under its GameStateID,
 * so each ID maps to a single long-lived object. Because that same instance is reused on every
 * switch, fields such as LoginState.mState keep their values between Enter calls.
 */
namespace LittleEmpire2.GameLogic.GameState
{
    class GameStateFactory
    {
        public GameStateFactory()
        {
        }
        public static void Build(GameStateMgr gameStates)
        {
            gameStates.Register(new BootState(GameStateID.Boot));
            gameStates.Register(new LoadingState(GameStateID.Loading));
            gameStates.Register(new LoginState(GameStateID.Login));
            gameStates.Register(new BuildingState(GameStateID.Building));
            gameStates.Register(new BattleState(GameStateID.Battle));
            gameStates.Register(new ViewOtherState(GameStateID.ViewOther));
            gameStates.Register(new NewBattleState(GameStateID.NewBattle));
            gameStates.Register(new Battle3DState(GameStateID.Battle3D));
            gameStates.Register(new BundleDownLoadState(GameStateID.BundleDownLoad));
            gameStates.Register(new AdventureLevelMapState(GameStateID.AdventureLevelMap));
            gameStates.Register(new AdventureChapterState(GameStateID.AdventureChapter));
            gameStates.Register(new SwitchingState(GameStateID.SwitchRole));


            // The UI sandbox is registered under its own ID of 1000, outside the sequential IDs
            // above.
            gameStates.Register(new UISandboxState(GameStateID.UISandbox));
        }
    }
}
