/*
 * A warrior's spell slot that moves between idle, coolDown and ready. In coolDown, Update adds
 * time to mCDTime until the ratio ExtDelta reaches 1 and SetReady runs. Trigger first tries branch
 * spells, then draws an attack timing, finds targets and asks the caster to start the attack; on
 * success it restarts the cooldown and raises Trigged. ExecuteAttack later runs the configured
 * action on the targets or aim point stored by SetTargets or the trigger. BigSpell swaps the time
 * ratio for the owner's energy against the spell's energy cost.
 */
using VALRORIO.Configs;
using VALRORIO.Utils;

namespace VALRORIO
{
    public class Spell
    {
        protected enum State
        {
            idle,
            coolDown,
            ready,
        }

        /// <summary>
        /// Negative codes returned by Trigger and ExtBusyCaseID to say why a spell did not go off;
        /// a positive value means it can, or did. This class produces -2 and -3 itself,
        /// ExtBusyCaseID also gives -1 for a spell that is not ready, and other non-positive values
        /// pass through from the caster's CanEnergyAttackState.
        /// </summary>
        public const int BusyForDizziness = -1;
        public const int BusyUnlessAutoForInitiative = -2;
        public const int BusyForEffect = -3;
        public const int BusyForRang = -4;
        public const int BusyForMatic = -5;
        public Warrior mCaster;
        public SpellConfig mConfig;
        internal SpellBehavior mSpellBehavior;

        protected State mState;
        private int mBusyCaseID;
        private int mPrepareBusyFrame;
        /// <summary>
        /// Random delay before an automatic tap-spell cast; SpellBehavior counts it down, and
        /// BigSpell adds it to its remaining time.
        /// </summary>
        internal float extDelayTime;
        /// <summary>
        /// Counts up from 0 after a cast toward cooldownTime, and SetReady sets it to cooldownTime.
        /// </summary>
        private float mCDTime;
        private BranchSpell[] mBranchSpells;

        /// <summary>
        /// Targets and aim point of the pending cast. They are set by SetTargets or
        /// InitiativeTrigger, and mTargets is cleared at the end of ExecuteAttack.
        /// </summary>
        private Warrior[] mTargets;
        private float mAOEX;
        private float mAOEZ;
        private AttackTimeControll mAttack;

        public event Warrior.RunHandler Trigged;
        /// <summary>
        /// Passed as the delay to TriggerPassive for passive casts.
        /// </summary>
        internal float mPastTime = -1;

        internal Spell(SpellConfig config, Warrior caster)
        {
            this.mConfig = config;
            this.mCaster = caster;
            this.mAttack = new AttackTimeControll(config.attackTimes);
            // Every branch is built with this spell's level as its force type.
            if (config.branchSpells != null && config.branchSpells.Length > 0)
            {
                this.mBranchSpells = new BranchSpell[config.branchSpells.Length];
                for (int i = 0; i < this.mBranchSpells.Length; i++)
                {
                    this.mBranchSpells[i] = new BranchSpell(config.branchSpells[i], config.level, caster);
                }
            }
        }

        public bool isIdle
        {
            get { return this.mState == State.idle; }
        }

        public bool IsCD
        {
            get { return this.mState == State.coolDown; }
        }

        public bool IsTrigged
        {
            // Each read draws from the shared battle random, so each read consumes one draw and
            // may give a different answer.
            get { return this.mCaster.MgrRandom.RandomBoolean(this.mConfig.triggerChance); }
        }

        internal bool IsReady
        {
            get { return this.mState == State.ready; }
        }

        public virtual float ExtDelta
        {
            get
            {
                // Example: cooldownTime 8 and mCDTime 2 give 0.25. Values outside 0 to 1 are
                // clamped, so a cooldownTime of 0 with positive mCDTime gives infinity and then 1.
                float rt = this.mCDTime / this.mConfig.cooldownTime;
                if (rt < 0)
                {
                    return 0;
                }

                if (rt > 1)
                {
                    return 1;
                }
                return rt;
            }
        }

