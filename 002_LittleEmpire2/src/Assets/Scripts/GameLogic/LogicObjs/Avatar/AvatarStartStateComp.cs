/*
 * One-shot component: its first Update call switches the owner's state machine to the configured
 * state, then removes itself so it never runs again.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;

namespace Assets.Scripts.GameLogic.LogicObjs.Avatar
{
	internal class AvatarStartStateComp : LogicObjComp
    { 
		public int state = 0;
		
		public AvatarStartStateComp() : base()
        {
            
        }
		
        void Update()
        {
			Owner.StateMgr.ChangeToState(state);
			
			Owner.RemoveComp(CompID);
        }
    }
}
