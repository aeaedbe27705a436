using VALRORIO.Configs;
using VALRORIO.Utils;

namespace VALRORIO
{
    /// <summary>
    /// A spell moves idle -&gt; coolDown -&gt; ready; BigSpell replaces time-based cooldown with
    /// energy.
    /// </summary>
    public class Spell
    {
        protected enum State
        {
            idle,
            coolDown,
            ready,
        }

        /// <summary>
        /// Negative busy codes are returned from triggering; any positive value means the spell
        /// fired.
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
        internal float extDelayTime;
        private float mCDTime;
        private BranchSpell[] mBranchSpells;

        private Warrior[] mTargets;
        private float mAOEX;
        private float mAOEZ;
        private AttackTimeControll mAttack;

        public event Warrior.RunHandler Trigged;
        internal float mPastTime = -1;

        internal Spell(SpellConfig config, Warrior caster)
        {
            this.mConfig = config;
            this.mCaster = caster;
            this.mAttack = new AttackTimeControll(config.mAttackTimes);
            if (config.mBranchSpells != null && config.mBranchSpells.Length > 0)
            {
                this.mBranchSpells = new BranchSpell[config.mBranchSpells.Length];
                for (int i = 0; i < this.mBranchSpells.Length; i++)
                {
                    this.mBranchSpells[i] = new BranchSpell(config.mBranchSpells[i], config.mForceType, caster);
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
            get { return this.mCaster.mRandom.RandomBoolean(this.mConfig.mChance); }
        }

        internal bool IsReady
        {
            get { return this.mState == State.ready; }
        }

        /// <summary>
        /// Cooldown progress clamped to 0..1; 1 means ready.
        /// </summary>
        public virtual float ExtDelta
        {
            get
            {
                float rt = this.mCDTime / this.mConfig.mCD;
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
                return this.mConfig.mCD - this.mCDTime;
            }
        }

        public int ExtIndex
        {
            get { return this.mConfig.mIndex; }
        }

        public int ExtForceType
        {
            get { return this.mConfig.mForceType; }
        }

        public bool ExtIsAttackLaunched
        {
            get { return this.mConfig.mTriggerType == SpellConfig.TriggerType.attackToLaunch; }
        }

        public bool ExtIsTapLaunched
        {
            get { return this.mConfig.mTriggerType == SpellConfig.TriggerType.tapToLaunch; }
        }

        public SpellConfig.TriggerType ExtTriggerType
        {
            get { return this.mConfig.mTriggerType; }
        }

        public int ExtTargetAmount
        {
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

        public Warrior[] ExtTargets
        {
            get { return mTargets; }
        }

        /// <summary>
        /// Trace spells use the given targets or search for their own, and aim at the first target;
        /// aoe spells only compute a point.
        /// </summary>
        public void SetTargets(Warrior[] target)
        {
            switch (this.mConfig.mExecType)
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
                            mAOEX = this.mTargets[0].X;
                            mAOEZ = this.mTargets[0].Z;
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
                if (mBranchSpells != null)
                {
                    foreach (BranchSpell bs in mBranchSpells)
                    {
                        if (bs.mSpell.mConfig.mExecType == SpellConfig.SpellExecuteType.trace && bs.ExtCanLaunch && bs.mSpell.mConfig.FindTraceTargets(this.mCaster) != null)
                        {
                          return  true;
                        }
                    }
                }
                if (this.mConfig.mExecType == SpellConfig.SpellExecuteType.trace)
                {
                    return this.mConfig.FindTraceTargets(this.mCaster) != null;
                }
                return false;
            }
        }

        /// <summary>
        /// Counts as casting while mVault is positive and no energy-check flag is on, or while the
        /// caster is mid-cast.
        /// </summary>
        public bool ExtIsCasting
        {
            get
            {
                if (this.mCaster.mVault > 0 && !this.mCaster.IsAnyFlagOn(mConfig.mCheckEnergyOnFlags))
                {
                    return true;
                }

                if (this.mCaster.mIsCasting)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Computed at most once per battle frame and cached; -1 when not ready.
        /// </summary>
        public int ExtBusyCaseID
        {
            get
            {
                if (this.mPrepareBusyFrame != this.mCaster.mBattle.ExtFrameCount)
                {
                    this.mBusyCaseID = -1;
                    if (this.IsReady)
                    {
                        this.mBusyCaseID = this.mCaster.mVault;
                        if (this.mBusyCaseID > 0)
                        {
                            if (this.mCaster.IsAnyFlagOn(this.mConfig.mCheckEnergyOnFlags))
                            {
                                this.mBusyCaseID = Spell.BusyForEffect;
                            }
                            else if (!this.IsCasting)
                            {
                                this.mBusyCaseID = Spell.BusyUnlessAutoForInitiative;
                            }
                        }
                    }

                    this.mPrepareBusyFrame = this.mCaster.mBattle.ExtFrameCount;
                }
                return mBusyCaseID;
            }
        }

        /// <summary>
        /// Tap-launched configs get an energy-based BigSpell; all spells share the caster's
        /// SpellBehavior.
        /// </summary>
        internal static Spell Create(SpellConfig config, Warrior caster)
        {
            Spell rt;
            if (config.mTriggerType == SpellConfig.TriggerType.tapToLaunch)
            {
                rt = new BigSpell(config, caster);
            }
            else
            {
                rt = new Spell(config, caster);
            }
            rt.mSpellBehavior = caster.mSpellBehavior;
            return rt;
        }

        /// <summary>
        /// 等待开始
        /// </summary>
        public virtual void PrepareStart()
        {
            // mFirstLunchedTime is the starting progress; at or above mCD the spell starts ready.
            this.mCDTime = this.mConfig.mFirstLunchedTime;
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
            this.mCaster.FireOnTriggerSpell();
        }

        public void SetIdle()
        {
            this.mState = State.idle;
        }

        public void SetReady()
        {
            this.mCDTime = this.mConfig.mCD;
            this.mState = State.ready;
        }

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
        /// Runs the hit itself; targets are cleared afterwards whether or not anything fired, so
        /// the next cast picks fresh ones.
        /// </summary>
        internal void ExecuteAttack()
        {
            if (!this.mCaster.IsAnyFlagOn(mConfig.mCheckEnergyOnFlags))
            {
                if (mConfig.autoTrigger)
                {
                    TriggerPassive(this.mCaster, this.mConfig, this.mPastTime, null);
                }
                else
                {
                    switch (this.mConfig.mExecType)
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
                                Warrior w = this.mCaster.mEnemyArmy.mWarriorFinder.GetNearestFrontTarget(this.mCaster, mConfig);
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

                mConfig.TryTriggerAutoSpell(mCaster, mTargets);
            }
            this.mTargets = null;
        }

        /// <summary>
        /// A branch that can launch and fires replaces the parent; the parent then reports 1 and
        /// goes into cooldown too.
        /// </summary>
        private int TriggerInternal()
        {
            if (!this.mCaster.IsAnyFlagOn(mConfig.mCheckEnergyOnFlags))
            {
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

                // The timing roll happens before StartAttack so ExtPlayTime and ExtTime match this
                // cast.
                this.mAttack.Reset(this.mCaster.mRandom);
                switch (this.mConfig.mTriggerType)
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
                return 1;
            }
            else
            {
                return Spell.BusyForEffect;
            }
        }

        /// <summary>
        /// Only a positive result starts cooldown (spending energy for BigSpell) and raises
        /// Trigged.
        /// </summary>
        internal int Trigger()
        {
            int ret = TriggerInternal();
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
        /// delayTime is passed to the revert action, which is started before the effects are
        /// applied.
        /// </summary>
        internal static void TriggerPassive(Warrior caster, SpellConfig cfg, float delayTime, int[] buffRevertFlags)
        {
            //无论成功失败都要先还原，因为可能先触发第1种再触发第2种，两种相同的属性类型会产生影响
            Actions.PassiveRevertAction revertAction = caster.mAllocator.Allocate<Actions.PassiveRevertAction>();
            revertAction.Start(caster, delayTime, buffRevertFlags, cfg);

            foreach (EffectConfig effect in cfg.mEffects)
            {
                effect.ExecutePassive(caster);
            }
        }

        /// <summary>
        /// Reports whether a cast would find something to hit; the aoe case also updates the stored
        /// aim point.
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

                switch (this.mConfig.mExecType)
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

        private bool InitiativeTrigger(bool tapTrigger)
        {
            switch (this.mConfig.mExecType)
            {
                case SpellConfig.SpellExecuteType.trace:
                    {
                        if (this.mTargets == null)
                        {
                            this.mTargets = this.mConfig.FindTraceTargets(this.mCaster);
                            if (this.mTargets != null)
                            {
                                this.mAOEX = this.mTargets[0].X;
                                this.mAOEZ = this.mTargets[0].Z;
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
    /// Readiness is current energy over required energy, reduced by the caster's energyReduce
    /// ability at start.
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
                return mSpellBehavior.mCurrEnergy / mNeedEnergy;
            }
        }

        /// <summary>
        /// Time left is missing energy over the regen rate plus the auto-cast delay; 100 stands in
        /// when regen is not positive.
        /// </summary>
        public override float ExtRemainingTime
        {
            get
            {
                if (mNeedEnergy == 0)
                {
                    mNeedEnergy = mConfig.NeedEnergy;
                }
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
            this.mNeedEnergy = this.mConfig.NeedEnergy - this.mCaster.GetDynamicAbility(AbilityType.energyReduce);
            base.PrepareStart();
        }

        /// <summary>
        /// Energy is spent before the base call resets the cooldown state; DeltaEnergy clamps at 0.
        /// </summary>
        public override void StartCoolDown()
        {
            mSpellBehavior.DeltaEnergy(-this.mNeedEnergy);
            base.StartCoolDown();
        }
    }
}
