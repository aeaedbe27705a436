/*
 * Base for weapon motion models: Initiate stores the WeaponAction and runs the first setup with
 * isTick false, and subclasses then supply position, target and direction from that action.
 */
using UnityEngine;

using com.zenmera.highlordserver.proto.config;
using LittleEmpire2;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.LogicObjs.Terrain;
using VALRORIO.Actions;

namespace LittleEmpire2
{
    public abstract class WeaponUpdator
    {
        internal WeaponAction data;

        public void Initiate(WeaponAction weaponData)
        {
            this.data = weaponData;
            InitiateInternal(false);
        }

        public abstract void InitiateInternal(bool isTick);

        public abstract Vector3 UpdatePosition();

        public abstract Vector3 GetTargetPosition();

        public abstract Vector3 GetDirection();
    }
}