        public virtual float ExtRemainingTime
        {
            get
            {
                // Reads 0 once SetReady has run, since SetReady sets mCDTime to cooldownTime.
                return this.mConfig.cooldownTime - this.mCDTime;
            }
        }

        public int ExtIndex
        {
            get { return this.mConfig.configID; }
        }

        public int ExtForceType
        {
            get { return this.mConfig.level; }
        }

        public bool ExtIsAttackLaunched
        {
            get { return this.mConfig.triggerType == SpellConfig.TriggerType.attackToLaunch; }
        }

        public bool ExtIsTapLaunched
        {
            get { return this.mConfig.triggerType == SpellConfig.TriggerType.tapToLaunch; }
        }

        public SpellConfig.TriggerType ExtTriggerType
        {
            get { return this.mConfig.triggerType; }
        }

        public int ExtTargetAmount
        {
            // These read the timing entry chosen by the last AttackTimeControll.Reset, so they
            // describe the current cast only after Trigger has drawn it.
            get { return this.mAttack.ExtTargetAmount; }
        }

        public float ExtPlayTime
        {
            get { return this.mAttack.ExtPlayTime; }
        }

        public float ExtTime
        {
            get { return this.mAttack.ExtTime; }
        }

        /// <summary>
        /// Which of the spell's attack timings (and attack clips) this cast picked.
        /// </summary>
        public int ExtAttackIndex
        {
            get { return this.mAttack.ExtIndex; }
        }

        public Warrior[] ExtTargets
        {
            get { return mTargets; }
        }

        /// <summary>
        /// For trace spells, a null or empty argument falls back to a target search, and the first
        /// target's X and Y become the aim point. For aoe spells the argument is ignored and the
        /// aim point is searched. Other exec types leave the state as it was.
        /// </summary>
        public void SetTargets(Warrior[] target)
        {
            switch (this.mConfig.execType)
            {
                case SpellConfig.SpellExecuteType.trace:
                    {
                        this.mTargets = target;
                        if (this.mTargets == null || this.mTargets.Length == 0)
                        {
                            this.mTargets = this.mConfig.FindTraceTargets(this.mCaster);
                        }

                        if (this.mTargets != null)
                        {
                            mAOEX = this.mTargets[0].CurrX;
                            mAOEZ = this.mTargets[0].CurrY;
                        }
                        break;
                    }
                case SpellConfig.SpellExecuteType.aoe:
                    {
                        this.mConfig.FindAOETarget(this.mCaster, out this.mAOEX, out this.mAOEZ);
                        break;
                    }
            }
        }

        public bool isBranchConditionsPassed
        {
            get
            {
                // True when any trace branch passes its conditions and finds targets, or when this
                // spell is trace and finds targets. Non-trace spells with no such branch give
                // false.
                if (mBranchSpells != null)
                {
                    foreach (BranchSpell bs in mBranchSpells)
                    {
                        if (bs.mSpell.mConfig.execType == SpellConfig.SpellExecuteType.trace && bs.ExtCanLaunch && bs.mSpell.mConfig.FindTraceTargets(this.mCaster) != null)
                        {
                          return  true;
                        }
                    }
                }
                if (this.mConfig.execType == SpellConfig.SpellExecuteType.trace)
                {
                    return this.mConfig.FindTraceTargets(this.mCaster) != null;
                }
                return false;
            }
        }

        public bool ExtIsCasting
        {
            get
            {
                // The caster counts as casting when it could spend energy now and none of this
                // spell's blocking flags is on, or when it is already spelling.
                if (this.mCaster.CanEnergyAttackState > 0 && !this.mCaster.IsAnyFlagOn(mConfig.flags))
                {
                    return true;
                }

                if (this.mCaster.IsSpelling)
                {
                    return true;
                }

                return false;
            }
        }

