using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;

namespace LittleEmpire2.GameLogic.GameState
{
    /// <summary>
    /// First state: registers the frames' common assets, builds the frames needed before the
    /// bundles are in, loads the texts and the data systems, then goes on to the bundle check.
    /// The newbie guide is built by ConfigureMgr once the config is in.
    /// </summary>
    public class BootState : GameState
    {
        public BootState(int iD) : base(iD)
        {
        }

        public override void Enter(GameStateParam param)
        {
            Logger.Log("Boot State Begin...");
            GuiAssetRegister.RegisterGuiFrameCommonAssetes();
            GUIFrameFact.BuildUndeadGUI();
            GUIFrameFact.BuildBundleGUI();
            App.Instance.TextMgr.InitMultiConf();
            DataSysFact.Build(App.Instance.DataSysMgr);
            Mgr.SwitchTo(GameStateID.BundleDownLoad, new BundleDownLoadStateParam());
        }
    }
}
