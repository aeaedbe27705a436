/*
 * Flies a projectile along a gravity arc from a launch point to a target, for a WeaponAction.
 * InitiateInternal reads the skill's gravity and sets the start point: the scene start on the
 * first call, the previous end on a tick. It then picks the hit height and solves for the vertical
 * launch speed that lands the arc at that height after the action's duration. UpdatePosition
 * clamps progress and re-reads the target's X and Z every frame, so the path follows a moving
 * target across the ground. It evaluates the parabola for height and records the step between
 * frames as the flight direction.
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
    class GravityWeapon : WeaponUpdator
    {
        private float attackerStartPosX;
        private float attackerStartPosZ;
        private float weaponTargetX;
        private float weaponTargetY;
        private float weaponTargetZ;

        /// <summary>
        /// Flight time taken from the action's Duration; the height curve is evaluated at totalTime
        /// × progress.
        /// </summary>
        private float totalTime;
        /// <summary>
        /// Vertical acceleration, negative so the arc bends down; replaced by the negated skill
        /// gravity when a config exists.
        /// </summary>
        float g = -5f;
        float vz;
        /// <summary>
        /// Initial vertical speed, chosen so the parabola reaches weaponTargetY exactly at
        /// totalTime.
        /// </summary>
        float vy2;
        protected float startPosY;
        /// <summary>
        /// Launch height that the arc's height is measured from.
        /// </summary>
        protected float currentPosY = 0.7f;
        /// <summary>
        /// Position from the previous UpdatePosition call, used to derive the direction.
        /// </summary>
        private Vector3 oldWeaponPos;
        private Vector3 direction = Vector3.forward;

        public override void InitiateInternal(bool isTick)
        {
            PBSkillConf skillConf = App.Instance.configMgr.GetSkillConf(data.Spell.configID);

            if (skillConf != null)
            {
                // Config gravity is stored negated: a gravity of 5 gives g = -5.
                g = -skillConf.gravity;
                // A tick starts from the last end point, so chained arcs connect.
                if (isTick)
                {
                    currentPosY = weaponTargetY;
                    attackerStartPosX = weaponTargetX;
                    attackerStartPosZ = weaponTargetZ;
                }
                else
                {
                    Vector3 startPos = App.Instance.LogicSceneMgr.GetWeaponStartPosition(data, skillConf);
                    attackerStartPosX = startPos.x;
                    currentPosY = startPos.y;
                    attackerStartPosZ = startPos.z;
                }

                totalTime = data.Duration;
                // Distance in the ground plane only, X and Z, between the start and the current
                // target fields.
                float dis = Vector2.Distance(new Vector2(attackerStartPosX, attackerStartPosZ), new Vector2(weaponTargetX, weaponTargetZ));
                vz = dis / totalTime;
                // Wall owners aim at a fixed height of 0.5. Other owners aim at a chest or head
                // bone plus the configured offset, and if a lookup fails the previous
                // weaponTargetY is kept.
                if (data.Owner != null)
                {
                    if (data.Owner.Config.isWall)
                    {
                        weaponTargetY = 0.5f;
                    }
                    else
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
                                    if (skillConf.hitBone == PBEWarriorAtkHitBone.CHEST)
                                    {
                                        Transform chestBone = boneComp.GetBoneTransformByType(EffectComp.EffectPointType.Point_Custom);
                                        if (chestBone != null)
                                        {
                                            weaponTargetY = chestBone.position.y + warrior.chestPositionY;
                                        }
                                    }
                                    else if (skillConf.hitBone == PBEWarriorAtkHitBone.HEAD)
                                    {
                                        Transform headBone = boneComp.GetBoneTransformByType(EffectComp.EffectPointType.Point_Head);
                                        if (headBone != null)
                                        {
                                            weaponTargetY = headBone.position.y + warrior.headPositionY;
                                        }
                                    }
                                    else
                                    {
                                        weaponTargetY = 0;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    weaponTargetY = 0;
                }

                // A zero duration would divide by zero; vy2 is then 0, and since time stays 0 the
                // height stays at the launch height.
                if (totalTime == 0)
                {
                    vy2 = 0;
                }
                else
                {
                    // Solves y(T) = start + vy2·T + ½gT² for vy2. Example: start 1, target 0.5, g
                    // -5, T 1 give vy2 = (0.5 - 1 + 2.5) / 1 = 2, and y(1) = 1 + 2 - 2.5 = 0.5.
                    vy2 = (weaponTargetY - currentPosY - 0.5f * g * totalTime * totalTime) / totalTime;
                }

                // Seeds the previous position at the launch point, so the first frame's direction
                // points away from it.
                oldWeaponPos = new Vector3(attackerStartPosX, currentPosY, attackerStartPosZ);
            }
            else
            {
                Logger.LogError("no target skill for this weapon.");
            }

            // Runs even without a skill config, so the target X and Z always take the action's
            // current target.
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

            // Progress is clamped to 0..1, so the arc neither passes its end nor starts before the
            // launch point.
            float percent = data.Progress;
            if (percent > 1)
                percent = 1;
            else if (percent < 0)
                percent = 0;

            // Elapsed flight time: a totalTime of 2 and progress 0.5 give a time of 1.
            float time = totalTime * percent;

            // The ground position is a straight blend, independent of the height curve.
            Vector2 planPos = Vector2.Lerp(new Vector2(attackerStartPosX, attackerStartPosZ),
                new Vector2(weaponTargetX, weaponTargetZ), percent);
            float weaponX = planPos.x;
            float weaponZ = planPos.y;
            // Continuing the example with g -5, vy2 2 and start 1: at time 0.5, y = 1 + 1 - 0.625
            // = 1.375, just past the peak at time 0.4.
            float weaponY = currentPosY + vy2 * time + 0.5f * g * time * time;

            Vector3 newPos = new Vector3(weaponX, weaponY, weaponZ);
            // The direction is the step since the previous call, so it follows the curve's slope;
            // two calls at the same progress give a zero vector.
            direction = newPos - oldWeaponPos;
            oldWeaponPos = newPos;
            return newPos;
        }

        public override Vector3 GetTargetPosition()
        {
            // Returns the target's ground X and Z with the launch height currentPosY as Y.
            return new Vector3(weaponTargetX, currentPosY, weaponTargetZ);
        }

        public override Vector3 GetDirection()
        {
            return direction;
        }
    }
}
