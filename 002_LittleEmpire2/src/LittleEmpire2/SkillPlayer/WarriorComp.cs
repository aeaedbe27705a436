/*
 * Per-warrior visual state. FlagOn looks up a flag's config and, based on its effectSpecialShow
 * value, swaps in a stone, ice or weakness shader, records a scale target or turns the warrior
 * into a sheep; it then schedules FlagOff for 3 s later to undo the change. Update animates the
 * stone and ice fades frame by frame through StateTime, and PlayHurt plays a short hurt clip
 * before returning to idle. Start must run before FlagOn, because it caches the skinned mesh and
 * the shaders that the flag code uses.
 */
using System;
using com.zenmera.highlordserver.proto.config;

namespace LittleEmpire2.SkillPlayer
{
    public class WarriorComp : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Phase of the shader effect. Only the four fade values have Update cases; eWeakness keeps
        /// its shader unchanged until FlagOff.
        /// </summary>
        public enum SpEffectState
        {
            eNull = 0,
            eStoneFadeIn = 1,
            eStoneFadeOut = 2,

            eIcedOverFadeIn = 3,
            eIcedOverFadeOut = 4,

            eWeakness = 5
        }

        public int gid;

        public PBWarriorConf conf;

        /// <summary>
        /// The last clip requested by PlayIdle or PlayHurt.
        /// </summary>
        public string currentAnimation = "idle";

        
        private SpEffectState state = SpEffectState.eNull;
        /// <summary>
        /// Fade progress from 0 to 1, shared by the stone and ice effects; FlagOn resets it to 0.
        /// </summary>
        private float StateTime;
        UnityEngine.SkinnedMeshRenderer mesh;
        /// <summary>
        /// The material's original shader, cached in Start and restored when an effect ends.
        /// </summary>
        UnityEngine.Shader shader;
        UnityEngine.Shader stoneShader;
        UnityEngine.Shader IcedOverShader;
        UnityEngine.Shader WeaknessShader;
        UnityEngine.Shader TransparentDiffuseShader;
        /// <summary>
        /// These textures are static: each is loaded on first use and shared by every warrior.
        /// </summary>
        private static UnityEngine.Texture stoneDiffuseTex;
        private static UnityEngine.Texture IcedOverDiffuseTex;
        private static UnityEngine.Texture WeaknessDiffuseTex;

        //----------- 羊  Sheep
        private static UnityEngine.Object SheepRes = null;
        /// <summary>
        /// Created once per warrior on its first sheep change and reused afterwards; the loaded
        /// prefab in SheepRes is static and shared.
        /// </summary>
        public UnityEngine.GameObject SheepModel = null;
        public UnityEngine.Animation SheepAnimation = null;
        //----------- 羊 end 

        //----------- 巨大化  Gigantic
        private UnityEngine.Vector3 GiganticOriginScale = new UnityEngine.Vector3();
        private UnityEngine.Vector3 GiganticTargetScale;
        //设置为1，则要涨到多少为1；
        float scaleStage = 1f;
        UnityEngine.Vector3 scale = UnityEngine.Vector3.one;

        // Use this for initialization
        void Start()
        {
            // Assumes a SkinnedMeshRenderer exists somewhere under this object.
            mesh = base.gameObject.GetComponentInChildren<UnityEngine.SkinnedMeshRenderer>();
            shader = mesh.material.shader;
            // Shaders are found by name; Shader.Find returns null for a name it cannot find.
            TransparentDiffuseShader = UnityEngine.Shader.Find("Transparent/Diffuse");
            stoneShader = UnityEngine.Shader.Find("Custom/CharStone");
            IcedOverShader = UnityEngine.Shader.Find("Custom/IcedOver");
            WeaknessShader = UnityEngine.Shader.Find("Custom/HighlightFast");
        }

