/*
 * Drives a building while the player confirms where to place it. A floating menu with an OK button
 * follows the building on screen, the ground under it is highlighted, and the selection and
 * colour-pulse effects run. Enter creates or reuses the menu, hands it to the BuildingMenuCreate
 * frame, positions it, turns on the effects and asks the pathfinding component to refresh. Update
 * keeps the menu over the building and shows it only once the camera is no longer moving on its
 * own. If camMoved is set, it then pans the camera onto the building. Exit hides the menu, ground
 * and effects, and Release destroys the menu.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.Camera;
using Assets.Scripts.GameLogic.LogicObjs.Building;

namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    /// <summary>
    /// 建筑物创建状态(进入游戏时, 或者游戏过程中确认"创建"建筑物时中调用)
    /// </summary>
    public class SampleBuildingCreatingState : LogicObjState
    {
        /// <summary>
        /// Outside code sets this to ask for a single camera pan, and Update clears it after
        /// panning.
        /// </summary>
        public bool camMoved = false;
        public SampleBuildingCreatingState(int id, LogicObjStateMgr mgr) : base(id, mgr)
        {

        }

        private GameObject menu = null;
        private SampleBuildingDataComp dataComp = null;


        private bool btnFlag = false;
        /// <summary>
        /// Setting this picks ground flag 1 for true or 2 for false and copies the value onto the
        /// OK button's mbOk. Enter must have run first, because it sets dataComp and btnOk.
        /// </summary>
        public bool BtnFlag
        {
            get
            {
                return btnFlag;
            }
            set
            {
                btnFlag = value;
                dataComp.ShowGround(btnFlag ? 1 : 2);
                btnOk.mbOk = value;
            }
        }

        UIButton btnOk;
        UnityEngine.Camera cam;
        Transform pos;
        public override void Enter()
        {
            Logger.Log("Building Creating state");
            // 创建菜单按钮界面
            if (menu == null)
            {
                // The menu is created once per state object and reused on later entries. It starts
                // hidden, and Update shows it.
                menu = GameObject.Instantiate(Resources.Load("BuildingMenuCreate")) as GameObject;
            }
            menu.SetActive(false);

            Transform tzRunMenu = menu.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonCreateOk");
            if (tzRunMenu != null)
            {
                btnOk = tzRunMenu.gameObject.GetComponent<UIButton>();
            }


            // 打开UI对应的构件
            dataComp = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
            // Flag 1 makes the ground effect use its change texture.
            dataComp.ShowGround(1);

            BuildingMenuCreateFrame menuFrame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.BuildingMenuCreate) as BuildingMenuCreateFrame;
            menuFrame.bldgGameObj = stateMgr.logicObj;
            menuFrame.bIsTempMode = false;
            menuFrame.gameObject = menu;

            cam = menu.transform.FindChild("Camera").camera;
            pos = menu.transform.FindChild("Camera/Anchor/Panel/MenuPos");
            if (pos != null)
            {
                Vector3 wPos = stateMgr.logicObj.DisplayObject.transform.position;
                Vector3 sPos = App.Instance.LogicSceneMgr.GameCamera.UnityCamera.WorldToScreenPoint(wPos);
                // Maps the building's world position to the screen with the game camera, then back
                // into the menu camera's space, so the UI sits over the building.
                pos.position = cam.ScreenToWorldPoint(sPos);
            }

            // 特效

            SampleBuildingSelectEffectComp effectComp = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingSelectEffect) as SampleBuildingSelectEffectComp;
            if (effectComp != null)
            {
                effectComp.enabled = true;
            }
            SampleBuildingClrEffectComp clrComp = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingClrEffect) as SampleBuildingClrEffectComp;
            if (clrComp != null)
            {
                clrComp.enabled = true;
            }

            // 刷新寻路
            BuildingAStar aStarComp = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingAStar) as BuildingAStar;
            if (aStarComp != null)
            {
                aStarComp.RequestRefresh();
            }

        }

        private void MoveCamToCreatingBuilding()
        {
            GameCamera camera = App.Instance.LogicSceneMgr.GameCamera;
            UnityEngine.Ray ray = new Ray(camera.UnityCamera.transform.position, camera.UnityCamera.transform.forward); // 屏幕中心
            Vector3 center = App.Instance.LogicSceneMgr.GetTerrainInsect(ray);
            Vector3 cur = stateMgr.logicObj.DisplayObject.transform.position;
            // Offset on the ground plane from the screen-centre point to the building. A building
            // at (12,0,5) with the centre at (10,0,9) gives (2,-4).
            Vector2 offSetTarget = new Vector2(cur.x - center.x, cur.z - center.z);
            NormalCamAI mng = (NormalCamAI)App.Instance.LogicSceneMgr.GameCamera.CurCameraAI;
            mng.AutoMoveCam(offSetTarget);
        }

        public override void Exit()
        {
            dataComp.HideGround();

            SampleBuildingSelectEffectComp effectComp = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingSelectEffect) as SampleBuildingSelectEffectComp;
            if (effectComp != null)
            {
                effectComp.enabled = false;
            }
            SampleBuildingClrEffectComp clrComp = stateMgr.logicObj.GetComp(LogicObjCompID.BuildingClrEffect) as SampleBuildingClrEffectComp;
            if (clrComp != null)
            {
                clrComp.enabled = false;
            }

            if (menu != null)
            {
                menu.SetActive(false);
            }
        }

        public override void Update()
        {
            Vector3 wPos = stateMgr.logicObj.DisplayObject.transform.position;
            Vector3 sPos = App.Instance.LogicSceneMgr.GameCamera.UnityCamera.WorldToScreenPoint(wPos);
            // With z at 0, the mapped point lies at the menu camera's own depth.
            sPos.z = 0;

            if (menu != null)
            {
                if (pos != null)
                {
                    pos.position = cam.ScreenToWorldPoint(sPos);
                }
                NormalCamAI mng = App.Instance.LogicSceneMgr.GameCamera.CurCameraAI as NormalCamAI;
                // The menu stays hidden while _autoMoveCam is set. This expects the current camera
                // AI to be a NormalCamAI.
                if (!mng._autoMoveCam)
                {
                    menu.SetActive(true);
                    if (camMoved)
                    {
                        MoveCamToCreatingBuilding();
                        camMoved = false;
                    }
                }
            }
        }

        public override void Release()
        {
            if (menu != null)
            {
                // Release is the only place the menu instance is destroyed. Exit only hides it.
                GameObject.Destroy(menu);
                menu = null;
            }
        }
    }
}
