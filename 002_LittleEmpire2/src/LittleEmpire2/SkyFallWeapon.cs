/*
 * Drops a strike from the weapon start point onto a ground target, for a WeaponAction.
 * InitiateInternal reads the target X and Z and fetches the start position on every call, tick or
 * not. UpdatePosition moves linearly across the ground while the height falls from the start
 * height to 0 as progress goes from 0 to 1.
 */
using UnityEngine;

using com.zenmera.highlordserver.proto.config;
using LittleEmpire2;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.LogicObjs.Terrain;
using VALRORIO.Actions;

namespace LittleEmpire2
{
    class SkyFallWeapon : WeaponUpdator
    {
        private float attackerStartPosX;
        private float attackerStartPosY;
        private float attackerStartPosZ;
        private float weaponTargetX;
        private float weaponTargetZ;
        private bool isFirstCallGetTargetPosition;

        public static float SPEED = 5;

        /// <summary>
        /// Height the strike starts falling from, the same 3 units the skill previewer's sky fall
        /// uses.
        /// </summary>
        public const float SKYFALL_HEIGHT = 3f;

        public override void InitiateInternal(bool isTick)
        {
            weaponTargetX = data.TargetWorldX;
            weaponTargetZ = data.TargetWorldZ;

            PBSkillConf skillConf = App.Instance.configMgr.GetSkillConf(data.Spell.configID);
            Vector3 startPos = App.Instance.LogicSceneMgr.GetWeaponStartPosition(data, skillConf);
            attackerStartPosX = startPos.x;
            attackerStartPosY = startPos.y;
            attackerStartPosZ = startPos.z;
        }

        public override Vector3 UpdatePosition()
        {
            float percent = data.Progress;

            float weaponX = attackerStartPosX + percent * (weaponTargetX - attackerStartPosX);
            float weaponZ = attackerStartPosZ + percent * (weaponTargetZ - attackerStartPosZ);
            // Height shrinks linearly to the ground: start height 3 and progress 0.5 give 1.5, and
            // progress 1 gives 0.
            float weaponY = attackerStartPosY * (1 - percent);

            Vector3 newPos = new Vector3(weaponX, weaponY, weaponZ);
            return newPos;
        }

        public override Vector3 GetTargetPosition()
        {
            // Returns the ground point as a world position.
            return new Vector3(weaponTargetX, 0, weaponTargetZ);
        }

        /// <summary>
        /// Flat heading from start to target with Y set to 0; it is not normalized, so its length
        /// is the ground distance.
        /// </summary>
        public override Vector3 GetDirection()
        {
            return new Vector3(weaponTargetX - attackerStartPosX, 0, weaponTargetZ - attackerStartPosZ);
        }
    }
}
