/*
 * A minimal state with no UI: Enter clears the operation manager and binds the scene's "Main
 * Camera" to the game camera, and every other hook keeps the base class's empty behavior.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.GameState
{
    public class UISandboxState : GameState
    {
        public UISandboxState(int iD) : base(iD) { }

        public override void Enter(GameStateParam param)
        {
            App.Instance.LogicSceneMgr.SetOpMgr(null);
            UnityEngine.GameObject logo = UnityEngine.GameObject.Find("Main Camera");
            App.Instance.LogicSceneMgr.GameCamera.UnityCamera = logo.GetComponent<UnityEngine.Camera>();    
        }
    }
}
