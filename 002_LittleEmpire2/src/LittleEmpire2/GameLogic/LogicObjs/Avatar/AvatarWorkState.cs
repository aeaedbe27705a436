/*
 * Work state for an avatar: on entry it loops the "work" animation, and each update pins the
 * avatar next to a building and turns it to 90 degrees about the vertical axis.
 */
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs.Avatar
{
    public class AvatarWorkState : LogicObjState
    {
        public AvatarWorkState(int state, LogicObjStateMgr mgr)
            : base(state, mgr)
        {
        }

        public override void Enter()
        {
            //动画播放
            stateMgr.logicObj.DisplayObject.animation.Play("work");
            stateMgr.logicObj.DisplayObject.animation.wrapMode = WrapMode.Loop;
        }

        public override void Update()
        {
            // The building is the logic object held by the avatar's data component; its position
            // and footprint come from that object's building data component.
            AvatarDataComp p = stateMgr.logicObj.GetComp(LogicObjCompID.AvatarData) as AvatarDataComp;
            Vector3 pos = p.mLogicObj.DisplayObject.transform.position;

            LittleEmpire2.GameLogic.LogicObjs.Building.SampleBuildingDataComp c = p.mLogicObj.GetComp(LogicObjCompID.BuildingData) as LittleEmpire2.GameLogic.LogicObjs.Building.SampleBuildingDataComp;

            int width = c.bWidth;
            int length = c.bHeight;
            // Integer division is used: for width 3 and length 4 the avatar stands 2 units lower
            // in x and 3 higher in z than the building.
            stateMgr.logicObj.DisplayObject.transform.position = new Vector3(pos.x - width / 2 - 1, pos.y, pos.z + length / 2 + 1);

            stateMgr.logicObj.DisplayObject.transform.rotation = Quaternion.Euler(0, 90, 0);
        }

        public override void Exit()
        {
        }
    }
}
