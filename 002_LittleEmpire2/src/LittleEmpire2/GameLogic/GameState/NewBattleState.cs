using LittleEmpire2.GameLogic.Battle;

using LittleEmpire2.Base.UI;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.TileMap;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2.GameLogic.LogicObjs.LocalBuilding;
using LittleEmpire2.Base.es;

namespace LittleEmpire2.GameLogic.GameState
{
    public class NewBattleState : GameState
    {
        public NewBattleState(int iD) : base(iD) { }

        public override void Enter(GameStateParam param)
        {
            Logger.Log("NewBattle State Begin...");
            // The test battle operation manager replaces the idle system's current one before the
            // camera is set up.
            OperationMgr idle = new TestBattleOperation();
            App.My.idleSys.SetOpMgr(idle);
            InitCam();
            App.My.uiMgr.Active(GUIFrameFact.FrameIDNewBattle);
        }

        /// <summary>
        /// Copies the main camera's current transform and clip planes into the camera AI
        /// parameters, then activates and updates the AI with them, so it starts from where the
        /// camera already is.
        /// </summary>
        void InitCam()
        {
            UnityEngine.GameObject cam = UnityEngine.GameObject.Find("Main Camera");
            App.My.idleSys.camMgr.mainCam = cam.GetComponent<UnityEngine.Camera>();

            LittleEmpire2.GameLogic.Camera.NormalCamAIParam camPRY = new LittleEmpire2.GameLogic.Camera.NormalCamAIParam();
            camPRY.localPosition = cam.transform.localPosition;
            camPRY.localRotation = cam.transform.localRotation;
            camPRY.nearClipPlane = App.My.idleSys.camMgr.mainCam.nearClipPlane;
            camPRY.farClipPlane = App.My.idleSys.camMgr.mainCam.farClipPlane;
            App.My.idleSys.camMgr.ActiveCameraAI(LittleEmpire2.GameLogic.Camera.NormalCamAI.Type1, camPRY);
            App.My.idleSys.camMgr.UpdateCameraAI(LittleEmpire2.GameLogic.Camera.NormalCamAI.Type1, camPRY);
        }


        public override void Update()
        {
        }

        public override void Exit()
        {
            App.My.uiMgr.DeActive(GUIFrameFact.FrameIDNewBattle, false);
        }

        public override void OnGUI()
        {

        }
    }
}
