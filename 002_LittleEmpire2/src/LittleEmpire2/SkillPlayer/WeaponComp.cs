/*
 * Drives one thrown weapon object. InitWeapon picks a WeaponUpdator by path type and starts it;
 * Update then moves and turns the weapon each frame from that updator. When progress passes 1, the
 * weapon applies its hit and end effects to the target and destroys itself. Electric-arc weapons
 * are not moved; instead, an ElectricArcPlayer on the same object, if one exists, is pointed at
 * the target.
 */
using System;
using com.zenmera.highlordserver.proto.config;
using UnityEngine;

namespace LittleEmpire2.SkillPlayer
{
    public class WeaponComp : UnityEngine.MonoBehaviour
    {

        public enum WeaponFlyPathType //武器的飞行路线
        {
            straight = 1, //直线
            gravity = 2, //抛物线
            skyFall = 3, //落雷
            electricArc = 4, //电弧
        }

        public WeaponUpdator positionUpdator;
        private PBSkillConf skillConf;
        private GameObject targetObj;
        private WeaponFlyPathType weaponType;


        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            if (null != positionUpdator)
            {
                UnityEngine.Vector3 pos = positionUpdator.UpdatePosition(Time.deltaTime);
                // Arc weapons keep their spawn position; only the end check below applies to them.
                if (weaponType != WeaponFlyPathType.electricArc) //非电弧武器
                {
                    this.transform.position = pos;
                    this.transform.rotation = Quaternion.LookRotation(positionUpdator.GetDirection());
                }
                // Hit effects fire once, on the first frame past the end of the flight.
                if (positionUpdator.FlyPosition > 1) //飞行时间结束
                {
                    LaunchEndEffect();
                    positionUpdator = null;
                    Destroy(gameObject);
                }
            }
        }

        /// <summary>
        /// 初始化武器.
        /// </summary>
        /// <param name="startObject"></param>
        /// <param name="skill"></param>
        /// <param name="path"></param>
        public void InitWeapon(GameObject startObject,PBSkillConf skill, WeaponFlyPathType path)
        {
            // startObject is the object the weapon flies to and hits. It must be set, along with
            // skillConf, before GetTargetPosition runs in the arc branch.
            this.skillConf = skill;
            this.targetObj = startObject;
            this.weaponType = path;
            if (path == WeaponFlyPathType.gravity)
            {
                positionUpdator = new GravityWeapon();
            }
            else if (path == WeaponFlyPathType.straight)
            {
                positionUpdator = new StraightWeapon();
            }
            else if (path == WeaponFlyPathType.skyFall)
            {
                positionUpdator = new SkyFallWeapon();
            }
            else if (weaponType == WeaponFlyPathType.electricArc)
            {
                positionUpdator = new ElectricArcWeapon();
                ElectricArcPlayer electricArcPlayer = this.GetComponent<ElectricArcPlayer>();
                if(null != electricArcPlayer)
                {
                    electricArcPlayer.LaunchElectricArc(GetTargetPosition());
                }
            }

            // The updator's start is this weapon object and its end is the target.
            positionUpdator.StartInternal(this.gameObject, targetObj, skillConf);
        }

        //计算武器的目标位置.
        /// <summary>
        /// Return the target position of the weapon.
        /// </summary>
        /// <returns>The target position.</returns>
        public Vector3 GetTargetPosition()
        {
            Vector3 pos = new Vector3(0, 0, 0);
            // Height above the target's pivot: 0.5 when hitBone equals "Chest", 1 for "Head", and
            // nothing for "Ground" or any other value.
            if (skillConf.hitBone.Equals("Chest"))
            {
                pos += Vector3.up * 0.5f;
            }
            else if (skillConf.hitBone.Equals("Head"))
            {
                pos += Vector3.up;
            }
            else if(skillConf.hitBone.Equals("Ground"))
            {
                pos += new Vector3(0, 0);
            }
            return this.targetObj.transform.position + pos;
        }


        /// <summary>
        ///  飞行路线结束后，武器启动结束特效.
        /// </summary>
        public void LaunchEndEffect()
        {
			// A target destroyed during the flight compares equal to null in Unity, so no effects
			// are played.
			if(null == targetObj)
			{
				return;
			}
            HitEffectPlayer hitEffectPlayer = targetObj.GetComponent<HitEffectPlayer>();
            // Plays the hit effect and hurt animation on the target, then the optional end effect
            // at its position.
            hitEffectPlayer.Execute(this.skillConf.hitEffect, (int)this.skillConf.hitBone);
            targetObj.GetComponent<WarriorComp>().PlayHurt();
			if(!string.IsNullOrEmpty(this.skillConf.endEffect))
			{
				var gameObject = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(this.skillConf.endEffect)) as UnityEngine.GameObject;
				gameObject.transform.position = targetObj.transform.position;
				gameObject.AddComponent<Deleter>();
			}
        }

    }
}