        public int ExtBusyCaseID
        {
            get
            {
                // The result is cached per battle frame, so repeated reads within one frame return
                // the same code without searching targets again.
                if (this.mPrepareBusyFrame != this.mCaster.BattleManager.Frame)
                {
                    // -1 when the spell is not ready. Otherwise it is the caster's
                    // CanEnergyAttackState, which becomes BusyForEffect when a blocking flag is
                    // on, or BusyUnlessAutoForInitiative when IsCasting finds nothing to act on.
                    this.mBusyCaseID = -1;
                    if (this.IsReady)
                    {
                        this.mBusyCaseID = this.mCaster.CanEnergyAttackState;
                        if (this.mBusyCaseID > 0)
                        {
                            if (this.mCaster.IsAnyFlagOn(this.mConfig.flags))
                            {
                                this.mBusyCaseID = Spell.BusyForEffect;
                            }
                            else if (!this.IsCasting)
                            {
                                this.mBusyCaseID = Spell.BusyUnlessAutoForInitiative;
                            }
                        }
                    }

                    this.mPrepareBusyFrame = this.mCaster.BattleManager.Frame;
                }
                return mBusyCaseID;
            }
        }

        internal static Spell Create(SpellConfig config, Warrior caster)
        {
            Spell rt;
            // Tap-launched spells become BigSpell so their readiness follows energy. Every spell
            // gets the caster's SpellBehavior, which BigSpell reads for energy.
            if (config.triggerType == SpellConfig.TriggerType.tapToLaunch)
            {
                rt = new BigSpell(config, caster);
            }
            else
            {
                rt = new Spell(config, caster);
            }
            rt.mSpellBehavior = caster.spell_;
            return rt;
        }

        /// <summary>
        /// 等待开始
        /// </summary>
        public virtual void PrepareStart()
        {
            // A spell can start part-way through its cooldown. Example: initialCD 3 with
            // cooldownTime 10 gives a delta of 0.3 and state coolDown, while an initialCD at or
            // above cooldownTime makes it ready at once.
            this.mCDTime = this.mConfig.initialCD;
            if (this.ExtDelta >= 1.0F)
            {
                SetReady();
            }
            else
            {
                this.mState = State.coolDown;
            }
        }

        public virtual void StartCoolDown()
        {
            this.mCDTime = 0;
            this.mState = State.coolDown;
            // The caster is notified only after the cooldown and state have been reset.
            this.mCaster.FireOnTriggerSpell();
        }

        public void SetIdle()
        {
            this.mState = State.idle;
        }

        public void SetReady()
        {
            this.mCDTime = this.mConfig.cooldownTime;
            this.mState = State.ready;
        }

        /// <summary>
        /// Shifts the cooldown from outside without checking the state. Reaching the full ratio
        /// makes the spell ready even from idle, and a negative delta moves it back.
        /// </summary>
        public void DeltaCDTime(float delta)
        {
            this.mCDTime += delta;
            if (ExtDelta >= 1)
            {
                this.SetReady();
            }
        }

