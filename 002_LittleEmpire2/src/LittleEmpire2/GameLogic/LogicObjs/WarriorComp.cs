using System;
using UnityEngine;
using VALRORIO;
using VALRORIO.Actions;
using LittleEmpire2.Base.Util;
using VALRORIO.Configs;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic.Camera;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    /// <summary>
    /// Sibling components (animation, effect, HP) come from the same Owner in OnResLoaded. Until
    /// then m_anim is null, so Update returns at once.
    /// </summary>
    public class WarriorComp : LogicObjComp
    {
        /// <summary>
        /// Per-frame shader effect that Update is driving. The FadeIn states raise m_blendWeight
        /// from 0 to 1, and the FadeOut states lower it back and then reset to eNull. eWeakness has
        /// no per-frame work and is left only through OnFlagOff.
        /// </summary>
        public enum SpEffectState
        {
            eNull,
            eStoneFadeIn,
            eStoneFadeOut,
            eIcedOverFadeIn,
            eIcedOverFadeOut,
            eWeakness,
        }

        private const float kMaxRotationSpeed = 1;

        /// <summary>
        /// Clip names looked up on the model's and the sheep's Animation. Several constants share
        /// one clip name, so states that use different constants can still play the same clip.
        /// </summary>
        public const string kIdleReadyBattle = "idle";
        public const string kIdle = "idle";
        public const string kMoving = "walk";
        public const string kIdling = "idle";
        public const string kHurting = "hurt";
        public const string kDead = "dead";
        public const string kAttacking = "skill";
        public const string kWin = "play";
        public const string kRushWin = "play";

        /// <summary>
        /// WaterbumpTex and StoneEffectTex are loaded from Resources the first time OnFlagOn needs
        /// them and kept in static fields, so every warrior shares one copy.
        /// </summary>
        private static Texture WaterbumpTex; 
        private static Texture WaterRefracTex; 
        private static Texture StoneEffectTex;

        /// <summary>
        /// Sheep prefab, loaded once by ChangeToSheep and instantiated per warrior.
        /// </summary>
        private static UnityEngine.Object m_customSheepProto;

        /// <summary>
        /// Resolved from the owner's components in OnResLoaded. m_anim being non-null is what lets
        /// Update run.
        /// </summary>
        private AnimationComp m_anim;
        private EffectComp m_effectComp;
        private HPComp m_hpComp;

        // for standard shader
        private Material m_materialInstance;
        /// <summary>
        /// The shader the model's material had when it loaded. Each stone, ice, weakness or fade
        /// effect that swaps the shader sets this one back when it ends.
        /// </summary>
        private Shader m_standardShader;
        private Shader m_stoneShader;
        private Shader m_icedOverShader;
        private Shader m_weakShader;
        private Shader m_enterShader;
        // effect state
        private bool m_defaultBehaviour = false;
        /// <summary>
        /// m_beingDead moves Update into the death branch. m_deadEffectEnd and m_myTime time a
        /// separate one-second cleanup of effects after death.
        /// </summary>
        private bool m_beingDead = false;
        private bool m_deadEffectEnd = false;
        /// <summary>
        /// Alpha used during the death fade. It starts at 1 and drops by 2 per second, so the fade
        /// lasts about half a second.
        /// </summary>
        private float m_deadFadeTime = 0;
        /// <summary>
        /// Blend weight shared by the stone and ice effects, kept in 0..1. OnFlagOn resets it to 0
        /// for each new effect.
        /// </summary>
        private float m_blendWeight = 0;
        private float m_myTime = 0;
        /// <summary>
        /// True while the material uses the transparent enter shader, during the walk-in or the
        /// death fade. It keeps the shader from being reassigned every frame.
        /// </summary>
        private bool m_isInTransparent = false;
        private SpEffectState m_nowSpEffectState = SpEffectState.eNull;

        // change scale and change to sheep
        private Vector3 m_originalScale = Vector3.one;
        /// <summary>
        /// Endpoints of the scale interpolation. m_lerpStartTimeScale is its parameter, and any
        /// value of 1 or more means no scale lerp is running, which is why it starts at 1.
        /// </summary>
        private Vector3 m_fromScale;
        private Vector3 m_toScale;
        private float m_lerpStartTimeScale = 1f;
        /// <summary>
        /// Rotation lerp progress, which also starts at 1 so that nothing runs. It advances by
        /// m_rotationLerpTime per second, so the default rate of 4 finishes a turn in about a
        /// quarter second.
        /// </summary>
        private float m_lerpStartTimeRotation = 1f;
        // lerp time
        private float m_rotationLerpTime = 4f;

        private Quaternion m_fromRotation;
        private Quaternion m_toRotation;

        /// <summary>
        /// Recorded by OnStartAction. While this warrior is alive and its object exists,
        /// OnStateChanged does not force the model to face forward.
        /// </summary>
        private Warrior m_warrior;
        private GameObject m_attackerGameObject;
        private Warrior m_attackerWarrior;

        /// <summary>
        /// Looks up the warrior config for id and star level. It then reads moveActRate from the
        /// hero config, which also depends on the star level, or from the plain warrior config. It
        /// returns 1 when no proto config is found.
        /// </summary>
        public static float GetWalkSpeedScale(int id,int starLevel)
        {
            WarriorConfig config = VALRORIO.Configs.ConfigsManager.Instance.GetWarriorConfig(id,starLevel);
            PBWarriorConf pb;
            if (config.isHero)
                pb = App.Instance.configMgr.GetHeroConf(config.configID, starLevel);
            else
                pb = App.Instance.configMgr.GetWarriorConf(config.configID);
            if (pb != null)
                return pb.moveActRate;
            return 1f;
        }

        /// <summary>
        /// While true, the idle, waiting and moving states drive the sheep's Animation instead of
        /// the warrior's. The dead, win and lose states turn the sheep back first.
        /// </summary>
        public bool m_sheepIdleFlag = false;
        public GameObject CustomSheepObject;
        public Animation SheepAnim;

        /// <summary>
        /// Must run before the model resource loads, because OnResLoaded and every handler read
        /// m_warrior.
        /// </summary>
        public void Initiate(Warrior warrior)
        {
            m_warrior = warrior;
        }

        /// <summary>
        /// Base warriors get only the HP handler and the effect component's flag handlers. All
        /// other warriors also get the state, action, effect, flag and miss handlers. m_effectComp
        /// must already be set, which is why OnResLoaded fetches the components before calling
        /// this. OnDestoryInternal has to remove exactly the same set.
        /// </summary>
        void AddListener()
        {
            m_warrior.OnDeltaHp += OnDeltaHp;

            if (!m_warrior.IsBase)
            {
                m_warrior.OnStartAction += OnStartAction;
                m_warrior.OnAddEffect += OnAddEffect;
                m_warrior.OnRemoveEffect += OnRemoveEffect;
                m_warrior.OnFlagOn += OnFlagOn;
                m_warrior.OnFlagOff += OnFlagOff;
                m_warrior.OnStateChanged += OnStateChanged;
                m_warrior.BigSpellFailed += OnBigSpellFailed;
                m_warrior.OnMiss += OnMiss;
            }

            m_warrior.OnFlagOn += m_effectComp.OnFlagOn;
            m_warrior.OnFlagOff += m_effectComp.OnFlagOff;
        }

        /// <summary>
        /// Unsubscribes the same handlers as AddListener, using the same IsBase test so that the
        /// two lists match. The material came from renderer.material, which gives this renderer its
        /// own copy, so it is destroyed here explicitly.
        /// </summary>
        protected override void OnDestoryInternal()
        {
            m_warrior.OnDeltaHp -= OnDeltaHp;

            if (!m_warrior.IsBase)
            {
                m_warrior.OnStartAction -= OnStartAction;
                m_warrior.OnAddEffect -= OnAddEffect;
                m_warrior.OnRemoveEffect -= OnRemoveEffect;
                m_warrior.OnFlagOn -= OnFlagOn;
                m_warrior.OnFlagOff -= OnFlagOff;
                m_warrior.OnStateChanged -= OnStateChanged;
                m_warrior.BigSpellFailed -= OnBigSpellFailed;
                m_warrior.OnMiss -= OnMiss;
            }

            m_warrior.OnFlagOn -= m_effectComp.OnFlagOn;
            m_warrior.OnFlagOff -= m_effectComp.OnFlagOff;

            if (m_materialInstance != null)
            {
                GameObject.DestroyImmediate(m_materialInstance);
                m_materialInstance = null;
            }
        }

        /// <summary>
        /// Removes the whole logic object by unit id. It is used at the end of the death fade, and
        /// directly when a death happens during a replay.
        /// </summary>
        void DestoryWarrior()
        {
            App.Instance.LogicSceneMgr.DestroyLogicObj(Owner.UnitID);
        }

        // Use this for initialization
        protected override void OnResLoaded(GameObject go)
        {
            base.OnResLoaded(go);

            m_anim = Owner.GetComp(LogicObjCompID.Animation) as AnimationComp;
            m_effectComp = Owner.GetComp(LogicObjCompID.Effect) as EffectComp;
            m_hpComp = Owner.GetComp(LogicObjCompID.HP) as HPComp;

            AddListener();

            // Base warriors are hidden and never get a material or shaders assigned.
            if (m_warrior.IsBase)
            {
                go.SetActive(false);
                return;
            }

            // get material&shader
            SkinnedMeshRenderer skinnedMeshRenderer = go.GetComponentInChildren<SkinnedMeshRenderer>();
            // Reading .material clones the shared material for this renderer, so colour and shader
            // changes affect only this warrior.
            m_materialInstance = skinnedMeshRenderer.material;
            m_standardShader = m_materialInstance.shader;
            // Shaders for the walk-in and death fades, stone, ice and weakness. Weakness is looked
            // up by the same shader name as ice and differs only by the colour OnFlagOn sets.
            m_enterShader = Shader.Find("Transparent/Diffuse");
            m_stoneShader = Shader.Find("Custom/CharStone");
            m_icedOverShader = Shader.Find("Custom/IcedOver");
            m_weakShader = Shader.Find("Custom/IcedOver");

            PBWarriorConf setting;
            if (m_warrior.IsHero)
                setting = App.Instance.configMgr.GetHeroConf(m_warrior.TypeID,
                    ((VALRORIO.Data.HeroInfo)m_warrior.inf_).star);
            else
                setting = App.Instance.configMgr.GetWarriorConf(m_warrior.TypeID);

            // Local rotation is reset, then the world facing is set. The opposite side looks along
            // +x and the other side along -x, the same directions FaceForward uses.
            go.transform.localRotation = Quaternion.identity;
            //设置朝向
            if (m_warrior.IsOpposite)
            {
                go.transform.rotation = Quaternion.Euler(0, 90, 0);
            }
            else
            {
                go.transform.rotation = Quaternion.Euler(0, -90, 0);
                // A mirror value of 1 flips the x scale. Because m_originalScale is captured after
                // this, the flip survives later ScaleWarriorTo calls.
                if (setting.mirror == 1)
                { //水平镜像翻转
                    go.transform.localScale = new Vector3(-1, 1, 1);
                }
            }

            //如果有破甲状态增大模型
            foreach (Spell spell in m_warrior.Spells)
                if (spell.mConfig.configID == 40000223)
                {
                    // The model is enlarged before m_originalScale is cached, so the enlarged size
                    // becomes the base that ScaleWarriorTo multiplies. For example, a mirrored
                    // model becomes (-1.3,1.3,1.3), and a later 1.2 scale flag targets
                    // (-1.56,1.56,1.56).
                    go.transform.localScale *= 1.3f;
                    break;
                }

            //缓存模型大小
            m_originalScale = go.transform.localScale;

            // Warriors start in their looping walk clip as they enter the battlefield.
            PlayPrepareBattleRunAnimation(go, setting);
        }

        /// <summary>
        /// Only clips that exist on the model are set to loop. Accessing animation[name] returns
        /// null for a missing clip.
        /// </summary>
        private void PlayPrepareBattleRunAnimation(GameObject model, PBWarriorConf config)
        {
            Animation animation = model.GetComponent<Animation>();

            if (null != animation[kMoving])
            {
                animation[kMoving].wrapMode = WrapMode.Loop;
            }

            if (null != animation[kIdleReadyBattle])
            {
                animation[kIdleReadyBattle].wrapMode = WrapMode.Loop;
            }

            if (null != animation[kWin])
            {
                animation[kWin].wrapMode = WrapMode.Loop;
            }

            // Walk playback speed is moveActRate × 1.5, so a rate of 0.8 plays at 1.2. A random
            // start point, applied with Sample, keeps warriors spawned together from stepping in
            // sync.
            if (null != animation[kMoving])
            {
                animation[kMoving].speed = config.moveActRate * 1.5f;
                animation[kMoving].normalizedTime = UnityEngine.Random.Range(0, 1.0f);
                animation.Sample();
                animation.Play(kMoving);
            }
        }

        /// <summary>
        /// Each frame applies the rotation and scale lerps first. After that exactly one of three
        /// branches runs: the walk-in fade, the death sequence, or the special shader effect.
        /// </summary>
        void Update()
        {
            // Nothing happens until the warrior belongs to an army and the model resources are
            // loaded.
            if (m_warrior.Army == null)
            {
                return;
            }

            if (null == m_anim)
            {
                return;
            }

            // The buff speed scale is pushed to the animation component every frame, so speed
            // buffs take effect at once.
            m_anim.UpdateSpeed(m_warrior.BuffSpeedScale);

            // 旋转插值
            if (m_lerpStartTimeRotation < 1)
            {
                // The parameter is advanced inside the call. Quaternion.Slerp clamps it to 1, so
                // the last frame lands on m_toRotation even when the value overshoots. At 60 fps
                // with rate 4, it grows by about 0.067 per frame and passes 1 after 15 frames.
                Owner.gameObject.transform.rotation = Quaternion.Slerp(m_fromRotation, m_toRotation, (m_lerpStartTimeRotation += m_rotationLerpTime * Time.deltaTime));
            }

            // 缩放插值
            if (m_lerpStartTimeScale < 1)
            {
                // The scale lerp advances at 1 per second, so it takes about one second.
                // Vector3.Slerp also clamps the parameter at 1.
                Owner.gameObject.transform.localScale = Vector3.Slerp(m_fromScale, m_toScale, (m_lerpStartTimeScale += Time.deltaTime));
            }

            // 渐入阶段
            if (!m_defaultBehaviour)
            {
                // WalkingProcess is used directly as alpha. While it is below 1, the transparent
                // shader is set once. At 1, the standard shader returns and m_defaultBehaviour
                // turns on, which is how this branch ends, apart from the waiting state setting
                // the same flag. The death and effect branches run only after that.
                float transparency = m_warrior.WalkingProcess;
                if (transparency >= 1)
                {
                    transparency = 1;
                    m_defaultBehaviour = true;
                    m_materialInstance.shader = m_standardShader;
                    m_isInTransparent = false;
                }
                else
                {
                    // last batch start to transparent
                    if (!m_isInTransparent)
                    {
                        m_materialInstance.shader = m_enterShader;
                        m_isInTransparent = true;
                    }
                }

                // The alpha is written every frame of the walk-in, so the model becomes opaque as
                // WalkingProcess approaches 1.
                m_materialInstance.color = new Color(1, 1, 1, transparency);
            }
            // 如果死亡后渐变消失
            else if (m_beingDead)
            {
                // 如果渐变已经开始
                if (m_isInTransparent)
                {
                    // Alpha falls from 1 at 2 per second. At 60 fps it goes below 0 after about 30
                    // frames, and DestoryWarrior is then called.
                    m_deadFadeTime -= Time.deltaTime * 2;
                    if (m_deadFadeTime >= 0)
                    {
                        m_materialInstance.color = new Color(1, 1, 1, m_deadFadeTime);
                    }
                    else
                    {
                        // 过了渐变时间就彻底消失啦
                        DestoryWarrior();
                    }
                }
                else
                {
                    // 等待死亡动作完成，开始透明
                    if (!m_anim.isPlay)
                    {
                        // Once the death clip has stopped playing, the HP bar is hidden, the
                        // transparent shader is set and the fade starts at alpha 1.
                        if (m_hpComp != null)
                        {
                            m_hpComp.HideHPProgressBarImmediately();
                        }
                        m_materialInstance.shader = m_enterShader;
                        m_isInTransparent = true;
                        m_deadFadeTime = 1;
                        m_effectComp.DestoryAllEffectEffects();
                    }
                }

                // This timer runs independently of the fade. One second after death the effects
                // are destroyed whether or not the fade has begun.
                if (!m_deadEffectEnd)
                {
                    m_myTime += Time.deltaTime;
                    if (m_myTime > 1)
                    {
                        m_effectComp.DestoryAllEffectEffects();
                        m_deadEffectEnd = true;
                    }
                }
            }
            // 其他buff等效果
            else
            {
                switch (m_nowSpEffectState)
                {
                    case SpEffectState.eNull:
                        break;
                    case SpEffectState.eStoneFadeIn:
                        // Stone weight rises by 1 per second and is clamped at 1. The animation
                        // alpha weight is driven the opposite way, so it reaches 0 at full stone.
                        m_blendWeight += Time.deltaTime;
                        if (m_blendWeight > 1)
                        {
                            m_blendWeight = 1;
                        }

                        if (m_blendWeight <= 1)
                        {
                            m_materialInstance.SetFloat("_BlendWeight", m_blendWeight);
                        }

                        this.m_anim.m_myAlphaWeight = 1.0f - m_blendWeight;
                        break;
                    case SpEffectState.eStoneFadeOut:
                        // Stone fades out twice as fast as it fades in, about half a second. At 0
                        // the standard shader and eNull are restored. The alpha weight goes back
                        // to 1 as the blend weight reaches 0.
                        m_blendWeight -= Time.deltaTime * 2f;
                        m_materialInstance.SetFloat("_BlendWeight", m_blendWeight);

                        if (m_blendWeight <= 0)
                        {
                            m_blendWeight = 0;
                            m_materialInstance.shader = m_standardShader;
                            m_nowSpEffectState = SpEffectState.eNull;
                        }
                        this.m_anim.m_myAlphaWeight = 1.0f - m_blendWeight;
                        break;
                    case SpEffectState.eIcedOverFadeIn:
                        // _icyness is 5 − 4.5 × weight: weight 0 gives 5, 0.5 gives 2.75, and 1
                        // gives 0.5. The fade-out walks the same curve back at 1 per second, then
                        // restores the standard shader.
                        m_blendWeight += Time.deltaTime;
                        if (m_blendWeight > 1)
                        {
                            m_blendWeight = 1;
                        }

                        if (m_blendWeight <= 1)
                        {
                            m_materialInstance.SetFloat("_icyness", (float)(5f - 4.5f * m_blendWeight));
                        }
                        break;
                    case SpEffectState.eIcedOverFadeOut:
                        m_blendWeight -= Time.deltaTime;
                        m_materialInstance.SetFloat("_icyness", (float)(5f - 4.5f * m_blendWeight));

                        if (m_blendWeight <= 0)
                        {
                            m_blendWeight = 0;
                            m_materialInstance.shader = m_standardShader;
                            m_nowSpEffectState = SpEffectState.eNull;
                        }
                        break;
                    // eWeakness ends up here. Its look is set once in OnFlagOn and has no
                    // per-frame change.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 开始之后飞出一个武器射到目标
        /// </summary>
        void OnStartAction(WarAction action)
        {
            // Only weapon actions matter, and nothing happens during replays. A weapon visual is
            // spawned when the action's speed is nonzero. If the bullet has no defender and the
            // owner is a non-base warrior with a scene object, that owner and its object are
            // remembered as the attacker.
            if (action is WeaponAction)
            {
                if (LittleEmpire2.GameLogic.GameState.Battle3DState.isReplaying)
                    return;

                if (((WeaponAction)action).speed != 0)
                    LogicObjFactory.CreateWeapon(SysUtil.CreateGUID(), (WeaponAction)action);

                if (action.Owner != null && !action.Owner.IsBase && ((WeaponAction)action).Bullet.defender == null)
                {
                    LogicObj obj = App.Instance.LogicSceneMgr.GetLogicObjectByWarrior(action.Owner);
                    if (null != obj && null != obj.gameObject)
                    {
                        m_attackerWarrior = action.Owner;
                        m_attackerGameObject = obj.gameObject;
                    }
                }
            }
        }

        // 如果攻击miss了，飘字
        public void OnMiss(Warrior warrior, Bullet bullet)
        {
            if (m_hpComp != null)
            {
                m_hpComp.ShowMiss();
            }
        }

        private void OnFlagOn(int effectEnum)
        {
            // Replays skip all flag visuals, including the undo in OnFlagOff, so the two handlers
            // stay in step.
            if (LittleEmpire2.GameLogic.GameState.Battle3DState.isReplaying) return;

            var config = App.Instance.configMgr.GetFlagEffectConf(effectEnum);
            if (config == null) return;

            // set sp
            if (!string.IsNullOrEmpty(config.showStringID) && m_warrior.IsHero)
            {
                // Heroes show the localized buff text from the flag config above their HP bar.
                m_hpComp.ShowBuff(App.Instance.TextMgr.GetMutiText(config.showStringID));
            }

            // effectSpecialShow picks the look. Values 2, 3 and 4 give stone, ice and weakness:
            // each swaps the shader and resets m_blendWeight so that Update starts from 0. Value 5
            // enlarges the model to 1.2 times its original scale, and 6 turns it into a sheep.
            // Other values do nothing here.
            switch (config.effectSpecialShow)
            {
                case 2:
                    m_nowSpEffectState = SpEffectState.eStoneFadeIn;
                    m_blendWeight = 0;
                    m_materialInstance.shader = m_stoneShader;
                    // The texture is loaded from Resources on first use only, then reused through
                    // the static field.
                    if (null == StoneEffectTex) StoneEffectTex = Resources.Load("StoneEffectTex") as Texture;
                    m_materialInstance.SetTexture("_StoneTex", StoneEffectTex);
                    break;
                case 3:
                    m_nowSpEffectState = SpEffectState.eIcedOverFadeIn;
                    m_blendWeight = 0;
                    m_materialInstance.shader = m_icedOverShader;
                    if (null == WaterbumpTex) WaterbumpTex = Resources.Load("WaterbumpTex") as Texture;
                    m_materialInstance.SetTexture("_icyNormals", WaterbumpTex);
                    m_materialInstance.SetTexture("_mainNormals", WaterbumpTex);
                    m_materialInstance.SetColor("_icyColor", new Color(0.5215687f, 0.8823529f, 0.9568627f));
                    break;
                case 4:
                    m_nowSpEffectState = SpEffectState.eWeakness;
                    m_blendWeight = 0;
                    m_materialInstance.shader = m_weakShader;
                    m_materialInstance.SetColor("_icyColor", new Color(0.4745098f, 0.5529412f, 0.3960784f));
                    break;
                case 5:// 放大
                    ScaleWarriorTo(1.2f);
                    break;
                case 6:// 变羊
                    ChangeToSheep();
                    break;
                default:
                    break;
            }
        }

        private void OnFlagOff(int effectEnum)
        {
            if (LittleEmpire2.GameLogic.GameState.Battle3DState.isReplaying) return;


            var config = App.Instance.configMgr.GetFlagEffectConf(effectEnum);
            if (config == null) return;

            // Undoes OnFlagOn by effectSpecialShow. Values 2 and 3 only start a fade-out, which
            // Update finishes before it restores the standard shader. Value 4 restores the shader
            // at once. Value 5 lerps back to the original scale, and 6 turns the sheep back.
            switch (config.effectSpecialShow)
            {
                case 2:
                    m_nowSpEffectState = SpEffectState.eStoneFadeOut;
                    break;
                case 3:
                    m_nowSpEffectState = SpEffectState.eIcedOverFadeOut;
                    break;
                case 4:
                    m_materialInstance.shader = m_standardShader;
                    m_nowSpEffectState = SpEffectState.eNull;
                    break;
                case 5:
                    ScaleWarriorTo(1);
                    break;
                case 6:
                    BackFromSheep();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A faint cross-fades to idle. It then plays hurt once, followed by idle looped.
        /// </summary>
        void OnAddEffect(int effectId, AbilityType typeEnum)
        {
            if (LittleEmpire2.GameLogic.GameState.Battle3DState.isReplaying)
                return;

            if (typeEnum == AbilityType.faint)
            {
                m_anim.CrossFadeAnimation(kIdling, false);
                m_anim.PlayDoubleAnimationWithSecoundLooped(kHurting, kIdling);
            }
        }

        /// <summary>
        /// Subscribed and unsubscribed like the other handlers, but it does nothing.
        /// </summary>
        void OnRemoveEffect(AbilityType type)
        {
        }

        /// <summary>
        /// Base warriors show a hit marker and play a sound. Other warriors show a damage or heal
        /// number, possibly shake, and play a hit sound. Nothing is shown during replays.
        /// </summary>
        void OnDeltaHp(Warrior warrior, int delta, float damagePre, DamageType damageType)
        {
            // if we don't want to show battle, then return
            if (LittleEmpire2.GameLogic.GameState.Battle3DState.isReplaying)
                return;

            // The marker prefab spawns at the base's x, at height 0.5, with z taken from the
            // StartZWorld of the warrior passed in. PoolDeleter removes it after 1 second. Bases
            // skip everything below.
            if (m_warrior != null && m_warrior.IsBase)
            {
                var barrierFire = App.Instance.LogicSceneMgr.SpawnBattlePrefab("shoujiceshi_melee",
                    new Vector3(Owner.gameObject.transform.position.x, 0.5f, warrior.StartZWorld));

                // add pool despawn later
                PoolDeleter poolDeleter = barrierFire.AddComponent<PoolDeleter>();
                poolDeleter.SetDeleteDelay(1);

                App.Instance.SoundMgr.Play("atkdoor", false, false, 1);
                return;
            }

            // effect
            if (delta == 0)
            {
                // An HP change of zero produces no number, shake or sound.
                return;
            }
            // A positive damagePre calls AddDeltaHpEffect with false as its fourth argument. Zero
            // or negative calls it with true, and a negative value also shakes the model. The
            // third argument says whether HP is now at or below zero.
            if (damagePre > 0)
            {
                if (null != m_effectComp && m_warrior != null)
                {
                    m_effectComp.AddDeltaHpEffect(delta, damageType, m_warrior.HpRate <= 0, false, m_warrior.IsOpposite);
                }
            }
            else
            {
                if (damagePre <= 0)
                {
                    if (null != m_effectComp && m_warrior != null)
                    {
                        m_effectComp.AddDeltaHpEffect(delta, damageType, m_warrior.HpRate <= 0, true, m_warrior.IsOpposite);
                    }

                    if (damagePre < 0 && delta != 0 && warrior != null)
                    {
                        if (m_anim != null)
                        {
                            m_anim.Shake(1);
                        }
                    }
                }
            }

            // The hit sound plays for every nonzero change on non-base warriors.
            m_effectComp.PlaySkillHitSound(delta);
        }

        /// <summary>
        /// Subscribed and unsubscribed like the other handlers, but it does nothing.
        /// </summary>
        void OnBigSpellFailed(int a, int b)
        {
        }

        /// <summary>
        /// State changes are ignored while the component is disabled, or while the battle is not in
        /// its fighting or result phase.
        /// </summary>
        void OnStateChanged(Warrior.State state, Warrior.State old)
        {
            if (!enabled)
            {
                return;
            }

            // 不是战斗状态就不播放动作
            if (LittleEmpire2.GameLogic.GameState.Battle3DState.battleState != LittleEmpire2.GameLogic.GameState.Battle3DState.EBattleState.eFighting
                && LittleEmpire2.GameLogic.GameState.Battle3DState.battleState != LittleEmpire2.GameLogic.GameState.Battle3DState.EBattleState.eResult)
            {
                return;
            }

            // Every state except spelling turns the model forward unless a living attacker with an
            // object was recorded. It also makes the owner object active again.
            if (state != Warrior.State.spelling)
            {
                if (m_attackerWarrior == null || m_attackerWarrior.IsDead || m_attackerGameObject == null)
                {
                    FaceForward();
                }
                if (!Owner.gameObject.activeSelf)
                {
                    Owner.gameObject.SetActive(true);
                }
            }

            switch (state)
            {
                case Warrior.State.idling:
                    // A sheep plays its own idle clip instead of the warrior's.
                    if (m_sheepIdleFlag)
                    {
                        PlaySheepIdle();
                    }
                    else
                    {
                        m_anim.CrossFadeAnimation(kIdling, false);
                    }
                    break;
                case Warrior.State.waiting:
                    if (LittleEmpire2.GameLogic.GameState.Battle3DState.isReplaying)
                        break;

                    // Idle is restarted only when the state actually changed or another clip is
                    // playing, so a repeated waiting event does not restart it. Setting
                    // m_defaultBehaviour also ends the walk-in fade branch of Update.
                    if (m_sheepIdleFlag)
                    {
                        PlaySheepIdle();
                    }
                    else if (!state.Equals(old) || !kIdling.Equals(m_anim.currentPlay))
                    {
                        m_anim.CrossFadeAnimation(kIdling, false);
                    }
                    m_defaultBehaviour = true;
                    break;
                case Warrior.State.moving:
                    if (LittleEmpire2.GameLogic.GameState.Battle3DState.isReplaying)
                        break;

                    // Walking always faces forward. The walk clip is restarted only when the state
                    // changed or another clip is playing.
                    FaceForward();
                    if (m_sheepIdleFlag)
                    {
                        PlaySheepWalk();
                    }
                    else if (!state.Equals(old) || !kMoving.Equals(m_anim.currentPlay))
                    {
                        m_anim.CrossFadeAnimation(kMoving, false);
                    }
                    break;
                case Warrior.State.attacking:
                    if (LittleEmpire2.GameLogic.GameState.Battle3DState.isReplaying)
                        break;

                    // A nonzero spell id goes through LaunchSkill. Otherwise the attack clip at
                    // ExtAttackIndex is used when that index is in range, and the first clip when
                    // it is not: with 3 clips, index 5 plays animations[0]. Start effects follow,
                    // and the model faces the target, or faces forward when the target is a base.
                    if (m_warrior.SpellId != 0)
                    {
                        LaunchSkill();
                    }
                    else
                    {
                        PBSkillConf skill = App.Instance.configMgr.GetSkillConf(m_warrior.SpellId);
                        if (skill.animations.Count > 0)
                        {
                            m_anim.CrossFadeAnimation(
                                m_warrior.CurrSpell.ExtAttackIndex >= skill.animations.Count ? skill.animations[0] : skill.animations[m_warrior.CurrSpell.ExtAttackIndex], 
                                true
                            );
                        }
                        m_effectComp.LaunchStartEffects(m_warrior.SpellId);
                        
                        if (m_warrior.TargetWarrior != null)
                        {
                        	if(m_warrior.TargetWarrior.IsBase)
	                            FaceForward();
	                        else
                            	FaceTarget();
                        }
                    }
                    break;
                case Warrior.State.spelling:
                    if (LittleEmpire2.GameLogic.GameState.Battle3DState.isReplaying)
                        break;

                    // While the battle is freezing, opposite-side warriors are added to the
                    // freezing layer. A spell that interrupts an attack first cancels that
                    // attack's start effects. A camera tween follows the spell.
                    if (m_warrior.IsOpposite && LittleEmpire2.GameLogic.GameState.Battle3DState.freezing)
                    {
                        App.Instance.LogicSceneMgr.AddToFreezingLayer(Owner.gameObject, Owner.gameObject, false);
                    }

                    if (old == Warrior.State.attacking)
                    {
                        m_effectComp.TryCancelLaunchedStartEffects();
                    }

                    LaunchSkill();

                    if (LittleEmpire2.GameLogic.GameState.Battle3DState.freezing)
                    {
                        StartSpellTween(m_warrior.IsOpposite);
                    }

                    break;
                case Warrior.State.hurting:
                    if (LittleEmpire2.GameLogic.GameState.Battle3DState.isReplaying)
                        break;

                    // A sheep keeps its current clip. Hurting cancels delayed and launched start
                    // effects in both cases.
                    if (!m_sheepIdleFlag)
                    {
                        SetAnimation(kHurting);
                    }

                    // 取消技能
                    m_effectComp.TryCancelDelayEffects();
                    m_effectComp.TryCancelLaunchedStartEffects();
                    break;
                // Start effects are cancelled, any sheep is reverted and the shadow is hidden. A
                // replay destroys the warrior at once. Otherwise a dead effect is created and
                // HideInTime is removed. m_beingDead then starts Update's death branch with a
                // fresh one-second timer. The alpha weight goes back to full and the standard
                // shader returns, so that Update can later swap in the transparent one.
                case Warrior.State.dead:
                    //记得把start效果取消
                    m_effectComp.TryCancelLaunchedStartEffects();
                    if (m_sheepIdleFlag)
                    {
                        BackFromSheep();
                    }


                    //取消阴影显示
                    CharacterDataComp charcterDataCp = this.Owner.GetComp(LogicObjCompID.CharacterData) as CharacterDataComp;
                    if(charcterDataCp != null)
                        charcterDataCp.HideShadow();
                    
                    if (LittleEmpire2.GameLogic.GameState.Battle3DState.isReplaying)
                    {
                        DestoryWarrior();
                        if (m_warrior.IsHero)
                        {
                            m_hpComp.HideHPProgressBarImmediately();
                        }
                    }
                    else
                    {
                        m_effectComp.CreateDeadEffect(m_warrior.TypeID);
                        if (m_warrior.IsHero)
                        {
                            m_hpComp.HideHPProgressBarImmediately();
                        }

                        // 死亡的时候强制关闭状态栏
                        var comp = Owner.gameObject.GetComponent<HideInTime>();
                        if (null != comp)
                        {
                            comp.enabled = false;
                            GameObject.Destroy(comp);
                        }

                        m_beingDead = true;
                        m_deadEffectEnd = false;
                        m_myTime = 0;

                        if (null != m_anim)
                        {
                            m_anim.m_myAlphaWeight = 1;
                        }
                        m_anim.CrossFadeAnimation(kDead, false);
                        m_materialInstance.shader = m_standardShader;
                    }
                    break;
                // The sheep is reverted and effects are cleaned up. Coming from an attack or a
                // spell, the win clip is queued after the current clip and the win effect plays.
                // Otherwise the win clip plays at once.
                case Warrior.State.win:
                    if (m_sheepIdleFlag)
                    {
                        BackFromSheep();
                    }
                    OnBattleEnd();
                    if (LittleEmpire2.GameLogic.GameState.Battle3DState.isReplaying)
                    {
                        m_anim.PlayWin(kWin);
                    }
                    else if (old == Warrior.State.attacking || old == Warrior.State.spelling)
                    {
                        m_anim.PlayQueuedAnimation(kWin);
                        m_effectComp.PlayWinEffect();
                    }
                    else
                    {
                        m_anim.PlayWin(kWin);
                    }
                    break;
                // Losers revert any sheep, clean up and return to idle.
                case Warrior.State.lose:
                    if (m_sheepIdleFlag)
                    {
                        BackFromSheep();
                    }
                    OnBattleEnd();
                    m_anim.CrossFadeAnimation(kIdle, false);
                    break;
                // Outside replays, rushing plays the same clip as winning.
                case Warrior.State.rushing:
                    {
                        if (LittleEmpire2.GameLogic.GameState.Battle3DState.isReplaying)
                        {
                            break;
                        }

                        m_anim.CrossFadeAnimation(kRushWin, false);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Cancels every pending and active effect. It undoes stone and ice looks by restoring full
        /// alpha weight and the standard shader.
        /// </summary>
        void OnBattleEnd()
        {
            m_effectComp.TryCancelLaunchedStartEffects();
            m_effectComp.TryCancelDelayEffects();
            m_effectComp.DestoryAllEffectEffects();

            m_anim.m_myAlphaWeight = 1f;
            m_materialInstance.shader = m_standardShader;
			
			//without this, 
			//the big attack char on horde's end disappears bug will be triggered if played record "child1"
			//as this object is added to freezing layer in previous battle state
			Owner.gameObject.SetActive(true);
        }

        /// <summary>
        /// Only applies when the current camera AI is a BattleObserveCamAI. It passes the display
        /// object, the spell's play time and the given side flag.
        /// </summary>
        void StartSpellTween(bool is_my_side)
        {
            BattleObserveCamAI ai = App.Instance.LogicSceneMgr.GameCamera.CurCameraAI as BattleObserveCamAI;
            if (ai != null)
            {
                ai.TweenSpell(Owner.DisplayObject, m_warrior.CurrSpell.ExtPlayTime, is_my_side);
            }
        }

        /// <summary>
        /// Turns the model, starts the skill animation through the animation component, shows the
        /// skill name for heroes and plays the start sound. The direction value is the current
        /// spell config's level.
        /// </summary>
        private void LaunchSkill()
        {
            // launch skill
            int animationIndex = m_warrior.CurrSpell.ExtAttackIndex;
            int skillConfigId = m_warrior.SpellId;
            int direction = m_warrior.CurrSpell.mConfig.level;

            PBSkillConf skillConf = App.Instance.configMgr.GetSkillConf(skillConfigId);

            // A nonzero actTurning faces the target unless it lies within 0.01 units horizontally,
            // which keeps LookRotation from receiving a near-zero vector. Otherwise the model
            // faces forward.
            if (skillConf.actTurning != 0)
            {
                Vector3 myPosition = new Vector3(Owner.gameObject.transform.position.x, 0, Owner.gameObject.transform.position.z);
                Vector3 targetPosition = new Vector3(m_warrior.TargetXWorld, 0, m_warrior.TargetZWorld);
                if (Vector3.Distance(myPosition, targetPosition) > 0.01f)
                {
                    FaceTarget();
                }
            }
            else
            {
                FaceForward();
            }            

            // The animation component gets the attack index, the skill config id, the direction
            // value and the flattened target position.
            m_anim.LaunchSkill(animationIndex, skillConfigId, direction, new Vector3(m_warrior.TargetXWorld, 0, m_warrior.TargetZWorld));

            // Heroes show the localized skill name above their HP bar.
            if (m_warrior.IsHero)
            {
                m_hpComp.ShowSkill(App.Instance.TextMgr.GetMutiText(skillConf.nameId));
            }

            //播放技能释放音效
            if (!string.IsNullOrEmpty(skillConf.starSound))
                App.Instance.SoundMgr.Play(skillConf.starSound, false, false, 1);
        }

        /// <summary>
        /// The target point uses the model's own height, so only the yaw changes.
        /// </summary>
        private void FaceTarget()
        {
            RotateToFace(new Vector3(m_warrior.TargetXWorld, Owner.gameObject.transform.position.y, m_warrior.TargetZWorld));
        }

        private void FaceForward()
        {
            // The opposite side faces +x and the other side −x, the same as the initial facing in
            // OnResLoaded.
            if (m_warrior.IsOpposite)
            {
                RotateToFace(Owner.gameObject.transform.position + Vector3.right);
            }
            else
            {
                RotateToFace(Owner.gameObject.transform.position + Vector3.left);
            }
        }

        /// <summary>
        /// Forces the clip to play, from a random point when isRandomPlay is set.
        /// </summary>
        private void SetAnimation(string animationName, bool isRandomPlay = false)
        {
            if (isRandomPlay)
            {
                m_anim.ForcePlayAnimationRandomProgress(animationName);
            }
            else
            {
                m_anim.ForcePlayAnimation(animationName);
            }
        }

        /// <summary>
        /// The start is the current local rotation. The goal is a yaw-only look rotation, with y
        /// removed so the model does not tilt. The rate resets to 4, and setting progress to 0
        /// starts Update's rotation lerp.
        /// </summary>
        private void RotateToFace(Vector3 targetPoint)
        {
            m_fromRotation = Owner.gameObject.transform.localRotation;
            Vector3 towardToward = targetPoint - Owner.gameObject.transform.position;
            m_toRotation = Quaternion.LookRotation(new Vector3(towardToward.x, 0, towardToward.z));
            m_rotationLerpTime = 4f;
            m_lerpStartTimeRotation = 0;
        }

        /// <summary>
        /// Same as RotateToFace, but the caller picks the rate: speed 2 turns in half a second.
        /// That rate stays in effect until the next RotateToFace resets it to 4.
        /// </summary>
        public void RotateToFaceBySpeed(Vector3 targetPoint, float speed)
        {
            m_fromRotation = Owner.gameObject.transform.localRotation;
            Vector3 towardToward = targetPoint - Owner.gameObject.transform.position;
            m_toRotation = Quaternion.LookRotation(new Vector3(towardToward.x, 0, towardToward.z));
            m_rotationLerpTime = speed;
            m_lerpStartTimeRotation = 0;
        }

        /// <summary>
        /// The target is relative to the cached original scale, not the current one, so scaling by
        /// 1.2 and then by 1 returns exactly to the original. For example, an original of (1,1,1)
        /// targets (1.2,1.2,1.2).
        /// </summary>
        private void ScaleWarriorTo(float scale)
        {
            m_fromScale = Owner.gameObject.transform.localScale;
            m_toScale = m_originalScale * scale;
            m_lerpStartTimeScale = 0;// start lerp
        }

        private void ChangeToSheep()
        {
            if (null == m_customSheepProto)
                m_customSheepProto = Resources.Load("sheep");

            if (null == CustomSheepObject)
            {
                // Each warrior creates its sheep instance once. The sheep is a child of the owner
                // at half scale with a zeroed local transform, and its walk and idle clips loop.
                CustomSheepObject = UnityEngine.Object.Instantiate(m_customSheepProto) as GameObject;
                CustomSheepObject.transform.parent = Owner.gameObject.transform;
                CustomSheepObject.transform.localScale = Vector3.one / 2f;
                CustomSheepObject.transform.localPosition = Vector3.zero;
                CustomSheepObject.transform.localRotation = Quaternion.identity;
                SheepAnim = CustomSheepObject.GetComponent<Animation>();
                SheepAnim[kIdling].wrapMode = WrapMode.Loop;
                SheepAnim[kMoving].wrapMode = WrapMode.Loop;
            }

            m_effectComp.PlaySheepEffect();

            // All of the owner's children are deactivated first, which includes a sheep from an
            // earlier transformation. The sheep and its children are then reactivated.
            Radical.DeactivateChildren(Owner.gameObject.transform);
            CustomSheepObject.SetActive(true);
            Radical.ActivateChildren(CustomSheepObject.transform);
            m_sheepIdleFlag = true;

            // The sheep plays hurt once, then idle follows in the queue.
            SheepAnim.Play(kHurting);
            SheepAnim.PlayQueued(kIdling);
        }

        /// <summary>
        /// Cross-fades the sheep to walking over 0.2 seconds. It does nothing if no sheep has been
        /// created.
        /// </summary>
        private void PlaySheepWalk()
        {
            if (null != SheepAnim)
            {
                SheepAnim.CrossFade(kMoving, 0.2f);
            }
        }

        /// <summary>
        /// Cross-fades the sheep to idle over 0.2 seconds. It does nothing if no sheep has been
        /// created.
        /// </summary>
        private void PlaySheepIdle()
        {
            if (null != SheepAnim)
            {
                SheepAnim.CrossFade(kIdling, 0.2f);
            }
        }

        /// <summary>
        /// The owner's children are activated, including the sheep, and then the sheep is
        /// deactivated. Clearing the flag returns the idle and moving states to the warrior's own
        /// clips.
        /// </summary>
        private void BackFromSheep()
        {
            Radical.ActivateChildren(Owner.gameObject.transform);
            CustomSheepObject.SetActive(false);
            m_sheepIdleFlag = false;

            // 如果正在死亡动画，那么这个动画就不要播放了
            if (!m_anim.isPlay)
            {
                m_anim.CrossFadeAnimation(kIdling, false);
            }
        }
    }
}
