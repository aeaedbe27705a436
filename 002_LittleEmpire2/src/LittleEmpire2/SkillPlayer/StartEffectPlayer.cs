/*
 * Shows a skill's start effect on this object. Execute schedules StartEffect after the configured
 * delay; StartEffect spawns the effect prefab at a named bone or at this transform, restarts its
 * particles and schedules DestoryEffect. DestoryEffect removes both the spawned effect and this
 * component, so the component is gone once its effect ends.
 */
using System;
using System.Collections.Generic;
using com.zenmera.highlordserver.proto.config;

namespace LittleEmpire2.SkillPlayer
{
    public class StartEffectPlayer : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Child transforms keyed by name, filled lazily in StartEffect; when names repeat, the
        /// first transform found wins.
        /// </summary>
        public Dictionary<string, UnityEngine.Transform> boneDic = new Dictionary<string, UnityEngine.Transform>();

        private PBSkillEffectDetailConf startEffect;

        private UnityEngine.GameObject instance;

        /// <summary>
        /// Only one effect is stored. A second Execute before the delay passes makes both pending
        /// StartEffect calls use the newer effect.
        /// </summary>
        public void Execute(PBSkillEffectDetailConf effect)
        {
            if (string.IsNullOrEmpty(effect.startEffectName))
                return;
            this.startEffect = effect;
            this.Invoke("StartEffect", effect.startDelay);
        }

        private void StartEffect()
        {
            UnityEngine.Transform[] transform = this.gameObject.GetComponentsInChildren<UnityEngine.Transform>();
            foreach (UnityEngine.Transform t in transform)
            {
                if (!boneDic.ContainsKey(t.name))
                {
                    boneDic.Add(t.name, t);
                }
            }
            UnityEngine.Transform trans;
            // An empty or unknown boneName falls back to this object's own transform.
            if (string.IsNullOrEmpty(this.startEffect.boneName) || !boneDic.ContainsKey(this.startEffect.boneName))
            {
                trans = this.transform;
            }
            else
            {
                trans = boneDic[this.startEffect.boneName];
            }

            this.instance = UnityEngine.Object.Instantiate(
                UnityEngine.Resources.Load(this.startEffect.startEffectName)) as UnityEngine.GameObject;
            // On a failed load the method returns before scheduling DestoryEffect, so this
            // component stays in place.
            if(null == instance)
            {
                Logger.Log("effect is null, " + this.startEffect.startEffectName);
                return;
            }
            // The offset is applied as x += Z, y += Y and z += -X.
            this.instance.transform.position = trans.position + new UnityEngine.Vector3(this.startEffect.startPositionZ,
                                                                 this.startEffect.startPositionY,
                                                                 -this.startEffect.startPositionX);
            instance.transform.rotation = this.transform.rotation;
            UnityEngine.ParticleSystem[] particleSystems = instance.GetComponentsInChildren<UnityEngine.ParticleSystem>();
            foreach (UnityEngine.ParticleSystem particleSystem in particleSystems)
            {
                // Clear, Simulate(0) and Play restart each particle system from its beginning.
                particleSystem.Clear();
                particleSystem.Simulate(0);
                particleSystem.Play();
            }

            // Parenting makes the effect follow the bone; without it the effect stays where it was
            // spawned.
            if (this.startEffect.followPoint)
            {
                this.instance.transform.parent = trans;
            }
            this.Invoke("DestoryEffect", this.startEffect.survivalTime);
        }

        private void DestoryEffect()
        {
            UnityEngine.Object.Destroy(instance);
            UnityEngine.Object.Destroy(this);
        }
    }
}
