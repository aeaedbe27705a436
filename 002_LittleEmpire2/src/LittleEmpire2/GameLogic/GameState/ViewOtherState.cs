/*
 * Shows another player's base. Enter installs an OtherViewOperationMgr and sets up the camera with
 * a UICamera limited to the BuildingMenu layer. It then builds one remote building for each entry
 * in the buildings data system and opens VisitUserMain. Exit closes that frame and clears the
 * scene's logic objects.
 */
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.Base.Util;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.LogicObjs.RemoteBuilding;

namespace LittleEmpire2.GameLogic.GameState
{
    public class ViewOtherState : GameState
    {
        public ViewOtherState(int iD) : base(iD) { }

        public override void Enter(GameStateParam param)
        {
            Logger.Log("ViewOthers State Begin...");
            OperationMgr idle = new OtherViewOperationMgr();
            App.Instance.LogicSceneMgr.SetOpMgr(idle);
            InitCam();
            InitBuilding();
            App.Instance.GUIFrameMgr.Active(GUIFrameID.VisitUserMain);
        }

        public override void Update()
        {
        }

        void InitBuilding()
        {
            DataSysBuildings buildings = App.Instance.DataSysMgr.GetDataSys(DataSysID.Buildings) as DataSysBuildings;
            DataSysFriends friends = App.Instance.DataSysMgr.GetDataSys(DataSysID.Friends) as DataSysFriends;
            DataSysLocalAccount account = App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount) as DataSysLocalAccount;
            // This is the current account's ID; it is used to check whether the account already
            // appears among a building's helpers.
            long accountId = account.GetLastLoginedAccountID();

            foreach (PBViewBuilding building in buildings.mThisBuildings)
            {
				// Each building gets a fresh GUID, and its data key goes into DataID while the
				// full record goes into the RemoteBuildingDataComp.
				LogicObj remote1 = LogicObjFactory.CreateRemoteBuilding(SysUtil.CreateGUID(), building.type, building.level);

                // The data's centerY maps to world Z, with Y at ground level, so a centre of (12,
                // 30) lands at (12, 0, 30).
                remote1.DisplayObject.transform.position = new UnityEngine.Vector3(building.centerX, 0, building.centerY);
                remote1.DataID = building.key; 
                RemoteBuildingDataComp comp1 = remote1.GetComp(LogicObjCompID.RemoteBuildingData) as RemoteBuildingDataComp;
                comp1.building = building;

                // This flag is cleared when this account is already in helpUers, and also when
                // friends.helpTimesRemain is nonzero.
                bool canBeHelp = true;
                foreach (long userId in building.helpUers)
                {
                    if (userId == accountId)
                    {
                        canBeHelp = false;
                        break;
                    }
                }
                if (friends.helpTimesRemain != 0)
                {
                    canBeHelp = false;
                }

                // Status 0, and any status other than 1, 2 or 4, gives RemoteBuildingNormal.
                // Statuses 1, 2 and 4 give state 16 only while canBeHelp holds. For example,
                // status 2 with the account not a helper and helpTimesRemain 0 gives state 16; the
                // same building with helpTimesRemain 1 stays normal.
                if (building.status == 0)
                {
					remote1.StateMgr.ChangeToState(LogicObjStateID.RemoteBuildingNormal);
                }
                else if (building.status == 1 && canBeHelp)
                {
					remote1.StateMgr.ChangeToState(16);
                }
                else if (building.status == 2 && canBeHelp)
                {
					remote1.StateMgr.ChangeToState(16);
                }
                else if (building.status == 4 && canBeHelp)
                {
                    remote1.StateMgr.ChangeToState(16);
				}else
				{
					remote1.StateMgr.ChangeToState(LogicObjStateID.RemoteBuildingNormal);
				}
            }
        }

        void InitCam()
        {
            UnityEngine.GameObject cam = UnityEngine.GameObject.Find("Main Camera");
			// The added UICamera receives events only from the BuildingMenu layer; if that layer
			// has index 8, the mask is 1 << 8 = 256.
			UICamera uicam = cam.AddComponent<UICamera>();
			int layer = UnityEngine.LayerMask.NameToLayer("BuildingMenu");
			uicam.eventReceiverMask = (UnityEngine.LayerMask)(1 << layer);
            App.Instance.LogicSceneMgr.GameCamera.UnityCamera = cam.GetComponent<UnityEngine.Camera>();

            // This is the same camera AI setup as the battle state: the current pose and clip
            // planes seed the normal camera AI.
            LittleEmpire2.GameLogic.Camera.NormalCamAIParam camPRY = new LittleEmpire2.GameLogic.Camera.NormalCamAIParam();
            camPRY.CamPos = cam.transform.localPosition;
            camPRY.CamRot = cam.transform.localRotation;
            camPRY.CamNear = App.Instance.LogicSceneMgr.GameCamera.UnityCamera.nearClipPlane;
            camPRY.CamFar = App.Instance.LogicSceneMgr.GameCamera.UnityCamera.farClipPlane;
            App.Instance.LogicSceneMgr.GameCamera.ActiveCameraAI(LittleEmpire2.GameLogic.Camera.CamAID.NormalCamAID, camPRY);
            App.Instance.LogicSceneMgr.GameCamera.UpdateCameraAI(LittleEmpire2.GameLogic.Camera.CamAID.NormalCamAID, camPRY);
        }

        public override void Exit()
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.VisitUserMain, false);
            // This runs after the frame is closed and clears the logic scene's objects on leaving
            // the visit.
            App.Instance.LogicSceneMgr.ClearLogicObjs(false);
        }
    }
}
