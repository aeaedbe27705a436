/*
 * Moves an electric arc in a straight line from a launch point to a target, for a WeaponAction
 * handed over by the WeaponUpdator base. InitiateInternal fixes both endpoints once per segment.
 * The first call takes the launch point from the scene manager, and each tick call starts where
 * the previous segment ended, so repeated ticks chain point to point. UpdatePosition then blends
 * start and end by the action's progress, and the target is not re-read within a segment.
 * GetDirection returns a fixed forward vector.
 */
using UnityEngine;

using com.zenmera.highlordserver.proto.config;
using LittleEmpire2;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.LogicObjs.Terrain;
using VALRORIO.Actions;

namespace LittleEmpire2
{
    //投射武器
    class ElectricArcWeapon : WeaponUpdator
    {
        /// <summary>
        /// Launch point of the current segment in world space; on a tick it is copied from the
        /// previous target.
        /// </summary>
        private float attackerStartPosX;
        private float attackerStartPosY;
        private float attackerStartPosZ;
        private float weaponTargetX;
        /// <summary>
        /// Launch height; it is 0.7 only until the first initiation replaces it with the scene
        /// start height.
        /// </summary>
        protected float weaponStartY = 0.7f;
        /// <summary>
        /// Hit height, taken from a bone of the owner's logic object plus a configured offset, or
        /// 0.
        /// </summary>
        private float weaponTargetY;
        private float weaponTargetZ;
        protected float weaponStartZ = 0;
        private Vector3 oldWeaponPos;
        private Vector3 weaponDirection = Vector3.forward;

        public override void InitiateInternal(bool isTick)
        {
            // Without a skill config nothing is set and the endpoints keep their earlier values;
            // only an error is logged.
            PBSkillConf skillConf = App.Instance.configMgr.GetSkillConf(data.Spell.configID);
            
            if (skillConf != null)
            {
                // A tick reuses the last target as the new start, so X, Y and Z all continue from
                // where the previous arc ended.
                if (isTick)
                {
                    weaponStartY = weaponTargetY;
                    attackerStartPosX = weaponTargetX;
                    attackerStartPosZ = weaponTargetZ;

                    weaponTargetX = data.TargetWorldX;
                    // For a wall owner the arc keeps its start Z, so it travels only along X.
                    if (data.Owner != null && data.Owner.Config.isWall)
                    {
                        weaponTargetZ = attackerStartPosZ;
                    }
                    else
                    {
                        weaponTargetZ = data.TargetWorldZ;
                    }
                }
                else
                {
                    // The start position is only fetched for the first shot; ticks reuse the
                    // previous end point. It comes first, as a building's end Z is its start Z.
                    Vector3 startPos = App.Instance.LogicSceneMgr.GetWeaponStartPosition(data, skillConf);
                    attackerStartPosX = startPos.x;
                    weaponStartY = startPos.y;
                    attackerStartPosZ = startPos.z;

                    weaponTargetX = data.TargetWorldX;
                    if (data.Owner != null && data.Owner.Config.isWall)
                    {
                        weaponTargetZ = attackerStartPosZ;
                    }
                    else
                    {
                        weaponTargetZ = data.TargetWorldZ;
                    }
                }

                // A hero config is read by type and level, any other warrior by type at level 0;
                // if the warrior config, logic object or effect component is missing,
                // weaponTargetY keeps its previous value.
                if (data.Owner != null)
                {
                    PBWarriorConf warrior;
                    if (data.Owner.IsHero)
                    {
                        warrior = App.Instance.configMgr.GetHeroConf(data.Owner.TypeID, data.Owner.Level);
                    }
                    else
                    {
                        warrior = App.Instance.configMgr.GetWarriorConf(data.Owner.TypeID, 0);
                    }
                    if (warrior != null)
                    {
                        LogicObj obj = App.Instance.LogicSceneMgr.GetLogicObjectByWarrior(data.Owner);
                        if (obj != null)
                        {
                            EffectComp boneComp = obj.GetComp(LogicObjCompID.Effect) as EffectComp;
                            if (boneComp != null)
                            {
                                // CHEST reads the Point_Custom bone and HEAD the Point_Head bone,
                                // and each adds the warrior's configured offset; a missing bone
                                // leaves the height unchanged, and any other hit bone aims at
                                // ground level 0.
                                switch (skillConf.hitBone)
                                {
                                    case PBEWarriorAtkHitBone.CHEST:
                                        Transform chestBone = boneComp.GetBoneTransformByType(EffectComp.EffectPointType.Point_Custom);
                                        if (chestBone != null)
                                        {
                                            weaponTargetY = chestBone.position.y + warrior.chestPositionY;
                                        }
                                        break;
                                    case PBEWarriorAtkHitBone.HEAD:
                                        Transform headBone = boneComp.GetBoneTransformByType(EffectComp.EffectPointType.Point_Head);
                                        if (headBone != null)
                                        {
                                            weaponTargetY = headBone.position.y + warrior.headPositionY;
                                        }
                                        break;
                                    default:
                                        weaponTargetY = 0;
                                        break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // With no owner the arc ends at ground height.
                    weaponTargetY = 0;
                }
            }
            else
            {
                Logger.LogError("no target skill for this weapon.");
            }
        }

        /// <summary>
        /// Linear blend on each axis with no clamping: start X 2, target X 6 and progress 0.25 give
        /// 2 + 0.25 × 4 = 3, and progress above 1 would carry the point past the target.
        /// </summary>
        public override Vector3 UpdatePosition()
        {
            float percent = data.Progress;

            float weaponX = attackerStartPosX + percent * (weaponTargetX - attackerStartPosX);
            float weaponZ = attackerStartPosZ + percent * (weaponTargetZ - attackerStartPosZ);
            float weaponY = weaponStartY + percent * (weaponTargetY - weaponStartY);

            Vector3 newPos = new Vector3(weaponX, weaponY, weaponZ);
            return newPos;
        }

        /// <summary>
        /// Returns the end point fixed by the last InitiateInternal call.
        /// </summary>
        public override Vector3 GetTargetPosition()
        {
            return new Vector3(weaponTargetX, weaponTargetY, weaponTargetZ);
        }

        /// <summary>
        /// Nothing in this class reassigns weaponDirection, so this is Vector3.forward.
        /// </summary>
        public override Vector3 GetDirection()
        {
            return weaponDirection;
        }
    }
}
