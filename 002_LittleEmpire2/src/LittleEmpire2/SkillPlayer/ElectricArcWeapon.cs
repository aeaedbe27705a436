/*
 * Times an arc weapon for WeaponUpdator. StartInternal works out the flight time term from
 * weaponSpeed and picks a height offset from the configured hit bone. InitiateInternal records the
 * x/z positions of target and targetObj. UpdatePosition only advances FlyPosition as elapsed time
 * over term and returns the zero vector, while GetTargetPosition and GetDirection are built from
 * the recorded positions.
 */
using System;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic;
using UnityEngine;
using com.zenmera.highlordserver.proto.config;

namespace LittleEmpire2.SkillPlayer
{
    class ElectricArcWeapon : WeaponUpdator
    {
        #region 配置

        protected float m_height = 0.5f;
        protected float m_resHeight = 0.7f;

        #endregion

        #region 运行时变量

        private float m_CurPosX;

        private float m_CurPosZ;
        private float m_TargetPosX;
        private float m_targetPosZ;

        private bool isInit = false;

        private float m_curTime;

        private float m_OffsetHeight;

        #endregion
        public ElectricArcWeapon()
        {
        }

        public override void StartInternal(GameObject from, GameObject to, PBSkillConf pbskillconf)
        {
            float deltaX = from.transform.position.x - from.transform.position.x;
            float deltaZ = from.transform.position.x - from.transform.position.x;
            // The distance used for timing is a fixed 6 along x, not the distance between the two
            // objects.
            deltaX = 6;
            deltaZ = 0;
            flightSpeed = pbskillconf.weaponSpeed;
            // If weaponSpeed is zero or negative, term keeps whatever value it already had.
            if (flightSpeed > 0)
            {
                term = Length(deltaX, deltaZ)/flightSpeed;
            }
            // Flight time is capped at 3 seconds; a computed term of 5 becomes 3.
            if (term > 3)
            {
                term = 3;
            }
            xStep = deltaX/term;
            yStep = deltaZ/term;

            m_resHeight = from.transform.position.y;

            // "Chest" gives 0.5, "Head" gives 1 and "Ground" gives 0; any other bone leaves the
            // offset unchanged, and a null hitBone throws.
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
            m_CurPosX = target.transform.position.x;
            m_CurPosZ = target.transform.position.z;
            m_TargetPosX = targetObj.transform.position.x;
            m_targetPosZ = targetObj.transform.position.z;

        }

        #region public method

        public override Vector3 UpdatePosition(float tslf)
        {
            m_curTime += tslf;

            // FlyPosition is not clamped, so it keeps growing past 1 after term has elapsed.
            FlyPosition = m_curTime / term;

            return Vector3.zero;
        }
        
        public override Vector3 GetTargetPosition()
        {
            // The returned height is the bone offset alone, not added to the target's own height.
            return new Vector3(m_TargetPosX, m_OffsetHeight, m_targetPosZ);
        }

        public override Vector3 GetDirection()
        {
            return new Vector3(m_TargetPosX - m_CurPosX, 0, m_targetPosZ - m_CurPosZ);
        }
        #endregion
    }
}
