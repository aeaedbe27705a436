/*
 * Flight path for a weapon that drops vertically onto its target. It stays at the target's x and z
 * and falls from height startHigh to the ground over term seconds. WeaponComp calls StartInternal
 * once and then UpdatePosition every frame.
 */
using com.zenmera.highlordserver.proto.config;
using UnityEngine;

namespace LittleEmpire2.SkillPlayer
{
    class SkyFallWeapon : WeaponUpdator
    {
        private float currentX;
        private float currentY;
        private float targetX;
        private float targetY;

        private bool b = false;
        private float _term;
        private float startHigh = 3;

        public override void StartInternal(UnityEngine.GameObject startObject, UnityEngine.GameObject targetObject, 
            PBSkillConf skill)
        {
			this.flightSpeed = skill.weaponSpeed;
			// The weapon falls 3 units at weaponSpeed units per second; a speed of 6 gives a term
			// of 0.5 s.
			this.term = startHigh / flightSpeed;
            base.StartInternal(startObject, targetObject, skill);
        }

        protected override void InitiateInternal()
        {
            this.currentX = this.target.transform.position.x;
            this.currentY = this.target.transform.position.z;
            this.targetX = this.targetObj.transform.position.x;
            this.targetY = this.targetObj.transform.position.z;
        }

        public override UnityEngine.Vector3 UpdatePosition(float time)
        {
            this._term += time;
			this.FlyPosition = this._term / this.term;

            float xx = this.targetX;
            float yy = this.targetY;
            // A FlyPosition of 0.5 gives a height of 1.5. The last frame can land slightly below
            // ground, because WeaponComp stops the flight only after progress passes 1.
            float zz = startHigh * (1-this.FlyPosition); //修正高度
			return new UnityEngine.Vector3(xx, zz, yy);
        }

        public override UnityEngine.Vector3 GetTargetPosition()
        {
            UnityEngine.Vector3 position = new UnityEngine.Vector3(this.targetX, 0, this.targetY);
            // Returns a difference vector from the raised spawn point to the target's ground
            // point, not a world position.
            return position - new UnityEngine.Vector3(this.currentX, startHigh, this.currentY);
        }

        public override UnityEngine.Vector3 GetDirection()
        {
            UnityEngine.Vector3 position = new UnityEngine.Vector3(this.targetX, 0, this.targetY);
            return position - new UnityEngine.Vector3(this.currentX, 0, this.currentY); 
        }
    }
}
