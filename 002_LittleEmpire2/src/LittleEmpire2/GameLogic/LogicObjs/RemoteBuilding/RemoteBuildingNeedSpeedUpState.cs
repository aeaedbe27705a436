/*
 * State shown while a remote building waits for a speed-up. On construction it creates a hidden
 * copy of the HelpSpeedUpUI resource. On entry it places that copy at the building, turns it to
 * face along the camera's forward direction, shows it and hands the building to the HelpSpeedUp
 * frame. Exit hides the copy and Release destroys it.
 */
using System;
using UnityEngine;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.LogicObjs.Terrain;

namespace LittleEmpire2.GameLogic.LogicObjs.RemoteBuilding
{
    public class RemoteBuildingNeedSpeedUpState : LogicObjState
    {
        private GameObject prefab;

        public RemoteBuildingNeedSpeedUpState(int id, LogicObjStateMgr belongTo)
            : base(id, belongTo)
        {
            if (prefab == null)
            {
                prefab = UnityEngine.Object.Instantiate(Resources.Load("HelpSpeedUpUI")) as GameObject;
                prefab.SetActive(false);
            }
        }

        public override void Enter()
        {
            Logger.Log("remote building need speedup state");

            Vector3 pos = stateMgr.logicObj.transform.position;

            HelpSpeedUpFrame ui = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.HelpSpeedUp) as HelpSpeedUpFrame;

            ui.obj = stateMgr.logicObj;
            prefab.transform.position = pos;
            // Copying the camera's forward vector makes the marker face the same way as the view.
            prefab.transform.forward = App.Instance.LogicSceneMgr.GameCamera.UnityCamera.transform.forward;
            prefab.SetActive(true);
        }

        public override void Exit()
        {
            if(prefab != null)
            {
                prefab.SetActive(false);
            }
        }

        public override void Update()
        {

        }

        public override void Release()
        {
            if(prefab != null)
            {
                UnityEngine.Object.Destroy(prefab);
                prefab = null;
            }
         }
    }
}
