/*
 * Base flight-path model for a thrown weapon. WeaponComp creates a subclass, calls StartInternal
 * once, then calls UpdatePosition and GetDirection every frame, and ends the flight when
 * FlyPosition passes 1. Subclasses set term and speed before calling this StartInternal, which
 * records the end objects and then runs InitiateInternal.
 */
using System;
using com.zenmera.highlordserver.proto.config;
using UnityEngine;

namespace LittleEmpire2.SkillPlayer
{
    public class WeaponUpdator
    {
        public float term;
        public float xStep;
        public float yStep;
        public float flightSpeed;

        public PBSkillConf skill;
        /// <summary>
        /// Holds the startObject argument, which WeaponComp passes in as the weapon itself.
        /// </summary>
        public GameObject target; //攻击者
        public GameObject targetObj; //被攻击者

        public float FlyPosition; //0 - 1，0表示出发点，1表示达到目标

        /// <summary>
        /// Euclidean length of (x, y); for example, (3, 4) gives 5.
        /// </summary>
        public static float Length(float x, float y)
        {
            return ((float)System.Math.Sqrt(x * x + y * y));
        }

        public virtual void StartInternal(GameObject startObject, GameObject target, PBSkillConf skill)
        {
            this.skill = skill;
            this.target = startObject;
            this.targetObj = target;
            InitiateInternal();
        }

        protected virtual void InitiateInternal()
        {
        }

        public virtual Vector3 UpdatePosition(float time)
        {
            return Vector3.zero;
        }

        public virtual Vector3 GetTargetPosition()
        {
            return Vector3.zero;
        }

        public virtual Vector3 GetDirection()
        {
            return Vector3.zero;
        }
    }
}
