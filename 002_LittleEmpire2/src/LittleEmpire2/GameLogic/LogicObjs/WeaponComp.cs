/*
 * Drives a spawned weapon or projectile for a WeaponAction. Initiate picks a path updater from the
 * skill config's path type, subscribes to the action's restart event, and may turn the attacker
 * toward the target. Each Update moves and orients the display object until the action finishes.
 * After that it shows the end effect, schedules removal of the display object and unregisters the
 * logic object, exactly once. Electric-arc skills are not moved per update; their arc effect is
 * launched when resources load and on each restart.
 */
using VALRORIO.Actions;
using UnityEngine;
using System.Collections;
using LittleEmpire2.GameLogic.GameState;
using com.zenmera.highlordserver.proto.config;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    public class WeaponComp : LogicObjComp
    {
        /// <summary>
        /// Values match the pathType field of the skill config; any other value falls back to a
        /// straight path.
        /// </summary>
        public enum WeaponFlyPathType
        {
            straight=1,     //直线飞行
            gravity=2,      //重力飞行
            skyFall=3,      //天而降
            electricArc = 4,//电击
        }

        private int skillId = 0;
        private bool weaponFinish = false;
        private bool fireEffectSimulated = false;
        private bool skillHasElectric = false;

        private WeaponUpdator weaponUpdator = null;
        private PBSkillConf skillConf;
        private WeaponAction action;

        public WeaponComp() { }

        public void Initiate(WeaponAction weaponAction)
        {
            this.action = weaponAction;
            // A config id of 0 means no skill config and a gravity arc.
            skillId = action.Spell.configID;    
            if(skillId!=0)
            {
                skillConf = App.Instance.configMgr.GetSkillConf(skillId);
                if(skillConf!=null)
                {
                    try
                    {
                        // Casting an int to the enum never throws, so an unknown pathType just
                        // leaves weaponUpdator null for the fallback below.
                        switch ((WeaponFlyPathType)skillConf.pathType)
                        {
                            case WeaponFlyPathType.straight:
                                weaponUpdator = new StraightWeapon();
                                break;
                            case WeaponFlyPathType.gravity:
                                weaponUpdator = new GravityWeapon();
                                break;
                            case WeaponFlyPathType.skyFall:
                                weaponUpdator = new SkyFallWeapon();
                                break;
                            case WeaponFlyPathType.electricArc:
                                weaponUpdator = new ElectricArcWeapon();
                                skillHasElectric = true;
                                break;
                            default:
                                break;
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                }

                if (weaponUpdator == null)
                {
                    weaponUpdator = new StraightWeapon();
                }
            }
            else
            {
                weaponUpdator = new GravityWeapon();
            }

            switch (action.ExecutionType)
            {
                case ExecuteType.PerSecond:
                    break;
                case ExecuteType.Always:
                    break;
                default:                   

                    break;

            }

            if (weaponUpdator == null)
            {
                weaponUpdator = new StraightWeapon();
            }

            if (weaponUpdator != null)
            {
                weaponUpdator.Initiate(action);
                // The handler stays subscribed until WeaponFinish removes it, so every restart of
                // the action before then reruns OnRestart.
                action.OnRestart += OnRestart;
            }

            skillConf = App.Instance.configMgr.GetSkillConf(skillId);
            // The attacker is turned toward the target at speed 16 only when the skill enables
            // turning and the action's Tag is positive.
            if(skillConf != null && skillConf.actTurning !=0 && action.Tag > 0)
            {
                LogicObj atkerLogicObj = App.Instance.LogicSceneMgr.GetLogicObjectByWarrior(action.Owner);
                if(null!=atkerLogicObj)
                {
                    WarriorComp warriorComp = atkerLogicObj.GetComp(LogicObjCompID.Warrior) as WarriorComp;
                    if (null != warriorComp)
                        warriorComp.RotateToFaceBySpeed(weaponUpdator.GetTargetPosition(), 16f);
                }
            }
        }

        //外部立即强制更新一次武器位置
        public void ForceUpdateOnce()
        { 
            Update();
        }


        
        /// <summary>
        /// Moves and orients the weapon without the finish check, particle restart or SetActive
        /// that the private Update path performs.
        /// </summary>
        public void UpdatePositionAndRotation()
        {
            if(null!=weaponUpdator && null!=Owner.DisplayObject)
            {
                Owner.DisplayObject.transform.position = weaponUpdator.UpdatePosition();
                Vector3 direction = weaponUpdator.GetDirection();
                Owner.DisplayObject.transform.LookAt(Owner.DisplayObject.transform.position + direction);
            }
        }

        /// <summary>
        /// Once weaponFinish is set this is a no-op; electric-arc weapons are not moved here,
        /// because OnResLoaded and OnRestart place their arc effect.
        /// </summary>
        private void Update()
        {
            if (weaponFinish)
                return;

            if (action.IsFinished)
            {    
                WeaponFinish();
            }
            else
            {
                if (!skillHasElectric)
                    UpdatePosition();
            }
        }

        private void UpdatePosition()
        {
            if (null != weaponUpdator && null!=Owner.DisplayObject)
            {
                Owner.DisplayObject.transform.position = weaponUpdator.UpdatePosition();
                // On the first move only, child particles are cleared, simulated at time 0 and
                // played, so they start from the weapon's first placed position.
                if (!fireEffectSimulated)
                {
                    ParticleSystem[] childSystems = Owner.DisplayObject.GetComponentsInChildren<ParticleSystem>();
                    for (int i = 0; i < childSystems.Length; ++i)
                    {
                        childSystems[i].Clear();
                        childSystems[i].Simulate(0);
                        childSystems[i].Play();
                    }
                    fireEffectSimulated = true;
                }

                Vector3 direction = weaponUpdator.GetDirection();
                // Looking at a point one direction step ahead turns the weapon's forward axis
                // along its flight direction.
                Owner.DisplayObject.transform.LookAt(Owner.DisplayObject.transform.position + direction);

                // The display object is activated on every move.
                Owner.DisplayObject.SetActive(true);
            }
        }

        private void OnRestart()
        {
            // Each restart reinitiates the flight path; electric skills spawn a new fly effect at
            // the start point, passing 2 as the third argument, and launch an arc to the target.
            weaponUpdator.InitiateInternal(true);
            if (skillHasElectric)
            {
                GameObject obj=App.Instance.LogicSceneMgr.SpawnBattlePrefab(skillConf.flyEffect, weaponUpdator.UpdatePosition(),2);
                SkillPlayer.ElectricArcPlayer arcPlayer = obj.GetComponent<SkillPlayer.ElectricArcPlayer>();
                if(null!=arcPlayer)
                {
                    arcPlayer.LaunchElectricArc(weaponUpdator.GetTargetPosition());
                }
            }
            else
            {
                CheckFinishEffect();    //每段武器当飞行攻击次数为1时,播放结束特效.
            }
        }


        /// <summary>
        /// Electric weapons get a PoolDeleter directly. Otherwise local-space particles are cleared
        /// and stopped while world-space ones keep playing, and the object is deleted after 1
        /// second; without particles the effect manager removes it at once. The logic object is
        /// unregistered in every case.
        /// </summary>
        private void DestoryWeapon()
        {
            // remove weapon          
            if (skillHasElectric)
            {
                Owner.DisplayObject.AddComponent<PoolDeleter>();
            }
            else
            {
                ParticleSystem[] childParticleSystems = Owner.DisplayObject.GetComponentsInChildren<ParticleSystem>();
                if (childParticleSystems.Length > 0)
                {
                    foreach (ParticleSystem particle in childParticleSystems)
                    {
                        if (particle.simulationSpace == ParticleSystemSimulationSpace.Local)
                        {
                            particle.Clear(false);
                            particle.Stop(false);
                        }
                    }

                    PoolDeleter deleter = Owner.DisplayObject.AddComponent<PoolDeleter>();
                    deleter.SetDeleteDelay(1.0f);
                }
                else
                {
                    App.Instance.efctMgr.RemoveEffect(Owner.DisplayObject);
                }
            }

            App.Instance.LogicSceneMgr.RemoveLogicObj(Owner.UnitID);
        }

        /// <summary>
        /// Coroutine that runs only when started by a MonoBehaviour. After time seconds it stops
        /// all child particles, whatever their simulation space, and removes the effect and the
        /// logic object immediately.
        /// </summary>
        public IEnumerator RemoveWeapon(float time)
        {
            yield return new WaitForSeconds(time);

            ParticleSystem[] childSystems = Owner.DisplayObject.GetComponentsInChildren<ParticleSystem>();
            if (childSystems.Length > 0)
            {
                foreach (ParticleSystem system in childSystems)
                {
                    system.Clear(false);
                    system.Stop(false);
                }
            }

            App.Instance.efctMgr.RemoveEffect(Owner.DisplayObject);
            App.Instance.LogicSceneMgr.RemoveLogicObj(Owner.UnitID);
        }

        private void WeaponFinish()
        {
            // Guards so the end effect, removal and unsubscription happen once; the end effect
            // comes before destruction because it reads the target from weaponUpdator.
            if (weaponFinish)
                return;

            weaponFinish = true;
            CheckFinishEffect();
            DestoryWeapon();
            action.OnRestart -= OnRestart;
        }

        //显示飞行结束特效
        private void CheckFinishEffect()
        {
            // No end effect is shown during a replay.
            if (Battle3DState.isReplaying)
            {
                return;
            }
   
            // Only skills with attackDelay 0 show the end effect here.
            if(skillConf != null && skillConf.attackDelay==0)
            {
                Vector3 targetPosition = weaponUpdator.GetTargetPosition();   

                //飞行结束时的特效显示attEffect
                EffectComp.CreateSkillEndEffect(action, skillId, targetPosition);
            }
        }

        protected override void OnResLoaded(GameObject launcher)
        {
            // Electric weapons place themselves at the path start and fire the arc once their
            // display resources are loaded.
            base.OnResLoaded(launcher);
            if(skillHasElectric)
            {
                Owner.DisplayObject.transform.position = weaponUpdator.UpdatePosition();
                SkillPlayer.ElectricArcPlayer arcPlayer = Owner.DisplayObject.GetComponent<SkillPlayer.ElectricArcPlayer>();
                if(null!=arcPlayer)
                {
                    arcPlayer.LaunchElectricArc(weaponUpdator.GetTargetPosition());
                }
            }
        } 
    }
}
