/*
 * Character state that, on entering, sets every Animation under the display object to loop, nested
 * ones included; Update and Exit are empty. Each instance registers an ImageBallArrive handler
 * when constructed, and that handler only casts the event.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    public class CharacterIdleState : LogicObjState
    {
        private GameObject imageBall;

        public CharacterIdleState(int state, LogicObjStateMgr logicObjStateMgr)
            : base(state, logicObjStateMgr)
        {            
            App.Instance.EventMgr.RegisterHandler("ImageBallArrive", ImageBallArrive);
        }

        public override void Enter()
        {          
            Animation[] anis = stateMgr.logicObj.DisplayObject.GetComponentsInChildren<Animation>();
            foreach (var a in anis)
            {
                // Component.animation returns the Animation on the same GameObject, here the one
                // just found.
                a.animation.wrapMode = WrapMode.Loop;
            }           
        }

        public override void Update()
        {

        }

        public override void Exit()
        {

        }

        public void ImageBallArrive(LittleEmpire2.GameLogic.GameEvent.Event evt)
        {
            NorGameEvent e = evt as NorGameEvent;
            
        }
    }
}
