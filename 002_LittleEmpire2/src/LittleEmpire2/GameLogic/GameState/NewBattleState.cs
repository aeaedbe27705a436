
/*
 * Enters a battle scene by installing a TestBattleOperation as the scene's operation manager,
 * binding the scene camera to the game camera and opening the BattleMain frame. Exit closes that
 * frame.
 */
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Operation;

namespace LittleEmpire2.GameLogic.GameState
{
    public class NewBattleState : GameState
    {
        public NewBattleState(int iD) : base(iD) { }

        public override void Enter(GameStateParam param)
        {
            Logger.Log("NewBattle State Begin...");
            OperationMgr idle = new TestBattleOperation();
            App.Instance.LogicSceneMgr.SetOpMgr(idle);
            InitCam();
            App.Instance.GUIFrameMgr.Active(GUIFrameID.BattleMain);
        }

        void InitCam()
        {
            // The camera is looked up by name, so the scene must contain an object called "Main
            // Camera" with a Camera component.
            UnityEngine.GameObject cam = UnityEngine.GameObject.Find("Main Camera");
            App.Instance.LogicSceneMgr.GameCamera.UnityCamera = cam.GetComponent<UnityEngine.Camera>();

            // The parameter copies the camera's current local position, rotation and clip planes,
            // so the normal camera AI is seeded with the pose set in the scene.
            LittleEmpire2.GameLogic.Camera.NormalCamAIParam camPRY = new LittleEmpire2.GameLogic.Camera.NormalCamAIParam();
            camPRY.CamPos = cam.transform.localPosition;
            camPRY.CamRot = cam.transform.localRotation;
            camPRY.CamNear = App.Instance.LogicSceneMgr.GameCamera.UnityCamera.nearClipPlane;
            camPRY.CamFar = App.Instance.LogicSceneMgr.GameCamera.UnityCamera.farClipPlane;
            App.Instance.LogicSceneMgr.GameCamera.ActiveCameraAI(LittleEmpire2.GameLogic.Camera.CamAID.NormalCamAID, camPRY);
            App.Instance.LogicSceneMgr.GameCamera.UpdateCameraAI(LittleEmpire2.GameLogic.Camera.CamAID.NormalCamAID, camPRY);
        }


        public override void Update()
        {
        }

        /// <summary>
        /// Only the UI is torn down here; the operation manager stays set until another state's
        /// Enter replaces it.
        /// </summary>
        public override void Exit()
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.BattleMain, false);
        }

        public override void OnGUI()
        {

        }
    }
}
