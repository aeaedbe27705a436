/*
 * Moves a projectile in a straight line from a launch point to a hit point, for a WeaponAction.
 * InitiateInternal sets the start, using the scene start on the first call and the previous end on
 * a tick. It also sets the hit height from the owner's bones. UpdatePosition re-reads the target X
 * and Z each frame and blends start to end by the clamped progress. GetTargetPosition gives the
 * real end point only on its first call and Vector3.down afterwards.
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
    class StraightWeapon : WeaponUpdator
    {
        private float attackerStartPosX;
        private float attackerStartPosZ;
        private float weaponTargetX;
        /// <summary>
        /// Launch height; it is 0.5 until initiation sets it.
        /// </summary>
        protected float weaponStartY = 0.5f;
        private float weaponTargetZ;
        /// <summary>
        /// End height of the current segment, reused as the start height of the next tick.
        /// </summary>
        private float weaponTargetY_tick;
        /// <summary>
        /// Set by the first GetTargetPosition call and never cleared in this class.
        /// </summary>
        private bool isFirstCallGetTargetPosition;

        public override void InitiateInternal(bool isTick)
        {
            // If the config is missing, the start and end heights keep their previous values, but
            // the target X and Z are still refreshed below.
            PBSkillConf skillConf = App.Instance.configMgr.GetSkillConf(data.Spell.configID);

            if (skillConf != null)
            {
                // A tick continues from the last end point on all three axes.
                if (isTick)
                {
                    weaponStartY = weaponTargetY_tick;
                    attackerStartPosX = weaponTargetX;
                    attackerStartPosZ = weaponTargetZ;
                }
                else
                {
                    Vector3 startPos = App.Instance.LogicSceneMgr.GetWeaponStartPosition(data, skillConf);
                    attackerStartPosX = startPos.x;
                    weaponStartY = startPos.y;
                    attackerStartPosZ = startPos.z;
                }

                if (data.Owner != null)
                {
                    // Wall owners aim at a fixed height of 0.5.
                    if (data.Owner.Config.isWall)
                    {
                        weaponTargetY_tick = 0.5f;
                    }
                    else
                    {
                        PBWarriorConf warrior;
                        // Heroes use the config for their level; other warriors use level 0.
                        if (data.Owner.IsHero)
                        {
                            warrior = App.Instance.configMgr.GetHeroConf(data.Owner.TypeID, data.Owner.Level);
                        }
                        else
                        {
                            warrior = App.Instance.configMgr.GetWarriorConf(data.Owner.TypeID, 0);
                        }
                        // If the warrior config, logic object or effect component is missing,
                        // weaponTargetY_tick keeps its previous value.
                        if (warrior != null)
                        {
                            LogicObj obj = App.Instance.LogicSceneMgr.GetLogicObjectByWarrior(data.Owner);
                            if (obj != null)
                            {
                                EffectComp boneComp = obj.GetComp(LogicObjCompID.Effect) as EffectComp;
                                if (boneComp != null)
                                {
                                    if (skillConf.hitBone == PBEWarriorAtkHitBone.CHEST)
                                    {
                                        Transform chestBone = boneComp.GetBoneTransformByType(EffectComp.EffectPointType.Point_Custom);
                                        if (chestBone != null)
                                        {
                                            weaponTargetY_tick = chestBone.position.y + warrior.chestPositionY;
                                        }
                                    }
                                    else if (skillConf.hitBone == PBEWarriorAtkHitBone.HEAD)
                                    {
                                        Transform headBone = boneComp.GetBoneTransformByType(EffectComp.EffectPointType.Point_Head);
                                        if (headBone != null)
                                        {
                                            weaponTargetY_tick = headBone.position.y + warrior.headPositionY;
                                        }
                                    }
                                    else
                                    {
                                        // Hit bones other than chest or head keep the flight level
                                        // at the launch height.
                                        weaponTargetY_tick = weaponStartY;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // With no owner the path stays level.
                    weaponTargetY_tick = weaponStartY;
                }
            }
            UpdateWeaponEndPos();
        }


        /// <summary>
        /// Copies the action's target X and Z; for a wall owner Z is pinned to the start Z, so
        /// movement is along X only.
        /// </summary>
        private void UpdateWeaponEndPos()
        {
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

        public override Vector3 UpdatePosition()
        {
            this.UpdateWeaponEndPos();

            // Progress outside 0..1 is clamped, so a late update leaves the projectile on the
            // target instead of overshooting.
            float percent = data.Progress;
            if (percent > 1)
                percent = 1;
            else if (percent < 0)
                percent = 0;

            float weaponX = attackerStartPosX + percent * (weaponTargetX - attackerStartPosX);
            float weaponZ = attackerStartPosZ + percent * (weaponTargetZ - attackerStartPosZ);
            // Example: start height 0.5, end height 1.3 and progress 0.25 give 0.5 + 0.25 × 0.8 =
            // 0.7.
            float weaponY = weaponStartY + percent * (weaponTargetY_tick - weaponStartY);

            Vector3 newPos = new Vector3(weaponX, weaponY, weaponZ);
            return newPos;
        }

        public override Vector3 GetTargetPosition()
        {
            // Every call after the first returns Vector3.down rather than the end point.
            if (isFirstCallGetTargetPosition)
            {
                return Vector3.down;
            }
            isFirstCallGetTargetPosition = true; // 发射时需要知道目标位置
            return new Vector3(weaponTargetX, weaponTargetY_tick, weaponTargetZ);
        }

        public override Vector3 GetDirection()
        {
            // Start-to-end vector including the change in height, not normalized; X and Z use the
            // end values from the latest update.
            return new Vector3(weaponTargetX - attackerStartPosX, weaponTargetY_tick - weaponStartY, weaponTargetZ - attackerStartPosZ);
        }
    }
}