        public virtual void Update(float dt)
        {
            // Only coolDown advances; idle and ready spells ignore dt. A spell becomes ready in
            // the same Update that reaches the full ratio.
            switch (mState)
            {
                case State.coolDown:
                    this.mCDTime += dt;
                    if (this.ExtDelta >= 1.0F)
                    {
                        SetReady();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// If any blocking flag is on the caster, neither the action nor the auto spell runs, but
        /// the stored targets are still cleared below.
        /// </summary>
        internal void ExecuteAttack()
        {
            if (!this.mCaster.IsAnyFlagOn(mConfig.flags))
            {
                if (mConfig.isPassive)
                {
                    TriggerPassive(this.mCaster, this.mConfig, this.mPastTime, null);
                }
                else
                {
                    switch (this.mConfig.execType)
                    {
                        case SpellConfig.SpellExecuteType.trace:
                            {
                                if (this.mTargets != null)
                                {
                                    this.mConfig.StartTraceAction(this.mCaster, this.mTargets);
                                }
                                break;
                            }
                        case SpellConfig.SpellExecuteType.call:
                            {
                                this.mConfig.StartCallAction(this.mCaster);
                                break;
                            }
                        case SpellConfig.SpellExecuteType.rush:
                            {
                                // Rush picks its own target, the nearest front enemy, and ignores
                                // the stored targets.
                                Warrior w = this.mCaster.EnemyArmy.GetNearestFrontTarget(this.mCaster, mConfig);
                                if (w != null)
                                {
                                    this.mConfig.StartRushAction(this.mCaster, new Warrior[] { w });
                                }
                                break;
                            }
                        case SpellConfig.SpellExecuteType.aoe:
                            {
                                this.mConfig.StartAOEAction(this.mCaster, this.mAOEX, this.mAOEZ);
                                break;
                            }
                    }
                }

                // Runs after the main action on every unblocked cast, passive ones included, with
                // the stored targets, which may be null.
                mConfig.TryTriggerAutoSpell(mCaster, mTargets);
            }
            this.mTargets = null;
        }

        private int TriggerInternal()
        {
            if (!this.mCaster.IsAnyFlagOn(mConfig.flags))
            {
                // Branches are tried in order. The first one that passes its conditions and
                // triggers stands in for this cast and returns 1, so no attack timing is drawn and
                // this spell's own trigger does not run. The branch's own cooldown is not started,
                // because TriggerInternal is called rather than Trigger, while the outer Trigger
                // still starts this spell's cooldown.
                if (mBranchSpells != null)
                {
                    foreach (BranchSpell bs in mBranchSpells)
                    {
                        if (bs.ExtCanLaunch)
                        {
                            if (bs.mSpell.TriggerInternal() > 0)
                            {
                                return 1;
                            }
                        }
                    }
                }

                // A new attack timing is drawn before every own cast, so ExtTime and ExtPlayTime
                // match that cast.
                this.mAttack.Reset(this.mCaster.MgrRandom);
                switch (this.mConfig.triggerType)
                {
                    case SpellConfig.TriggerType.tapToLaunch:
                        {
                            if (!InitiativeTrigger(true))
                            {
                                return Spell.BusyUnlessAutoForInitiative;
                            }
                            break;
                        }
                    case SpellConfig.TriggerType.attackToLaunch:
                        {
                            if (!InitiativeTrigger(false))
                            {
                                return Spell.BusyUnlessAutoForInitiative;
                            }
                            break;
                        }
                    case SpellConfig.TriggerType.passive:
                        {
                            TriggerPassive(this.mCaster, this.mConfig, this.mPastTime, null);
                            break;
                        }
                }
                // Passive spells and any other trigger type count as success.
                return 1;
            }
            else
            {
                return Spell.BusyForEffect;
            }
        }

        internal int Trigger()
        {
            int ret = TriggerInternal();
            // Only a positive result starts the cooldown and fires Trigged. Failure codes leave
            // the state and cooldown as they were.
            if (ret > 0)
            {
                this.StartCoolDown();
                if (Trigged != null)
                {
                    Trigged();
                }
            }

            return ret;
        }

        /// <summary>
        /// Static, so it can run for any caster and config. The pooled revert action is started
        /// with the given delay and flags before the effects execute.
        /// </summary>
        internal static void TriggerPassive(Warrior caster, SpellConfig cfg, float delayTime, int[] buffRevertFlags)
        {
            //无论成功失败都要先还原，因为可能先触发第1种再触发第2种，两种相同的属性类型会产生影响
            Actions.PassiveRevertAction revertAction = caster.MgrPool.Allocate<Actions.PassiveRevertAction>();
            revertAction.Start(caster, delayTime, buffRevertFlags, cfg);

            foreach (EffectConfig effect in cfg.Effects)
            {
                effect.ExecutePassive(caster);
            }
        }

        /// <summary>
        /// Tells whether a cast would have something to act on. Branches that pass their conditions
        /// are checked first, and for aoe the search also overwrites the stored aim point.
        /// </summary>
        protected bool IsCasting
        {
            get
            {
                if (this.mBranchSpells != null)
                {
                    foreach (BranchSpell bs in mBranchSpells)
                    {
                        if (bs.ExtCanLaunch)
                        {
                            if (bs.mSpell.IsCasting)
                            {
                                return true;
                            }
                        }
                    }
                }

                switch (this.mConfig.execType)
                {
                    case SpellConfig.SpellExecuteType.trace:
                        return this.mConfig.FindTraceTargets(this.mCaster) != null;
                    case SpellConfig.SpellExecuteType.aoe:
                        return this.mConfig.FindAOETarget(this.mCaster, out this.mAOEX, out this.mAOEZ);
                    default:
                        return true;
                }
            }
        }

        /// <summary>
        /// Trace reuses targets stored by SetTargets and only searches when there are none, then
        /// attacks the first target. Aoe searches for an aim point. Call and rush always start the
        /// attack with the current aim point. tapTrigger is passed on to StartAttack unchanged.
        /// </summary>
        private bool InitiativeTrigger(bool tapTrigger)
        {
            switch (this.mConfig.execType)
            {
                case SpellConfig.SpellExecuteType.trace:
                    {
                        if (this.mTargets == null)
                        {
                            this.mTargets = this.mConfig.FindTraceTargets(this.mCaster);
                            if (this.mTargets != null)
                            {
                                this.mAOEX = this.mTargets[0].CurrX;
                                this.mAOEZ = this.mTargets[0].CurrY;
                            }
                        }

                        if (this.mTargets != null)
                        {
                            this.mCaster.StartAttack(this, tapTrigger, this.mAOEX, this.mAOEZ, this.mTargets[0]);
                            return true;
                        }

                        return false;
                    }
                case SpellConfig.SpellExecuteType.aoe:
                    {
                        if (this.mConfig.FindAOETarget(this.mCaster, out this.mAOEX, out this.mAOEZ))
                        {
                            this.mCaster.StartAttack(this, tapTrigger, this.mAOEX, this.mAOEZ, null);
                            return true;
                        }

                        return false;
                    }
                default:
                    {
                        this.mCaster.StartAttack(this, tapTrigger, this.mAOEX, this.mAOEZ, null);
                        return true;
                    }
            }
        }
    }

    /// <summary>
    /// Tap-launched spell whose readiness depends on energy rather than time. ExtDelta is current
    /// energy over mNeedEnergy, so the base coolDown Update makes it ready once energy covers the
    /// cost.
    /// </summary>
    public class BigSpell : Spell
    {
        private float mNeedEnergy;
        internal BigSpell(SpellConfig config, Warrior caster)
            : base(config, caster)
        {
        }

        public override float ExtDelta
        {
            get
            {
                // mNeedEnergy stays 0 until PrepareStart, or ExtRemainingTime, sets it, so
                // PrepareStart has to run before this ratio is used.
                return mSpellBehavior.mCurrEnergy / mNeedEnergy;
            }
        }

        public override float ExtRemainingTime
        {
            get
            {
                // When PrepareStart has not run, the cost is filled from config without the
                // energyReduce discount.
                if (mNeedEnergy == 0)
                {
                    mNeedEnergy = mConfig.NeedEnergy;
                }
                // Example: cost 100, energy 40 and restore 12 per second give 60 / 12 = 5 plus
                // extDelayTime. With no restore it returns the fixed 100, and it returns 0 once
                // energy covers the cost.
                float needEnergy = this.mNeedEnergy - this.mSpellBehavior.mCurrEnergy;
                if (needEnergy > 0)
                {
                    if (this.mSpellBehavior.mEnergyRestorePerSecond > 0)
                    {
                        return needEnergy / this.mSpellBehavior.mEnergyRestorePerSecond + this.extDelayTime;
                    }
                    return 100;
                }
                return 0;
            }
        }

        public override void PrepareStart()
        {
            // Example: cost 100 with energyReduce 20 gives 80. This is set before base
            // PrepareStart reads ExtDelta.
            this.mNeedEnergy = this.mConfig.NeedEnergy - this.mCaster.GetDynamicAbility(AbilityType.energyReduce);
            base.PrepareStart();
        }

        public override void StartCoolDown()
        {
            // Energy is paid before the base class resets the cooldown and notifies the caster.
            // DeltaEnergy keeps the result at 0 or above.
            mSpellBehavior.DeltaEnergy(-this.mNeedEnergy);
            base.StartCoolDown();
        }
    }
}
