/*
 * Component holding only a public, settable LogicObj reference, mLogicObj.
 */
using UnityEngine; 

namespace LittleEmpire2.GameLogic.LogicObjs.Avatar
{
    public class AvatarDataComp : LogicObjComp
    {
        public LogicObj mLogicObj;

        public AvatarDataComp()
            : base()
        {
        }
    }
}
