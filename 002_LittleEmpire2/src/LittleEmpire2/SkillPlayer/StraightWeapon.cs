/*
 * Flight path for a weapon that travels in a straight line from its spawn point to the target,
 * holding the spawn's height, over term seconds. StartInternal fixes the timing and height before
 * the base call records both end objects. UpdatePosition then interpolates between them each
 * frame.
 */
using com.zenmera.highlordserver.proto.config;

namespace LittleEmpire2.SkillPlayer
{
    class StraightWeapon : WeaponUpdator
    {
        private float currentX;
        private float currentY;
        private float targetX;
        private float targetY;

        private bool b = false;
        private float _term;
        protected float weaponStartZ = 0.5f;
        protected float weaponBodyZ = 0.7f;

        public override void StartInternal(UnityEngine.GameObject startObject, UnityEngine.GameObject targetObject, PBSkillConf skill)
        {
            float xx = startObject.transform.position.x - startObject.transform.position.x;
            float yy = startObject.transform.position.x - startObject.transform.position.x;
            xx = 6; //不用攻击距离，飞行长度固定即可，要不近距离很慢。
            yy = 0;
            this.flightSpeed = skill.weaponSpeed;
            if (this.flightSpeed > 0)
            {
                // term is 6 / weaponSpeed, then clamped to the range 0.2 to 3 s. A speed of 10
                // gives 0.6; a speed of 1 gives 6, clamped to 3; a speed of 60 gives 0.1, raised
                // to 0.2. With a speed of 0 or less, term keeps its earlier value (0 on a new
                // object), which becomes 0.2.
                this.term = Length(xx, yy)/this.flightSpeed;
            }

            if (this.term < 0.2f)
            {
                this.term = 0.2f;
            }
            else if(term > 3)
            {
                this.term = 3;
            }
      
            this.xStep = xx/this.term;
            this.yStep = yy/this.term;
            // Keeps the spawn height for the whole flight.
            this.weaponBodyZ = startObject.transform.position.y;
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
            this.FlyPosition = this._term/this.term;

            // Linear interpolation: at a FlyPosition of 0.25 the weapon is a quarter of the way
            // from spawn to target. Past 1 it carries on beyond the target.
            float xx = this.currentX + this.FlyPosition*(this.targetX - this.currentX);
            float yy = this.currentY + this.FlyPosition*(this.targetY - this.currentY);
            float zz = this.weaponBodyZ;
            return new UnityEngine.Vector3(xx, zz, yy);
        }

        public override UnityEngine.Vector3 GetTargetPosition()
        {
            // Only the first call gets the target point at height weaponStartZ; every later call
            // gets Vector3.down.
            if (b)
            {
                return UnityEngine.Vector3.down;
            }
            b = true;
            return new UnityEngine.Vector3(this.targetX, this.weaponStartZ, this.targetY);
        }

        public override UnityEngine.Vector3 GetDirection()
        {
            // Horizontal only, so the weapon never tilts while it turns to face its flight.
            return new UnityEngine.Vector3(this.targetX - this.currentX, 0, this.targetY - this.currentY);
        }
    }
}
