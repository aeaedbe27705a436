/*
 * Drives the Unity Animation on the owner's display object. currentPlay records the last requested
 * clip name, which is used to spot replays and to choose speeds. Cross-fades last for a blend time
 * scaled by the speed rate. Every play method returns early until OnResLoaded has fetched the
 * Animation. Initiate supplies the EffectComp that skills and the win sequence need. UpdateSpeed
 * sets clip speeds and counts down the delayed win clip. Update spends the count given to Shake on
 * jittering the bones.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using com.zenmera.highlordserver.proto.config;
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    public class AnimationComp : LogicObjComp
    {
        /// <summary>
        /// Multiplies the speed of every clip except walk and dead; Update shakes bones only while
        /// it is exactly 1.
        /// </summary>
        public float attackSpeedRate = 1f;
        /// <summary>
        /// Name of the last requested clip, which may differ from what is audible in a queue.
        /// </summary>
        public string currentPlay;
        /// <summary>
        /// Weight of the unit's own look against a status look; WarriorComp lowers it while the
        /// stone effect fades in.
        /// </summary>
        public float m_myAlphaWeight = 1f;

        private const float blendDuration = 0.2f;
        /// <summary>
        /// Set by ChangeAniSpeed; scales every clip speed and divides the blend time.
        /// </summary>
        private float aniSpeedRate = 1f;
        private Animation animat;
        private bool playWinAni;
        private float playWinTimer;
        /// <summary>
        /// Seconds to wait before the win clip starts; PlayWin randomizes it within [0, 0.5].
        /// </summary>
        private float waitWinAni = 0.5f;
        /// <summary>
        /// Parallel to shakeDirs: each index holds a bone and its random shake axis.
        /// </summary>
        private Transform[] boneRoots;
        private Vector3[] shakeDirs;
        /// <summary>
        /// Runs from 0 to 2 during one shake; 196 counts the shakes left.
        /// </summary>
        private float shakeWeight;
        private int cameraShakeTimes;
        private EffectComp effect;

        /// <summary>
        /// Equals 0.2 / aniSpeedRate, so a rate of 2 gives 0.1 second fades.
        /// </summary>
        private float blendRealDuration = 0.2f;
        /// <summary>
        /// Scales only the walk clip's speed, in place of attackSpeedRate.
        /// </summary>
        private float perfo_rate = 1;


        public bool isPlay
        {
            get { return animat != null && animat.isPlaying;  }
        }

        public void Initiate(EffectComp effectComp, float perfo_rate)
        {
            effect = effectComp;
            this.perfo_rate = perfo_rate;
        }

        public void Shake(int times)
        {
            cameraShakeTimes = times;
        }

        /// <summary>
        /// Only states with weight above zero are changed. For example, with singleAni 1.2,
        /// aniSpeedRate 1 and attackSpeedRate 1.5, an attack clip runs at 1.8, walk runs at 1.2 ×
        /// perfo_rate, and dead ignores singleAni.
        /// </summary>
        public void UpdateSpeed(float singleAni)
        {
            if (!string.IsNullOrEmpty(currentPlay))
            {                
                foreach (AnimationState ast in animat)
                {
                    if (ast.weight > 0)
                    {
                        if (currentPlay.Equals("walk"))
                        {
                            ast.speed = singleAni * aniSpeedRate * perfo_rate;
                            continue;
                        }
                        if (currentPlay.Equals("dead"))
                        {
                            ast.speed = aniSpeedRate;
                            continue;
                        }
                        ast.speed = singleAni * aniSpeedRate * attackSpeedRate;
                    }
                }

            }

            // The win sequence advances only while UpdateSpeed keeps being called, and it plays
            // the clip named "play" and stops all others, whatever name PlayWin was given.
            if (playWinAni)
            {
                playWinTimer += Time.deltaTime;
                if (playWinTimer > waitWinAni)
                {
                    animat.Play("play", PlayMode.StopAll);
                    effect.PlayWinEffect();
                    playWinAni = false;
                    playWinTimer = 0f;
                }
            }
        }

        public void ChangeAniSpeed(float rate)
        {
            aniSpeedRate = rate;
            blendRealDuration = 0.2f / aniSpeedRate;
        }

        void Update()
        {
            // Shakes only during a fight, while a clip plays, at normal attack speed and with
            // shakes left.
            if (Battle3DState.isFighting && isPlay && attackSpeedRate == 1f && cameraShakeTimes > 0)
            {
                // Triangle curve: weight rises with shakeWeight up to 1 and then falls as 2 −
                // shakeWeight, so 1.5 gives 0.5.
                float weight = shakeWeight;
                if (shakeWeight > 1f)
                {
                    weight = 2f - shakeWeight;
                }
                
                int index = 0;

                foreach (Transform t in boneRoots)
                {
                    Vector3 dir;
                    // A new random axis is drawn only when shakeWeight is exactly 0, at the start
                    // of each shake.
                    if (shakeWeight == 0f)
                    {
                        shakeDirs[index] = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
                    }

                    dir = shakeDirs[index];

                    Vector3 originalDir = t.localPosition;
                    float length = originalDir.magnitude;
                    originalDir.Normalize();
                    

                    // The cross product is perpendicular to the bone's offset; adding 0.2 × weight
                    // of it and normalizing tilts the offset while keeping its length, by about
                    // 11.3° at weight 1.
                    Vector3 anotherDir = Vector3.Cross(originalDir, dir);
                    anotherDir.Normalize();

                    originalDir = originalDir + anotherDir * weight * 0.2f;
                    originalDir.Normalize();
                    t.localPosition = originalDir * length;
                    index++;
                }

                // At 10 per second one shake lasts about 0.2 seconds, so three shakes take about
                // 0.6 seconds.
                shakeWeight += Time.deltaTime * 10f;
                if (shakeWeight > 2f)
                {
                    shakeWeight = 0f;
                    cameraShakeTimes--;
                }
            }          
        }

        /// <summary>
        /// A comma in conf.animation plays the first clip and then loops the second, for example
        /// "a,b" plays a and then loops b. A single name plays conf.animations[index] instead, and
        /// an empty value plays "skill". Both of these restart the clip if it is already current.
        /// </summary>
        public void LaunchSkill(int index, int skillID, int triggerMask, Vector3 atk_v_pos)
        {
            PBSkillConf conf = App.Instance.configMgr.GetSkillConf(skillID);

            if (!string.IsNullOrEmpty(conf.animation))
            {
                string[] aniParsed = conf.animation.Split(',');
                if (aniParsed.Length > 1)
                {
                    PlayDoubleAnimationWithSecoundLooped(aniParsed[0], aniParsed[1]);
                }
                else
                {
                    CrossFadeAnimation(conf.animations[index], true);
                }
            }
            else
            {
                CrossFadeAnimation("skill", true);
            }


            effect.LaunchStartEffects(skillID);

            // A nonzero attackDelay also spawns the delayed attack-end effect at atk_v_pos.
            if (conf.attackDelay != 0f)
            {
                effect.CreateAttackDoTimeEndEffect(atk_v_pos, skillID, triggerMask);
            }

            if (conf.shakeCamera)
            {
                effect.LaunchCameraShake(skillID);
            }
        }

        protected override void OnResLoaded(GameObject go)
        {
            base.OnResLoaded(go);

            this.animat = Owner.DisplayObject.GetComponent<Animation>();
            // An idle clip is required here. It loops from a random phase, so units loaded
            // together do not move in step.
            if (!animat.isPlaying)
            {
                animat["idle"].wrapMode = WrapMode.Loop;
                animat["idle"].normalizedTime = Random.Range(0f, 1f);
                animat.Sample();
                animat.Play("idle");
            }

            // Gathers every transform, inactive ones included, whose name starts with "Bip".
            List<Transform> boneRootsList = new List<Transform>();
            Transform[] transforms = Owner.DisplayObject.GetComponentsInChildren<Transform>(true);
            foreach (Transform t in transforms)
            {
                if (t.name.IndexOf("Bip") == 0)
                {
                    boneRootsList.Add(t);
                }
            }

            // Removes only the first collected bone whose parent is not itself a Bip bone, usually
            // the top root. The break also ends the enumeration before the modified list is
            // iterated again.
            foreach (Transform item in boneRootsList)
            {
                if (!boneRootsList.Contains(item.parent))
                {
                    boneRootsList.Remove(item);
                    break;
                }
            }

            this.boneRoots = boneRootsList.ToArray();
            shakeDirs = new Vector3[boneRoots.Length];
        }

        /// <summary>
        /// UpdateSpeed overwrites the speed of any weighted state while currentPlay is set, so this
        /// value may not last.
        /// </summary>
        public void SetAnimationSpeed(string type, float speed)
        {
            if (null == animat || null == animat[type])
            {
                return;
            }

            animat[type].speed = speed;
        }

        /// <summary>
        /// Cross-fades even when the clip is already current; it fails only when the Animation or
        /// the clip is missing.
        /// </summary>
        public bool PlayAnimation(string type)
        {
            if (null == animat || null == animat.GetClip(type))
            {
                return false;
            }
            currentPlay = type;
            animat.CrossFade(type, blendRealDuration);

            return true;
        }

        public bool PlayAnimationOnce(string type)
        {
            if (null == animat || null == animat.GetClip(type))
            {
                return false;
            }
            currentPlay = type;
            // The Once wrap mode stays on this state and also applies to later plays of the clip.
            animat[type].wrapMode = WrapMode.Once;
            animat.CrossFade(type, blendRealDuration);

            return true;
        }

        public void BlendOneAnimationToCurrentUntilEnd(string type)
        {
            if (null == animat || string.IsNullOrEmpty(currentPlay))
            {
                return;
            }

            // Holds the full clip length; the next line turns it into the time remaining. For
            // example, a 2 s clip at normalizedTime 0.25 leaves 1.5 s.
            float animationLeftTime = animat[currentPlay].length;
            float currentAniTime = animationLeftTime * (1 - animat[currentPlay].normalizedTime);
            // Resetting the weight makes the blend fade in from zero over the time remaining in
            // the current clip.
            animat[type].weight = 0f;
            // 兼容某些时候被上面的动画冲掉
            animat.Blend(type, 1f, currentAniTime);
        }

        public void ForcePlayAnimation(string type)
        {
            if (null == animat || null == animat[type])
            {
                return;
            }
            // Replaying the current clip rewinds it to the start; Play then switches without a
            // fade.
            if (type.Equals(currentPlay))
            {
                animat[type].time = 0f;
            }
            else
            {
                currentPlay = type;
            }

            animat.Play(type);
        }

        public void ForcePlayAnimationRandomProgress(string type)
        {
            if (null == animat || null == animat[type])
            {
                return;
            }
            // For the current clip another pass is queued after this one; a new clip starts at a
            // random phase instead.
            if (type.Equals(currentPlay))
            {
                animat.PlayQueued(type);
            }
            else
            {
                currentPlay = type;
                animat[type].normalizedTime = Random.Range(0f, 1f);
                animat.Sample();
                animat.Play(type);
            }
        }

        public void PlayWin(string type)
        {
            if (null == animat || null == animat[type])
            {
                return;
            }
            // The delay falls within [0, 0.5] seconds, and idle plays until UpdateSpeed starts the
            // win clip.
            waitWinAni = Random.Range(0f, 1f) * 0.5f;
            currentPlay = type;
            playWinAni = true;
            animat.CrossFade("idle", blendRealDuration);
        }

        // 播放两个动画，会接着一直循环第二个
        public void PlayDoubleAnimationWithSecoundLooped(string first, string second)
        {
            if (null == animat || null == animat[first] || null == animat[second])
            {
                return;
            }

            animat.CrossFade(first, blendRealDuration);
            animat[second].wrapMode = WrapMode.Loop;
            // The second clip loops and is queued to fade in after the first. currentPlay names it
            // at once, so speed and replay checks treat the first clip as the second.
            animat.CrossFadeQueued(second, blendRealDuration);

            currentPlay = second;
        }

        /// <summary>
        /// 添加一个播放的动画
        /// </summary>
        /// <param name="type">播放动画.</param>
        public void PlayQueuedAnimation(string type)
        {
            if (null == animat || null == animat[type])
            {
                return;
            }

            // A looping current clip would never finish, so the new clip cross-fades in instead of
            // waiting in the queue.
            if (null != animat[currentPlay] && animat[currentPlay].wrapMode == WrapMode.Loop)
            {
                CrossFadeAnimation(type);
            }
            else
            {
                currentPlay = type;
                animat.PlayQueued(type, QueueMode.CompleteOthers);
            }
        }

        public void CrossFadeAnimation(string type, bool forceReplay = false)
        {
            if (null == animat || null == animat[type])
            {
                return;
            }

            // Repeating the current clip without forceReplay does nothing, so repeated calls do
            // not restart it.
            if (type.Equals(currentPlay))
            {
                if (forceReplay)
                {
                    animat[type].normalizedTime = 0f;
                    animat.CrossFade(type, blendRealDuration);
                }
            }
            else
            {
                currentPlay = type;

                animat.CrossFade(type, blendRealDuration);
            }
        }

        public void SampleAnimationToTime(string clip, float time)
        {
            if (null == animat)
            {
                return;
            }

            // Enabling the state and sampling poses the model at once, whether or not anything is
            // playing.
            currentPlay = clip;
            animat[clip].time = time;
            animat[clip].enabled = true;
            animat.Sample();
        }

        public void SampleAnimationToProgress(string clip, float progress)
        {
            if (null == animat)
            {
                return;
            }

            currentPlay = clip;
            // Progress is normalized, so 0.5 on a 2 s clip poses it at 1 s.
            animat[clip].normalizedTime = progress;
            animat[clip].enabled = true;
            animat.Sample();
        }
    }
}