        /// <summary>
        /// Update is called once per frame.
        /// </summary>
        void Update()
        {
            switch (state)
            {
                // Stone fades in over one second. StateTime climbs by frame time up to 1, the
                // blend weight follows it and animation speed falls to 0; after 0.25 s the blend
                // is 0.25 and the speed is 0.75.
                case SpEffectState.eStoneFadeIn:
                    StateTime += UnityEngine.Time.deltaTime;
                    if (StateTime > 1f)
                    {
                        StateTime = 1f;
                    }
                    if (StateTime <= 1)
                    {
                        mesh.material.SetFloat("_BlendWeight", StateTime);
                    }
                    foreach (UnityEngine.AnimationState animationstate in base.animation)
                    {
                        animationstate.speed = 1 - StateTime;
                    }
                    break;
                case SpEffectState.eStoneFadeOut:
                    // Stone fades out twice as fast, taking 0.5 s from full. At 0 the original
                    // shader returns, the state resets and animation speed is back to 1.
                    StateTime -= UnityEngine.Time.deltaTime * 2;
                    mesh.material.SetFloat("_BlendWeight", StateTime);
                    if (StateTime <= 0)
                    {
                        StateTime = 0;
                        mesh.material.shader = shader;
                        state = SpEffectState.eNull;
                    }
                    foreach (UnityEngine.AnimationState animationstate in base.animation)
                    {
                        animationstate.speed = 1 - StateTime;
                    }
                    break;
                case SpEffectState.eIcedOverFadeIn:
                    StateTime += UnityEngine.Time.deltaTime;
                    if (StateTime > 1f)
                    {
                        StateTime = 1f;
                    }
                    if (StateTime <= 1)
                    {
                        // _icyness goes from 5 at the start to 0.5 at full effect, following 5 -
                        // 4.5 * StateTime.
                        mesh.material.SetFloat("_icyness", 5f - StateTime * 4.5f);
                    }
                    break;
                case SpEffectState.eIcedOverFadeOut:
                    // Ice fades out at normal speed, taking one second from full, then restores
                    // the original shader.
                    StateTime -= UnityEngine.Time.deltaTime;
                    mesh.material.SetFloat("_icyness", 5f - StateTime * 4.5f);
                    if (StateTime <= 0)
                    {
                        StateTime = 0;
                        mesh.material.shader = shader;
                        state = SpEffectState.eNull;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only one flag is remembered. A second FlagOn before FlagOff removes the earlier effect and
        /// replaces it, and its FlagOff replaces the pending one.
        /// </summary>
        private int lastFixedFlag;

        /// <summary>
        /// A flag without a config is ignored and leaves any active flag as it is. Otherwise any
        /// active flag is ended at once, with its pending FlagOff cancelled, before the new effect
        /// starts. A lastFixedFlag of 0 counts as no active flag.
        /// </summary>
        public void FlagOn(int flag)
        {
            var flagEffectConfig = App.Instance.configMgr.GetFlagEffectConf(flag);
            if(flagEffectConfig == null)
            {
                return;
            }
            if (lastFixedFlag != 0)
            {
                CancelInvoke("FlagOff");
                FlagOff();
            }
            lastFixedFlag = flag;
            // Values other than 2 to 6 change nothing visible, but the flag is still recorded and
            // FlagOff is still scheduled.
            switch (flagEffectConfig.effectSpecialShow)
            {
                case 2:  //石化
                    state = SpEffectState.eStoneFadeIn;
                    StateTime = 0;
                    mesh.material.shader = stoneShader;
                    if (null == stoneDiffuseTex)
                    {
                        stoneDiffuseTex = UnityEngine.Resources.Load("StoneEffectTex") as UnityEngine.Texture;
                    }
                    mesh.material.SetTexture("_StoneTex", stoneDiffuseTex);
                    break;
                case 3: //冰冻弱点
                    state = SpEffectState.eIcedOverFadeIn;
                    StateTime = 0;
                    mesh.material.shader = IcedOverShader;
                    if (null == IcedOverDiffuseTex)
                    {
                        IcedOverDiffuseTex = UnityEngine.Resources.Load("WaterbumpTex") as UnityEngine.Texture;
                    }
                    mesh.material.SetTexture("_icyNormals", IcedOverDiffuseTex);
                    mesh.material.SetTexture("_mainNormals", IcedOverDiffuseTex);
                    mesh.material.SetColor("_icyColor", new UnityEngine.Color(0.52156866f, 0.88235295f, 0.95686275f));
                    break;
                case 4: //全局瘟疫
                    state = SpEffectState.eWeakness;
                    StateTime = 0;
                    mesh.material.shader = WeaknessShader;
                    if (null == WeaknessDiffuseTex)
                    {
                        WeaknessDiffuseTex = UnityEngine.Resources.Load("WeaknessTex") as UnityEngine.Texture;
                    }
                    mesh.material.SetColor("_Color", new UnityEngine.Color(0.99607843f, 0.88235295f, 0.99215686f));
                    mesh.material.SetColor("_HiColor", new UnityEngine.Color(0.99607843f, 0.84705883f, 0.4509804f));
                    mesh.material.SetColor("_Colorize", new UnityEngine.Color(0.9607843f, 0.75686276f, 0.4862745f));
                    mesh.material.SetFloat("_ColorIntensity", 1f);
                    mesh.material.SetFloat("_Intensity", 1f);
                    mesh.material.SetFloat("_FlareIntensity", 1.24f);
                    mesh.material.SetFloat("_VflareSpeed", 2f);
                    mesh.material.SetFloat("_UflareScale", 2f);
                    mesh.material.SetFloat("_VflareScale", 0.1f);
                    mesh.material.SetFloat("_Seed", 0f);
                    mesh.material.SetTexture("_FlareTex", WeaknessDiffuseTex);
                    break;
                case 5:
                    ScaleWarriorTo(1.2f);
                    break;
                case 6: //化绵羊
                    ChangeToSheep();
                    break;
                default:
                    break;
            }
            // Every effect lasts a fixed 3 s, whatever its config says.
            Invoke("FlagOff", 3f);
        }

        public void FlagOff()
        {
			// If the recorded flag has no config, the method returns early and lastFixedFlag keeps
			// its value.
			var flagEffectConfig = App.Instance.configMgr.GetFlagEffectConf(lastFixedFlag);
			if(flagEffectConfig == null)
			{
				return;
			}
			lastFixedFlag = 0;
            // Stone and ice only switch Update into their fade-out phase, while the weakness
            // shader is removed at once.
            switch (flagEffectConfig.effectSpecialShow)
            {
                case 2:  //石化   
                    state = SpEffectState.eStoneFadeOut;
                    break;
                case 3: //冰冻弱点
                    state = SpEffectState.eIcedOverFadeOut;
                    break;
                case 4: // 瘟疫
                    mesh.material.shader = shader;
                    state = SpEffectState.eNull;
                    break;
                case 5:
                    ScaleWarriorTo(1f);
                    break;
                case 6: //取消绵羊
                    BackFromSheep();
                    break;
            }
        }

        // Gigantic
        private void ScaleWarriorTo(float targetScale)
        {
            // The target is scale times the factor, so 1.2 gives (1.2, 1.2, 1.2) whatever the
            // current localScale is. scaleStage goes back to 0.
            GiganticOriginScale = transform.localScale;
            GiganticTargetScale = scale * targetScale;
            scaleStage = 0;
        }

        /// <summary>
        ///  change to sheep
        /// </summary>
        void ChangeToSheep()
        {
            if (null == SheepRes)
            {
                SheepRes = UnityEngine.Resources.Load("sheep");
            }

            if (null == SheepModel)
            {
                // The sheep is placed at this warrior's origin as a child at half scale, with its
                // idle and walk clips set to loop.
                SheepModel = UnityEngine.Object.Instantiate(SheepRes) as UnityEngine.GameObject;
                
                SheepModel.transform.parent = transform;
                SheepModel.transform.localScale = UnityEngine.Vector3.one / 2;
                SheepModel.transform.localPosition = UnityEngine.Vector3.zero;
                SheepModel.transform.localRotation = UnityEngine.Quaternion.identity;

                SheepAnimation = SheepModel.GetComponent<UnityEngine.Animation>();
                SheepAnimation["idle"].wrapMode = UnityEngine.WrapMode.Loop;
                SheepAnimation["walk"].wrapMode = UnityEngine.WrapMode.Loop;
            }

            PlaySheepEffect();
            // SheepModel is a child of this transform, so it is switched on only after the call on
            // this transform's children.
            Radical.DeactivateChildren(gameObject.transform);       //隐藏力卡士
            SheepModel.SetActive(true);                             //显示绵羊
            Radical.ActivateChildren(SheepModel.transform);

            // Hurt plays first and idle is queued behind it.
            SheepAnimation.Play("hurt");
            SheepAnimation.PlayQueued("idle");
        }

        void PlaySheepWalk()
        {
            if (null != SheepAnimation)
            {
                SheepAnimation.CrossFade("walk", 0.2f);
            }
        }

        void PlaySheepIdle()
        {
            if (null != SheepAnimation)
            {
                SheepAnimation.CrossFade("idle", 0.2f);
            }
        }
        /// <summary>
        /// 恢复人形
        /// </summary>
        void BackFromSheep()
        {
            // Children are restored first and the sheep is hidden afterwards, for the same
            // parent-child reason. ChangeToSheep must have run first, since it creates SheepModel.
            Radical.ActivateChildren(transform);
            SheepModel.SetActive(false);
        }

        /// <summary>
        /// 播放Idle动作.
        /// </summary>
        void PlayIdle()
        {
            animation.wrapMode = UnityEngine.WrapMode.Loop;
            animation.animation.CrossFade("idle");
            currentAnimation = "idle";
        }

        /// <summary>
        /// Plays the hurt.
        /// </summary>
        public void PlayHurt()
        {
            // Hurt plays once and PlayIdle runs 0.3 s later; each call schedules its own PlayIdle.
            animation.wrapMode = UnityEngine.WrapMode.Once;
            animation.animation.CrossFade("hurt");

            Invoke("PlayIdle", 0.3f);
            currentAnimation = "hurt";
        }

        /// <summary>
        /// 播放召唤绵羊的特效
        /// </summary>
        public void PlaySheepEffect()
        {
            // The spawned effect gets a Deleter component and is not tracked here.
            UnityEngine.GameObject go = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("anyingsaman_yaoshu_002"), transform.position,
                UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
            go.AddComponent<Deleter>();
        }
    }
}
