/*
 * Moves a lobbed projectile for WeaponUpdator. StartInternal sets the flight time term and gravity
 * from the skill config and picks a landing height from the hit bone. InitiateInternal records the
 * start and end x/z and solves for the vertical launch speed. Each UpdatePosition call then moves
 * linearly across the ground while height follows a constant-gravity parabola. GetDirection
 * reports the last step's displacement.
 */
using System;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic;
using UnityEngine;
using com.zenmera.highlordserver.proto.config;

namespace LittleEmpire2.SkillPlayer
{
    class GravityWeapon : WeaponUpdator
    {
        #region runtime variable 

        private float m_PosX;
        private float m_PosZ;

        private float m_TargetPosX;
        private float m_TargetPosZ;

        private float m_Vy;
        private float m_height;

        private float m_OffsetHeight;

        private float m_Gravity = -5f;
        private Vector3 m_lastPos;

        private Vector3 m_Direction = Vector3.forward;

        private float m_curTime;

        #endregion

        protected float m_resHeight = 0.7f;


        public GravityWeapon()
        {

        }

        public override void StartInternal(GameObject from, GameObject to, PBSkillConf pbskillconf)
        {
            float deltaX = from.transform.position.x - from.transform.position.x;
            float deltaZ = from.transform.position.x - from.transform.position.x;
            deltaX = 6;
            deltaZ = 0;
            flightSpeed = pbskillconf.weaponSpeed;
            // The config value is negated, so a positive gravity setting pulls the projectile
            // downward.
            m_Gravity = -pbskillconf.gravity;
            //实时计算路线，自动根据速度计算过程需要的时间
            if (flightSpeed > 0)
            {
                term = Length(deltaX, deltaZ) / flightSpeed;
            }
            // Flight time is kept between 0.2 and 3 seconds.
            if (term < 0.2f)
            {
                term = 0.2f;
            }
            else if (term > 3)
            {
                term = 3;
            }
            xStep = deltaX / term;
            yStep = deltaZ / term;

            // The arc starts at the launcher's current height.
            m_resHeight = from.transform.position.y;

            if (pbskillconf.hitBone.Equals("Chest"))
            {
                m_OffsetHeight = 0.5f;
            }
            else if (pbskillconf.hitBone.Equals("Head"))
            {
                m_OffsetHeight = 1;

            }
            else if (pbskillconf.hitBone.Equals("Ground"))
            {
                m_OffsetHeight = 0;
                
            }

            base.StartInternal(from, to, pbskillconf);
        }

        protected override void InitiateInternal()
        {
			m_PosX = target.transform.position.x;
            m_PosZ = target.transform.position.z;
            m_TargetPosX = targetObj.transform.position.x;
            m_TargetPosZ = targetObj.transform.position.z;
            float length = Vector2.Distance(new Vector2(m_PosX, m_PosZ), new Vector2(m_TargetPosX, m_TargetPosZ));
            m_height = length/term;
            
            // Solves y(term) = m_OffsetHeight for y(t) = m_resHeight + m_Vy*t + 0.5*g*t². Example:
            // offset 0.5, start 0.7, g -5, term 1 gives m_Vy = (0.5 - 0.7 + 2.5) / 1 = 2.3, and
            // y(1) = 0.7 + 2.3 - 2.5 = 0.5.
            m_Vy = (m_OffsetHeight - m_resHeight - 0.5f*m_Gravity*term*term) / term;
            // Seeds the previous position so the first direction is measured from the launch
            // point.
            m_lastPos = new Vector3(m_PosX, m_resHeight, m_PosZ);
            m_curTime = 0;
            FlyPosition = 0;
        }

        #region public method

        public override Vector3 UpdatePosition(float tslf)
        {
            m_curTime += tslf;
            
            FlyPosition = m_curTime/term;

            // Vector2.Lerp clamps its fraction to 1, so ground movement stops at the target while
            // the height formula keeps falling after term.
            Vector2 target = Vector2.Lerp(new Vector2(m_PosX, m_PosZ), new Vector2(m_TargetPosX, m_TargetPosZ), FlyPosition);

            float curPosX = target.x;
            float curPosZ = target.y;
            float curPosY = m_resHeight + m_Vy * m_curTime + 0.5f * m_Gravity * m_curTime * m_curTime;

            Vector3 curPos = new Vector3(curPosX, curPosY, curPosZ);
            m_Direction = curPos - m_lastPos;
            m_lastPos = curPos;

            return curPos;
        }

        /// <summary>
        /// Becomes true only once elapsed time strictly exceeds term.
        /// </summary>
        public bool IsHitTarget()
        {   
            return m_curTime > term;
        }
		
		public override Vector3 GetTargetPosition ()
		{
			// The target height returned here is the launch height, not the landing offset used by
			// the arc.
			return new Vector3(m_TargetPosX,m_resHeight,m_TargetPosZ);
		}
        public override Vector3 GetDirection()
        {
            return m_Direction;
        }

        #endregion
    }
}
