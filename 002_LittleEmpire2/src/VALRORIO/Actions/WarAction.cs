/*
 * Base timeline for battle actions and projectiles. Start fills targets, resets timing through
 * StartInternal and registers the action with its owner. Update counts down delay, checks
 * CanStartAction once when it runs out, advances elapsed, calls Execute according to executeType
 * and finishes once elapsed reaches duration. Finish first asks PreviewFinish, so a subclass can
 * refuse to finish; WeaponAction does this to bounce to a new target by calling Restart.
 * OnFinished resets the fields so one instance can be started again.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace VALRORIO.Actions
{
    public abstract class WarAction
    {
        public delegate void RunHandler();
        private RunHandler onRestart;
        /// <summary>
        /// Set only in OnFinished and cleared in StartInternal; while set, Update does nothing.
        /// </summary>
        internal bool finished;
        internal ExecuteType executeType;
        /// <summary>
        /// Counted down by Update while it is zero or more; the start check runs on the tick it
        /// drops below zero, and a negative value skips that check.
        /// </summary>
        internal float delay;
        /// <summary>
        /// A value of -1 never finishes by time; 0 finishes on the first update after the delay.
        /// </summary>
        internal float duration;
        protected Warrior owner;
        protected float elapsed;
        protected Warrior target;
        private float deltaTime;
        private int tag;
        /// <summary>
        /// The first entry becomes target in StartInternal; subclasses refill this list before
        /// Execute.
        /// </summary>
        protected readonly Utils.CompactArray<Warrior> targets = new Utils.CompactArray<Warrior>();
        protected WarAction()
        {
        }

        public event RunHandler OnRestart
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.onRestart += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.onRestart -= value;
            }
        }
        public float Progress
        {
            get
            {
                // A zero duration is reported as complete, which also avoids a division by zero.
                if (this.duration == 0f)
                {
                    return 1f;
                }
                return this.elapsed / this.duration;
            }
            set
            {
                // Setting Progress rescales elapsed, so 0.5 with a duration of 4 sets elapsed to
                // 2.
                this.elapsed = this.duration * value;
            }
        }
        public Warrior Owner
        {
            get
            {
                return this.owner;
            }
        }
        public bool IsFinished
        {
            get
            {
                return this.finished;
            }
        }
        public ExecuteType ExecutionType
        {
            get
            {
                return this.executeType;
            }
        }
        public float Duration
        {
            get
            {
                return this.duration;
            }
        }
        public float DeltaTime
        {
            get
            {
                return this.deltaTime;
            }
            set
            {
                this.deltaTime = value;
            }
        }
        public Warrior Target
        {
            get
            {
                return this.target;
            }
        }
        public int Tag
        {
            get
            {
                return this.tag;
            }
            set
            {
                this.tag = value;
            }
        }
        public void Start(Warrior owner, Warrior target)
        {
            this.targets.Clear();
            // A null target leaves targets empty, so target is null after the start.
            if (target != null)
            {
                this.targets.Add(target);
            }
            this.Start(owner);
        }
        public void Start(Warrior owner, IEnumerable<Warrior> targets)
        {
            this.targets.Clear();
            if (targets != null)
            {
                this.targets.AddRange(targets);
            }
            this.Start(owner);
        }
        public void Start(Warrior owner)
        {
            this.owner = owner;
            // The action is initialised before the owner registers it.
            this.StartInternal();
            owner.AddAction(this);
        }
        /// <summary>
        /// Consulted once, when the delay runs out; false finishes the action without executing.
        /// </summary>
        protected virtual bool CanStartAction()
        {
            return true;
        }
        protected virtual void StartInternal()
        {
            this.elapsed = 0f;
            this.finished = false;
            this.target = this.targets.Get(0);
        }
        internal void Finish()
        {
            // When PreviewFinish returns false, OnFinished is skipped and finished stays false, so
            // Update keeps running the action.
            if (this.PreviewFinish())
            {
                this.OnFinished();
            }
        }
        protected virtual bool PreviewFinish()
        {
            return true;
        }
        /// <summary>
        /// Overrides clear their own fields and then call this, which marks the action finished.
        /// </summary>
        protected virtual void OnFinished()
        {
            this.delay = 0f;
            this.duration = 0f;
            this.elapsed = 0f;
            // Resets the execute type to OnFinished for the next use.
            this.executeType = ExecuteType.OnFinished;
            this.targets.Clear();
            this.target = null;
            this.finished = true;
        }
        /// <summary>
        /// Resets elapsed and target without registering with the owner again, then notifies the
        /// OnRestart subscribers.
        /// </summary>
        protected void Restart()
        {
            this.StartInternal();
            if (this.onRestart != null)
            {
                this.onRestart();
            }
        }

        /// <summary>
        /// 做Action相关的逻辑，可能会触发新的Action
        /// </summary>
        /// <param name="deltaTime">Delta time.</param>
        public void Update(float deltaTime)
        {
            if (this.finished)
            {
                return;
            }
            // Example: a delay of 0.1 with ticks of 0.06 waits one tick at 0.04, then runs the
            // start check when it reaches -0.02 and continues into this same tick.
            if (this.delay >= 0f)
            {
                this.delay -= deltaTime;
                if (this.delay >= 0f)
                {
                    return;
                }
                if (this.CanStartAction())
                {
                    this.owner.FireStartAction(this);
                }
                else
                {
                    this.Finish();
                    return;
                }
            }
            this.DeltaTime = deltaTime;
            // Used for PerSecond: Execute runs when the whole-second part of elapsed changes, for
            // example from 0.9 to 1.1, and only once per tick even if several seconds pass.
            int lastSecond = (int)this.elapsed;
            this.UpdateInternal(deltaTime);
            switch (this.executeType)
            {
                case ExecuteType.PerSecond:
                    if (lastSecond != (int)this.elapsed)
                    {
                        this.Execute();
                    }
                    break;
                case ExecuteType.Always:
                    this.Execute();
                    break;
            }
            // The finished check covers actions that finished themselves during this tick; the
            // OnFinished type executes once here, while the Always and PerSecond types get no
            // extra call.
            if (!this.finished && this.duration != -1f && this.elapsed >= this.duration)
            {
                if (this.executeType == ExecuteType.OnFinished)
                {
                    this.Execute();
                }
                // If PreviewFinish refuses, a bounce has already restarted the timer, so this
                // check does not fire again next tick.
                this.Finish();
            }
        }
        protected virtual void UpdateInternal(float deltaTime)
        {
            this.elapsed += deltaTime;
        }
        protected virtual void Execute()
        {
        }
    }
    /// <summary>
    /// A projectile that moves from startX and startY at speedX and speedY each tick and resolves
    /// hits through its single reused Bullet, with optional bounces to nearby friends of the target
    /// and half-scale splash.
    /// </summary>
    public class WeaponAction : WarAction
    {
        internal Configs.SpellConfig spell;
        internal float startX;
        internal float startY;
        internal float speed;
        protected float currentX;
        protected float currentY;
        protected float speedX;
        protected float speedY;
        /// <summary>
        /// Counts bounces taken in the current shot; reset only in OnFinished.
        /// </summary>
        protected int bounceCount;
        internal Bullet bullet = new Bullet();
        /// <summary>
        /// Scale passed to the bullet; it shrinks with each bounce and is reset to 1 only when no
        /// bounce has happened.
        /// </summary>
        protected float damageScale = 1;
        public WeaponAction()
        {
        }
        public float StartScreenX
        {
            get
            {
                return this.owner.BattleManager.EngineToScreenX(this.startX);
            }
        }
        public float StartScreenY
        {
            get
            {
                return this.owner.BattleManager.EngineToScreenY(this.startY);
            }
        }
        public virtual float TargetScreenX
        {
            get
            {
                if (this.target != null)
                {
                    return this.target.StartX;
                }
                return 0f;
            }
        }
        public virtual float TargetScreenY
        {
            get
            {
                if (this.target != null)
                {
                    return this.target.StartY;
                }
                return 0f;
            }
        }
        public virtual float StartWorldX
        {
            get
            {
                return this.owner.BattleManager.EngineToWorldX(this.startX);
            }
        }
        public virtual float StartWorldZ
        {
            get
            {
                return this.owner.BattleManager.EngineToWorldZ(this.startY);
            }
        }
        public virtual float TargetWorldX
        {
            get
            {
                if (this.target != null)
                {
                    return this.target.StartXWorld;
                }
                return 0f;
            }
        }
        public virtual float TargetWorldZ
        {
            get
            {
                if (this.target != null)
                {
                    return this.target.StartZWorld;
                }
                return 0f;
            }
        }
        public Bullet Bullet
        {
            get
            {
                return this.bullet;
            }
        }
        public Configs.SpellConfig Spell
        {
            get
            {
                return this.spell;
            }
        }
        protected override void StartInternal()
        {
            base.StartInternal();
            this.currentX = this.startX;
            this.currentY = this.startY;
            this.speedX = (this.speedY = 0f);
            if (this.bounceCount == 0)
            {
                this.damageScale = 1f;
            }
            // The bullet is bound again on every start and restart, so it uses the current owner
            // and spell.
            this.bullet.Initiate(this.owner, this.spell);
        }
        protected override bool PreviewFinish()
        {
            // A bounce needs a current target and a count below the spell's limit; otherwise the
            // action finishes normally.
            if (this.bounceCount < this.spell.bounceCount && this.target != null)
            {
                Warrior warrior = null;
                switch (this.spell.bounceType)
                {
                    case Configs.SpellConfig.BounceType.straight:
                        // Straight bounces go to the nearest friend behind the target, random ones
                        // to any friend within the radius.
                        warrior = this.target.GetBackwardNearestFriend(this.spell.bounceRadius);
                        break;
                    case Configs.SpellConfig.BounceType.random:
                        warrior = this.target.GetRandomFriend(this.spell.bounceRadius, true);
                        break;
                }
                if (warrior != null)
                {
                    // Returning false stops this finish; the bounce has already restarted the
                    // flight.
                    this.Bounce(warrior);
                    return false;
                }
            }
            return true;
        }
        protected override void OnFinished()
        {
            this.bounceCount = 0;
            this.startX = (this.startY = 0f);
            this.spell = null;
            this.speed = 0f;
            base.OnFinished();
        }
        private void Bounce(Warrior next)
        {
            this.bounceCount++;
            // The next flight starts from where the hit target stands now.
            this.startX = this.target.currX_;
            this.startY = this.target.currY_;
            this.targets.Set(0, next);
            // Example: a bouncePower of 0.7 gives a scale of 0.7 after one bounce and 0.49 after
            // two.
            this.damageScale *= this.spell.bouncePower;
            this.Restart();
        }

        /// <summary>
        /// 更新子弹位置.
        /// </summary>
        /// <param name="deltaTime">Delta time.</param>
        protected override void UpdateInternal(float deltaTime)
        {
            base.UpdateInternal(deltaTime);
            this.currentX += this.speedX * deltaTime;
            this.currentY += this.speedY * deltaTime;
        }

        /// <summary>
        /// 发射攻击
        /// </summary>
        protected override void Execute()
        {
            // Splash is only gathered around targets that were actually hit, when the spell has a
            // splash radius and the hit target's NeedWhole is true.
            if (this.spell.Effects != null && !this.targets.IsEmpty)
            {
                Utils.CompactArray<Warrior> splashTargets = null;
                this.targets.Foreach(delegate (Warrior hitTarget)
                {
                    if (this.bullet.Execute(hitTarget, this.damageScale) && this.spell.splashRadius > 0f && hitTarget.NeedWhole)
                    {
                        Warrior[] roundFriends = hitTarget.GetRoundFriends(this.spell.splashRadius);
                        if (roundFriends.Length > 0)
                        {
                            if (splashTargets == null)
                            {
                                splashTargets = new Utils.CompactArray<Warrior>();
                            }
                            foreach (Warrior friend in roundFriends)
                            {
                                // Airborne friends are skipped, and a friend near several hit
                                // targets is added once.
                                if (!friend.IsAirborne && !splashTargets.Contains(friend))
                                {
                                    splashTargets.Add(friend);
                                }
                            }
                        }
                    }
                });
                if (splashTargets != null)
                {
                    splashTargets.Foreach(delegate (Warrior splashTarget)
                    {
                        // Splash targets are struck at half the current scale, so 0.49 becomes
                        // 0.245.
                        this.bullet.Execute(splashTarget, this.damageScale * 0.5f);
                    });
                }
            }
        }
    }
}
