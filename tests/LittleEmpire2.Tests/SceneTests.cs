/*
 * Exercises the city scene in-process. City.Enter logs in through the client only when the game is
 * not already in the Building state with a scene object for server id 4, so tests share one city.
 * Each test then advances the game by calling PlayerLoop.Step. Non-public members of the camera
 * AI, the operation manager and the input manager are reached by reflection through Call, GetField
 * and Activator. Drag turns world points into screen points and dispatches the same press and drag
 * actions the input manager does, so placement code runs as on a real touch. Because the city is
 * shared, a test that adds an object removes it again, keeping the building count at four.
 */
using System;
using System.Collections.Generic;
using com.zenmera.highlordserver.proto.view;
using Assets.Scripts.GameLogic.LogicObjs.Avatar;
using LittleEmpire2;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.Base.InputManager;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace LittleEmpire2.Tests
{
    /// <summary>
    /// The city scene: the Building state entered after a login reply, as the login handler does it.
    /// </summary>
    [Collection("Program")]
    public class SceneTests
    {
        /// <summary>
        /// Building type id handed to the create operation for a gold mine.
        /// </summary>
        const int Goldmine = 10000002;

        [Fact]
        public void TheCityShowsEachBuildingAtItsPlaceAndTheResourceBarItsValues()
        {
            City.Enter();

            List<LogicObj> objs = App.Instance.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.BuildingType);
            DataSysBuildings builds = App.Instance.DataSysMgr.GetDataSys(DataSysID.Buildings) as DataSysBuildings;
            // A new account's city has four buildings, and the scene must hold exactly one
            // building object for each.
            Assert.Equal(4, builds.buildingList.Count);
            Assert.Equal(builds.buildingList.Count, objs.Count);
            foreach (PBViewBuilding v in builds.buildingList)
            {
                // Objects are matched by server key. Each must be loaded and stand at its centerX
                // and centerY, with the server's Y becoming the scene's Z on the ground plane.
                LogicObj obj = App.Instance.LogicSceneMgr.GetObjByServerId(v.key);
                Assert.NotNull(obj);
                Assert.True(obj.ResReady);
                Assert.Equal(new Vector3((float)v.centerX, 0, (float)v.centerY), obj.DisplayObject.transform.position);
                Assert.Equal(v.type, ((LittleEmpire2.GameLogic.LogicObjs.Building.SampleBuildingDataComp)obj.GetComp(LogicObjCompID.BuildingData)).viewData.type);
            }

            // The main screen's resource bar shows the city's level (counted from 1, as the other screens show it), gold and mojo.
            PBViewUser city = (App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser).user;
            // The server's level is shown plus one; for example, level 0 shows "1".
            Assert.Equal((city.level + 1).ToString(), GameObject.Find("MainUI/Camera/Panel/ResBar/Level").GetComponent<UILabel>().text);
            Assert.Equal(city.gold.ToString(), GameObject.Find("MainUI/Camera/Panel/ResBar/Gold").GetComponent<UILabel>().text);
            Assert.Equal(city.mojo.ToString(), GameObject.Find("MainUI/Camera/Panel/ResBar/Mojo").GetComponent<UILabel>().text);
        }

        [Fact]
        public void NormalCameraTakesItsParametersAndGlidesFrameByFrameToAPanTarget()
        {
            City.Enter();
            GameCamera camera = App.Instance.LogicSceneMgr.GameCamera;
            // A scripted move still running (the create state centres the camera on its building) ends first.
            for (int i = 0; i < 300 && (bool)camera.CurCameraAI.GetType().GetField("_autoMoveCam").GetValue(camera.CurCameraAI); i++)
            {
                PlayerLoop.Step(1f / 30f);
            }

            // The city camera's parameters, as BuildingState.InitCam hands them over.
            Vector3 start = new Vector3(-16f, 28f, -12f);
            Quaternion rotation = Quaternion.Euler(48f, 0, 0);
            // The parameter type is found by name in CameraAI's assembly and built with its
            // non-public constructor allowed, then its fields are set one by one.
            object param = Activator.CreateInstance(typeof(CameraAI).Assembly.GetType("LittleEmpire2.GameLogic.Camera.NormalCamAIParam"), true);
            param.GetType().GetField("CamPos").SetValue(param, start);
            param.GetType().GetField("CamRot").SetValue(param, rotation);
            param.GetType().GetField("CamNear").SetValue(param, 0.5f);
            param.GetType().GetField("CamFar").SetValue(param, 300f);
            camera.ActiveCameraAI(CamAID.NormalCamAID, (CameraAIParam)param);
            CameraAI ai = camera.CurCameraAI;
            Assert.Equal("NormalCamAI", ai.GetType().Name);
            // One frame after activation, the camera must already sit exactly at the given
            // position, rotation and far plane, with no easing.
            City.Frames(1);
            Assert.Equal(start, camera.Position);
            Assert.Equal(rotation, camera.Rotaion);
            Assert.Equal(300f, camera.UnityCamera.farClipPlane);

            // A one-finger drag pans by the ground distance dragged (BuildingOperationMgr.ExecuteMoveCam).
            Call(ai, "CamMove", new Vector2(4f, -2f));
            // The drag offset maps X to X and Y to Z, and the height is unchanged. Example: start
            // (-16, 28, -12) plus (4, -2) gives target (-12, 28, -14).
            Vector3 target = start + new Vector3(4f, 0, -2f);
            float last = Vector3.Distance(camera.Position, target);
            int frames = 0;
            // The loop ends only on exact equality, so the easing must land exactly on the target;
            // 300 frames is the cap.
            while (camera.Position != target && frames < 300)
            {
                // The game's clock (App.Clock) reads the wall clock, so frames take their time.
                System.Threading.Thread.Sleep(10);
                PlayerLoop.Step(1f / 30f);
                float now = Vector3.Distance(camera.Position, target);
                // The distance must strictly shrink on every frame, so neither overshoot nor a
                // stalled frame passes.
                Assert.True(now < last, "the camera moves toward the target every frame");
                last = now;
                frames++;
            }
            Assert.Equal(target, camera.Position);
            Assert.True(frames > 3, "the pan is eased over frames, not a jump");
            Assert.Equal(rotation, camera.Rotaion);
        }

        [Fact]
        public void CreateBuildingOperationPlacesTheBuildingOnAFreePlaceAndRefusesATakenOne()
        {
            City.Enter();
            BuildingState state = Assert.IsType<BuildingState>(App.Instance.GameStateMgr.CurrentState);
            // Starts placing a gold mine. The operation manager becomes a CreateBuildingOperation,
            // whose createdBuilding field holds the preview object read below.
            state.ToCreateBuildingOperation(Goldmine);
            City.Frames(2);

            object op = App.Instance.LogicSceneMgr.OpMgr;
            Assert.Equal("CreateBuildingOperation", op.GetType().Name);
            LogicObj created = (LogicObj)op.GetType().GetField("createdBuilding").GetValue(op);
            Vector3 place = created.DisplayObject.transform.position;
            Assert.NotEqual(Vector3.zero, place);
            Assert.False(App.Instance.LogicSceneMgr.IsForbidenBuild(place, created));
            // The OK button's mbOk flag mirrors whether the current place is allowed.
            UIButton ok = City.CreateOkButton();
            Assert.True(ok.mbOk);

            // Drag it onto the castle: the place is refused.
            Vector3 castle = App.Instance.LogicSceneMgr.GetObjByServerId(1).DisplayObject.transform.position;
            // The finger lands inside a grid cell; the building snaps to the cell's corner.
            Vector3 inCell = new Vector3(-0.5f, 0, 0.5f);
            City.Drag(place, castle + inCell);
            // The finger lands at castle plus (-0.5, 0, 0.5), yet the building ends at the
            // castle's own X and Z, so snapping dropped the in-cell offset.
            Assert.Equal(new Vector2(castle.x, castle.z), Ground(created));
            Assert.False(ok.mbOk);

            // And back onto the free place: taken again.
            City.Drag(castle, place + inCell);
            Assert.Equal(new Vector2(place.x, place.z), Ground(created));
            Assert.True(ok.mbOk);

            // Cancel, as the create menu's cancel button does.
            state.ToNormalOperation();
            // The preview object is destroyed by its unit id, and the count check confirms the
            // city is back to its four buildings for later tests.
            App.Instance.LogicSceneMgr.DestroyLogicObj(created.UnitID);
            City.Frames(2);
            Assert.Equal(4, App.Instance.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.BuildingType).Count);
        }

        [Fact]
        public void APathOnTheBuildingGridGoesRoundABuilding()
        {
            City.Enter();
            // The castle (4 x 4 at -10, 10) blocks the grid under its collider, 3.2 x 3.2.
            Rect castle = new Rect(-11.5f, 8.5f, 3f, 3f);

            // A soldier walks as AvatarFollowBuildingState sends it: Seeker + AvatarAI on its model.
            GameObject soldier = new GameObject("soldier");
            // Start and target both lie on X = -10, five units on either side of the castle, so
            // the straight line between them crosses it.
            soldier.transform.position = new Vector3(-10f, 0, 5f);
            soldier.AddComponent<Seeker>();
            AvatarAI ai = soldier.AddComponent<AvatarAI>();
            ai.AgentObject = soldier;
            ai.enabled = true;
            Vector3 target = new Vector3(-10f, 0, 15f);
            ai.SearchPath(target);

            bool detoured = false;
            // Each frame steps 0.1 seconds, up to 400 frames (40 seconds of game time). The walk
            // stops once the soldier is within 0.6 of the target.
            for (int frame = 0; frame < 400 && Vector3.Distance(soldier.transform.position, target) > 0.6f; frame++)
            {
                PlayerLoop.Step(0.1f);
                Vector3 p = soldier.transform.position;
                Assert.False(castle.Contains(new Vector2(p.x, p.z)), "the soldier walks through the castle at " + p);
                // A detour means that on some frame X strayed more than 1.5 from -10, so the
                // soldier went round the castle rather than straight through.
                detoured |= Mathf.Abs(p.x + 10f) > 1.5f;
            }
            Assert.True(Vector3.Distance(soldier.transform.position, target) <= 0.6f, "the soldier reaches the other side, at " + soldier.transform.position);
            Assert.True(detoured);
            // Removes the helper object so it does not stay in the shared scene.
            UnityEngine.Object.Destroy(soldier);
        }

        static Vector2 Ground(LogicObj obj)
        {
            Vector3 p = obj.DisplayObject.transform.position;
            return new Vector2(p.x, p.z);
        }

        static object Call(object target, string method, params object[] args)
        {
            // Looks the method up by name only, public or not, so an overloaded name throws an
            // ambiguity error and a missing one leaves a null to invoke.
            return target.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).Invoke(target, args);
        }

        /// <summary>
        /// A new account's city (the stand-in's data/city.json: castle, gold mine, residence and
        /// temple), entered through the login as the player does, with the shipped level and config.
        /// </summary>
        static class City
        {
            public static void Enter()
            {
                // Logs in again only when the current state is not Building or the scene has no
                // object for server id 4. Ten frames then let a fresh or reused city settle.
                if (!(App.Instance?.GameStateMgr?.CurrentState is BuildingState) || App.Instance.LogicSceneMgr.GetObjByServerId(4) == null)
                {
                    Program.ToCity();
                }
                Frames(10);
                Assert.IsType<BuildingState>(App.Instance.GameStateMgr.CurrentState);
            }

            public static void Frames(int count)
            {
                for (int i = 0; i < count; i++)
                {
                    PlayerLoop.Step(1f / 30f);
                }
            }

            public static UIButton CreateOkButton()
            {
                // Searches every active UIButton by name and returns null while the create menu's
                // OK button is not shown.
                foreach (UIButton b in UnityEngine.Object.FindObjectsOfType<UIButton>())
                {
                    if (b.name == "ButtonCreateOk")
                    {
                        return b;
                    }
                }
                return null;
            }

            /// <summary>
            /// A finger pressed on `from` and dragged to `to`, handed to the input listeners as
            /// InputMgr hands them the touches it reads.
            /// </summary>
            public static void Drag(Vector3 from, Vector3 to)
            {
                UnityEngine.Camera camera = App.Instance.LogicSceneMgr.GameCamera.UnityCamera;
                // World points become screen points; the casts to Vector2 below drop the depth.
                Vector3 a = camera.WorldToScreenPoint(from);
                Vector3 b = camera.WorldToScreenPoint(to);
                // Sequence as the input manager reports a drag: press at the start, a drag event
                // at the start and at the end, then the drag exit at the end.
                Dispatch("IA_OnePointPress", "startPosition", (Vector2)a);
                Dispatch("IA_OnePointDrag", "position", (Vector2)a);
                Dispatch("IA_OnePointDrag", "position", (Vector2)b);
                Dispatch("IA_OnePointDragExit", "position", (Vector2)b);
            }

            static void Dispatch(string actionType, string positionField, Vector2 position)
            {
                // The action class is found by name in InputMgr's assembly and built with its
                // non-public constructor. The named position field is set, and the input manager's
                // non-public Dispatch hands the action to its listeners.
                Type type = typeof(InputMgr).Assembly.GetType("LittleEmpire2.Base.InputManager." + actionType);
                object action = Activator.CreateInstance(type, true);
                type.GetField(positionField).SetValue(action, position);
                Call(App.Instance.InputMgr, "Dispatch", action);
            }
        }
    }
}
