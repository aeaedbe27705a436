/*
 * Simulates one battle unit on a fixed step, covering its stats, effects, hit points, movement and
 * attack state machine. Each call to Update picks a step of 0.02 s, or 0 while the manager's
 * ctrler_ is positive (except for a left-team warrior that is spelling). It then advances the
 * ghost and spell behaviours, runs the handler for the current state and ticks effects and the
 * once-per-second regeneration. Stats are base values in abilities_ plus one timed Effect per type
 * in effects_, and every getter combines the two. Hit-point changes go through DeltaHp, which
 * spends shield first and queues the result on the manager. The front_ and back_ neighbour lists
 * drive blocking and speed limits.
 */
using VALRORIO.Actions;
using VALRORIO.Configs;
using VALRORIO.Data;
using VALRORIO.Utils;
using System;
using System.Collections.Generic;

namespace VALRORIO
{
	public class Warrior : Updatable
	{
		public delegate void SpellHandler(int spellID);
		public delegate void RunHandler();
		public delegate void DeltaHpHandler(Warrior source, int info, float deltaValue, DamageType type);
		public delegate void FlagHandler(int flag);
		public delegate void BulletHandler(Warrior source, Bullet obj);
		public delegate void WarriorHandler(Warrior warrior);
		public delegate void StartActionHandler(WarAction action);
		public delegate void StateChangedHandler(State newState, State oldState);
		public delegate void SpellFailHandler(int unitID, int spellID);
		public delegate void EffectAddedHandler(int source, AbilityType type);
		public delegate void EffectHandler(AbilityType type);
		/// <summary>
		/// win, lose and dead are terminal: SetState makes no change once the warrior is in one of
		/// them, and IsAlive is false for all three.
		/// </summary>
		public enum State : int
		{
			idling = 0,
			waiting,
			moving,
			attacking,
			dead,
			rushing,
			spelling,
			hurting,
			stone,
			win,
			lose,
		}
		/// <summary>
		/// Moving checks the walked-in condition only after the state has run longer than this, and
		/// resets stateTime_ when the check fails, so the check runs about every 0.1 s of moving
		/// time rather than every frame.
		/// </summary>
		private const float kMiniInterval = 0.1f;
		/// <summary>
		/// Passed as the source id in hp and effect events, and written to a target's killerID by
		/// Damage.
		/// </summary>
		internal readonly int info_;
		internal readonly WarriorConfig cfg_;
		internal readonly WarriorInfo inf_;
		/// <summary>
		/// True for the left army, or when no army is set. It sets the sign of speed_ and decides
		/// whether this warrior asks the manager to freeze while spelling.
		/// </summary>
		internal bool team_;
		internal Army army_;
		internal BattleManager mgr_;
		internal float halfWidth_;
		internal float halfHeight_;
		/// <summary>
		/// currX_ and currY_ are the box centre; the min fields are the low edges and the minTg
		/// fields the high edges, all kept in step by the CurrX and CurrY setters.
		/// </summary>
		internal float currX_;
		internal float currY_;
		internal float minX_;
		internal float minY_;
		/// <summary>
		/// currHp_ is capped at wholeHp_. dmgedHp_ is the part of shield_ already used up, so the
		/// remaining shield is shield_ minus dmgedHp_.
		/// </summary>
		internal float currHp_;
		internal float dmgedHp_;
		internal float wholeHp_;
		/// <summary>
		/// Collects the net hp change of every DeltaHp call, after shield absorption and the heal
		/// cap.
		/// </summary>
		internal float deltaHp_ = 0;
		internal float shield_;
		internal float minTgX_;
		internal float minTgY_;
		/// <summary>
		/// Base stat values keyed by the int of AbilityType; a missing key reads as 0 through
		/// GetAbility.
		/// </summary>
		internal Dictionary<int, float> abilities_ = new Dictionary<int, float>();
		internal Dictionary<int, EffectConfig> effectMap_ = new Dictionary<int, EffectConfig>();
		/// <summary>
		/// At most one Effect per ability type; repeated applications of the same type are merged
		/// by Effect.Add.
		/// </summary>
		internal Dictionary<int, Effect> effects_ = new Dictionary<int, Effect>();
		/// <summary>
		/// Signed configured move speed: positive for the left team, negative otherwise.
		/// </summary>
		internal float speed_;
		/// <summary>
		/// Scratch value the target filters sort by.
		/// </summary>
		internal float sortScore;
		/// <summary>
		/// Counts down by one each frame the warrior walks; the stall check resets it.
		/// </summary>
		internal int PositionIndex;
		private float faceX_;
		private float faceY_;
		private Warrior targetWarrior_;
		private State state_;
		/// <summary>
		/// Seconds spent in the current state; SetState zeroes it, and Moving also zeroes it after
		/// each failed walked-in check.
		/// </summary>
		private float stateTime_;
		/// <summary>
		/// Accumulates step time so that OnPerSecond fires once per full second; the remainder
		/// carries over.
		/// </summary>
		private float mvTime_;
		/// <summary>
		/// Countdown to the next regeneration or poison tick; it is refilled to 1 s at each tick
		/// and by StartFight.
		/// </summary>
		private float dotTime_;
		/// <summary>
		/// Step used by this frame's update: 0.02, or 0 while frozen. UpdateActions reads it too.
		/// </summary>
		private float realDelta_;
		internal float moveSpeed_;
		/// <summary>
		/// Set once the current attack has executed its hit, so ExecuteAttack runs at most once per
		/// StartAttack.
		/// </summary>
		private bool takedEffect_;
		/// <summary>
		/// Marks an outstanding RequestStartFreeze from this warrior, so each start is paired with
		/// exactly one RequestStopFreeze.
		/// </summary>
		private bool freezeSet_;
		internal GhostBehaviour ghost_;
		internal SpellBehavior spell_;
		internal float idleTime_;
		private CompactArray<Halo> halos_;
		private Spell spelling_;
		internal Bullet bullet_ = new Bullet();
		/// <summary>
		/// Length of the waiting, hurting or stone state, compared with stateTime_ by Stating.
		/// </summary>
		private float tempWaitTime_;
		/// <summary>
		/// Timed actions attached to this warrior. Finished ones are recycled to the manager's
		/// pool, with their slots nulled and then compacted.
		/// </summary>
		private CompactArray<WarAction> actions_ = new CompactArray<WarAction>();
		/// <summary>
		/// Neighbouring warriors ahead of and behind this one, linked both ways by AddFrontWarrior
		/// and AddBackWarrior and relinked on death.
		/// </summary>
		private CompactArray<Warrior> front_ = new CompactArray<Warrior>();
		private CompactArray<Warrior> back_ = new CompactArray<Warrior>();
		/// <summary>
		/// Reference count per logic flag; a flag is on while its count is above zero.
		/// </summary>
		private Dictionary<int, int> flags_ = new Dictionary<int, int>();
		/// <summary>
		/// Reset to 1 at the start of each Update, then multiplied by the move-speed or attack-rate
		/// factor; it is 0 while frozen.
		/// </summary>
		private float buffSpeedScale_ = 1.0f;
		/// <summary>
		/// Scratch list, because entries cannot be removed from effects_ while it is being
		/// enumerated.
		/// </summary>
		private List<AbilityType> removeEffectTypes_ = new List<AbilityType>();
		/// <summary>
		/// Assigning Army = null runs the setter, which makes team_ true and speed_ positive; mgr_
		/// stays null until a real army is set, so members that use mgr_ need one first.
		/// </summary>
		internal Warrior(int info, WarriorInfo inf)
		{
			this.info_ = info;
			this.inf_ = inf;
			this.cfg_ = inf.Config;
			this.spell_ = new SpellBehavior(this);
			this.spell_.SetConfigs(inf.GetSpells());
			this.halfWidth_ = this.cfg_.width * 0.5f;
			this.halfHeight_ = this.cfg_.height * 0.5f;
			this.Army = null;
		}
		public event StartActionHandler OnStartAction;
		public event EffectAddedHandler OnAddEffect;
		public event EffectHandler OnRemoveEffect;
		public event FlagHandler OnFlagOn;
		public event FlagHandler OnFlagOff;
		public event StateChangedHandler OnStateChanged;
		public event DeltaHpHandler OnDeltaHp;
		public event DeltaHpHandler OnTheoryDamage;
		public event DeltaHpHandler OnDetailedDeltaHp;
		public event BulletHandler OnMiss;
		public event WarriorHandler OnTriggerSpell;
		public event SpellFailHandler BigSpellFailed;
		internal event BulletHandler OnStartBullet;
		internal event BulletHandler OnHitBullet;
		internal event BulletHandler OnBeforeDamage;
		internal event BulletHandler OnKilled;
		internal event WarriorHandler OnNextState;
		internal event WarriorHandler OnPerSecond;
		public int Info { get { return this.info_; } }
		public int TypeID { get { return this.cfg_.configID; } }
		public int Level { get { return this.inf_.level; } }
		public WarriorCategory Category { get { return this.cfg_.type; } }
		public WarriorConfig Config { get { return this.cfg_; } }
		/// <summary>
		/// True while any action is still pending.
		/// </summary>
		internal bool IsData { get { return !this.actions_.IsEmpty; } }
		/// <summary>
		/// Clamps the army's value into [0, 1]; for example 1.3 becomes 1 and -0.2 becomes 0.
		/// </summary>
		public float WalkingProcess
		{
			get
			{
				float ret = this.army_.WalkingProcess(this);
				if (ret < 0.0f) {
					ret = 0.0f;
				} else if (ret > 1.0f) {
					ret = 1.0f;
				}
				return ret;
			}
		}
		public Army Army
		{
			get { return this.army_; }
			// A null army keeps the old mgr_ and only resets the team. Example: moveSpeed 2 on the
			// right army gives speed_ of -2.
			set
			{
				this.army_ = value;
				if (this.army_ != null) {
					this.mgr_ = this.army_.battleManager;
					this.team_ = this.army_.isLeft;
				} else {
					this.team_ = true;
				}
				this.speed_ = this.team_ ? this.cfg_.moveSpeed : -this.cfg_.moveSpeed;
			}
		}
		public BattleManager BattleManager { get { return this.mgr_; } }
		public float Attack { get { return this.GetAttack(); } }
		public Army EnemyArmy { get { return this.army_.enemyArmy; } }
		public bool IsHero { get { return this.cfg_.isHero; } }
		public bool IsBlock { get { return this.cfg_.isBlock; } }
		/// <summary>
		/// The army's base: losing it loses the battle.
		/// </summary>
		public bool IsBase { get { return this.inf_.IsBase; } }
		public bool IsAirborne { get { return this.cfg_.isFlying; } }
		public bool IsBoss { get { return this.cfg_.isBoss; } }
		public bool IsCampMonster { get { return this.cfg_.isCampMonster; } }
		public bool IsXAttractive { get { return this.cfg_.isXAttractive; } }
		public bool IsNameShowed { get { return this.cfg_.isNameShowed; } }
		public bool IsSummoned { get { return this.cfg_.isSummoned; } }
		public int TypeConfigID { get { return this.inf_.libId; } }
		public int KillerID { get { return this.inf_.killerID; } }
		/// <summary>
		/// Screen and world conversions of the centre. TargetX and TargetY use the low box edges,
		/// while the world target uses the face point stored by StartAttack.
		/// </summary>
		public float StartX { get { return this.mgr_.EngineToScreenX(this.currX_); } }
		public float StartY { get { return this.mgr_.EngineToScreenY(this.currY_); } }
		public float TargetX { get { return this.mgr_.EngineToScreenX(this.minX_); } }
		public float TargetY { get { return this.mgr_.EngineToScreenY(this.minY_); } }
		public float Width { get { return this.mgr_.EngineToScreenSize(this.cfg_.width); } }
		public float Height { get { return this.mgr_.EngineToScreenSize(this.cfg_.height); } }
		public float StartXWorld { get { return this.mgr_.EngineToWorldX(this.currX_); } }
		public float StartZWorld { get { return this.mgr_.EngineToWorldZ(this.currY_); } }
		public float TargetXWorld { get { return this.mgr_.EngineToWorldX(this.faceX_); } }
		public float TargetZWorld { get { return this.mgr_.EngineToWorldZ(this.faceY_); } }
		public Warrior TargetWarrior { get { return this.targetWarrior_; } }
		public bool HasGhost { get { return this.ghost_ != null; } }
		/// <summary>
		/// Reads ghost_ directly, so it needs HasGhost to be true.
		/// </summary>
		public Warrior GhostTarget { get { return this.ghost_.own; } }
		public bool IsDead { get { return this.state_ == State.dead; } }
		public bool IsAttacking { get { return this.state_ == State.attacking; } }
		public bool IsMoving { get { return this.state_ == State.moving; } }
		public bool IsRushing { get { return this.state_ == State.rushing; } }
		public bool IsSpelling { get { return this.state_ == State.spelling; } }
		public State CurrState { get { return this.state_; } }
		public float HpRate { get { return this.currHp_ / this.wholeHp_; } }
		public float CurrHp { get { return this.currHp_; } }
		/// <summary>
		/// Reports the team side, flipped while the manager's totemReversed_ is set.
		/// </summary>
		public bool IsOpposite
		{
			get
			{
				bool ret;
				if (this.mgr_.totemReversed_) {
					ret = !this.team_;
				} else {
					ret = this.team_;
				}
				return ret;
			}
		}
		public bool IsManualLock { get { return this.inf_.isManualLock; } }
		/// <summary>
		/// Lists the flags whose count is above zero, in dictionary enumeration order.
		/// </summary>
		public int[] LogicFlags
		{
			get
			{
				List<int> ret = new List<int>();
				foreach (KeyValuePair<int, int> pair in this.flags_) {
					if (pair.Value > 0) {
						ret.Add(pair.Key);
					}
				}
				return ret.ToArray();
			}
		}
		public float BuffSpeedScale { get { return this.buffSpeedScale_; } }
		/// <summary>
		/// Each value is the config table lookup of the base ability plus the effect value times
		/// 0.0001; an effect of 500 adds 0.05.
		/// </summary>
		public float HitValue { get { return ConfigsManager.Instance.QueryShoot(this.GetAbility(AbilityType.shoot)) + this.GetEffect(AbilityType.shoot) * 0.0001f; } }
		public float MissValue { get { return ConfigsManager.Instance.QueryMiss(this.GetAbility(AbilityType.miss)) + this.GetEffect(AbilityType.miss) * 0.0001f; } }
		public float CriticalValue { get { return ConfigsManager.Instance.QueryCritical(this.GetAbility(AbilityType.critical)) + this.GetEffect(AbilityType.critical) * 0.0001f; } }
		public float TenacityValue { get { return ConfigsManager.Instance.QueryTenacity(this.GetAbility(AbilityType.tenacity)) + this.GetEffect(AbilityType.tenacity) * 0.0001f; } }
		/// <summary>
		/// Energy comes first, as a synthetic entry, only when it is not a stored ability. Scale
		/// entries are left out, and every other stored type is reported through GetShowingAbility.
		/// Types present only as effects do not appear.
		/// </summary>
		public Ability[] AbilityValues
		{
			get
			{
				List<Ability> ret = new List<Ability>();
				if (!this.abilities_.ContainsKey((int)AbilityType.energy)) {
					ret.Add(new Ability(AbilityType.energy, this.Energy));
				}
				foreach (KeyValuePair<int, float> pair in this.abilities_) {
					AbilityType type = (AbilityType)pair.Key;
					switch (type) {
						case AbilityType.hpScale:
						case AbilityType.attackScale:
						case AbilityType.apScale:
						case AbilityType.physicalArmorScale:
						case AbilityType.magicArmorScale:
						case AbilityType.healScale:
							break;
						default:
							ret.Add(new Ability(type, this.GetShowingAbility(type)));
							break;
					}
				}
				return ret.ToArray();
			}
		}
		public ICollection<Effect> AllEffects { get { return this.effects_.Values; } }
		/// <summary>
		/// Rushing, hurting and stone warriors cannot be picked as targets, and neither can any
		/// warrior that is not alive.
		/// </summary>
		public bool CanBeTargeted
		{
			get
			{
				if (!this.IsAlive) {
					return false;
				}
				switch (this.state_) {
					case State.rushing:
					case State.hurting:
					case State.stone:
						return false;
					default:
						return true;
				}
			}
		}
		/// <summary>
		/// Returns 1 when allowed and a negative code otherwise. Faint is checked before state, so
		/// a fainted warrior in stone reports -4, not -5. Not alive and spelling share -1.
		/// </summary>
		public int CanEnergyAttackState
		{
			get
			{
				if (!this.IsAlive) {
					return -1;
				}
				if (this.HasEffect(AbilityType.faint)) {
					return -4;
				}
				switch (this.state_) {
					case State.attacking:
						return 1;
					case State.stone:
						return -5;
					case State.spelling:
						return -1;
					default:
						return 1;
				}
			}
		}
		/// <summary>
		/// AddEffect uses this to reject faint on a warrior that is not alive or is in stone.
		/// </summary>
		public bool IsRebornAble
		{
			get
			{
				if (!this.IsAlive) {
					return false;
				}
				if (this.state_ == State.stone) {
					return false;
				}
				return true;
			}
		}
		public bool IsMoveAble
		{
			get
			{
				if (!this.IsAlive) {
					return false;
				}
				switch (this.state_) {
					case State.rushing:
					case State.spelling:
					case State.stone:
						return false;
					default:
						return true;
				}
			}
		}
		/// <summary>
		/// Adds the current spell's steelArmorPower while attacking or spelling; spelling_ is set
		/// by StartAttack before either state is entered.
		/// </summary>
		internal float SteelArmorPower
		{
			get
			{
				float ret = this.GetDynamicAbility(AbilityType.steelArmorPower);
				switch (this.state_) {
					case State.attacking:
					case State.spelling:
						ret += this.spelling_.mConfig.steelArmorPower;
						break;
				}
				return ret;
			}
		}
		internal float CurrX
		{
			get { return this.currX_; }
			// Example: width 2 at x 5 gives minX_ 4 and minTgX_ 6.
			set
			{
				this.currX_ = value;
				this.minX_ = this.currX_ - this.halfWidth_;
				this.minTgX_ = this.currX_ + this.halfWidth_;
			}
		}
		internal float CurrY
		{
			get { return this.currY_; }
			set
			{
				this.currY_ = value;
				this.minY_ = this.currY_ - this.halfHeight_;
				this.minTgY_ = this.currY_ + this.halfHeight_;
			}
		}
		/// <summary>
		/// These setters move the centre so that the named edge lands on the given value, keeping
		/// the size fixed.
		/// </summary>
		internal float MinY { get { return this.minY_; } set { this.CurrY = value + this.halfHeight_; } }
		internal float MinTgY { get { return this.minTgY_; } set { this.CurrY = value - this.halfHeight_; } }
		internal float MinX { get { return this.minX_; } set { this.CurrX = value + this.halfWidth_; } }
		internal float MinTgX { get { return this.minTgX_; } set { this.CurrX = value - this.halfWidth_; } }
		/// <summary>
		/// True only for soldiers, heroes and monsters that have no ghost.
		/// </summary>
		internal bool NeedWhole
		{
			get
			{
				if (!this.HasGhost) {
					switch (this.cfg_.type) {
						case WarriorCategory.Soldier:
						case WarriorCategory.Hero:
						case WarriorCategory.Monster:
							return true;
					}
				}
				return false;
			}
		}
		public bool IsIdling { get { return this.state_ == State.idling; } }
		public bool IsAlive
		{
			get
			{
				switch (this.state_) {
					case State.win:
					case State.lose:
					case State.dead:
						return false;
					default:
						return true;
				}
			}
		}
		/// <summary>
		/// True when not dead and below full hp; this includes win and lose.
		/// </summary>
		public bool IsUpdateable
		{
			get
			{
				switch (this.state_) {
					case State.dead:
						return false;
					default:
						return this.currHp_ < this.wholeHp_;
				}
			}
		}
		/// <summary>
		/// True while some shield remains unused.
		/// </summary>
		public bool HasShield { get { return this.shield_ > this.dmgedHp_; } }
		public float Energy { get { return this.spell_.mCurrEnergy; } }
		public Spell[] Spells { get { return this.spell_.mSpells; } }
		public Spell CurrSpell { get { return this.spelling_; } }
		/// <summary>
		/// 0 when no spell has been started.
		/// </summary>
		public int SpellId
		{
			get
			{
				if (this.spelling_ != null) {
					return this.spelling_.ExtIndex;
				}
				return 0;
			}
		}
		internal float CurrSpeed { get { return this.speed_ * this.GetScale(AbilityType.moveSpeedScale); } }
		internal BattleRandom MgrRandom { get { return this.mgr_.random_; } }
		internal ActionsPool MgrPool { get { return this.mgr_.pool_; } }
		public bool IsSame(WarriorInfo inf)
		{
			return this.inf_.SamePosition(inf);
		}
		/// <summary>
		/// Stats with derived values are computed here; shield shows only the remaining part, and
		/// everything else is the base value plus the effect value.
		/// </summary>
		internal float GetShowingAbility(AbilityType type)
		{
			switch (type) {
				case AbilityType.hp:
					return this.currHp_;
				case AbilityType.shield:
					return this.shield_ - this.dmgedHp_;
				case AbilityType.energy:
					return this.Energy;
				case AbilityType.attack:
					return this.GetAttack();
				case AbilityType.ap:
					return this.GetAP();
				case AbilityType.physicalArmor:
					return this.GetArmor(AttackType.physical);
				case AbilityType.magicArmor:
					return this.GetArmor(AttackType.magic);
				default:
					return this.GetDynamicAbility(type);
			}
		}
		internal float GetDynamicAbility(AbilityType type)
		{
			return this.GetAbility(type) + this.GetEffect(type);
		}
		internal float GetAbility(AbilityType type)
		{
			this.abilities_.TryGetValue((int)type, out float ret);
			return ret;
		}
		internal void SetAbility(AbilityType type, float value)
		{
			this.abilities_[(int)type] = value;
		}
		/// <summary>
		/// A missing key counts as 0, so the first delta simply stores its value.
		/// </summary>
		internal void DeltaAbility(AbilityType type, float delta)
		{
			this.abilities_.TryGetValue((int)type, out float cached);
			this.SetAbility(type, cached + delta);
		}
		/// <summary>
		/// Multiplies the stored value by 1 plus scale: 100 with 0.2 becomes 120. A missing key
		/// stays 0.
		/// </summary>
		internal void DeltaScaleAbility(AbilityType type, float scale)
		{
			this.abilities_.TryGetValue((int)type, out float cached);
			this.SetAbility(type, cached * (1 + scale));
		}
		internal void DeltaAbility(Ability ability)
		{
			this.DeltaAbility(ability.type, ability.value);
		}
		internal void DeltaAbilities(Ability[] abilities)
		{
			if (abilities != null) {
				foreach (Ability ability in abilities) {
					this.DeltaAbility(ability);
				}
			}
		}
		public bool HasEffect(AbilityType type)
		{
			return this.effects_.ContainsKey((int)type);
		}
		internal EffectConfig GetEffectConfig(AbilityType type)
		{
			this.effectMap_.TryGetValue((int)type, out EffectConfig ret);
			return ret;
		}
		/// <summary>
		/// Effect.Update returns true on expiry. OnRemoveEffect fires before the entry leaves
		/// effects_, and removal waits until enumeration ends. Shield is then recomputed, and
		/// dmgedHp_ is clamped so the remaining shield never goes negative: shield falling to 30
		/// with 40 used sets dmgedHp_ to 30.
		/// </summary>
		internal void UpdateEffects(float delta)
		{
			foreach (Effect effect in this.effects_.Values) {
				if (effect.Update(this, delta)) {
					this.removeEffectTypes_.Add(effect.type);
					if (this.OnRemoveEffect != null) {
						this.OnRemoveEffect(effect.type);
					}
				}
			}
			if (this.removeEffectTypes_.Count > 0) {
				foreach (AbilityType type in this.removeEffectTypes_) {
					this.effects_.Remove((int)type);
				}
				this.removeEffectTypes_.Clear();
			}
			this.shield_ = this.GetDynamicAbility(AbilityType.shield);
			if (this.shield_ < this.dmgedHp_) {
				this.dmgedHp_ = this.shield_;
			}
		}
		internal float GetEffect(AbilityType type)
		{
			this.effects_.TryGetValue((int)type, out Effect ret);
			if (ret != null) {
				return ret.value;
			}
			return 0;
		}
		/// <summary>
		/// Faint is refused when IsRebornAble is false; otherwise it forces waiting and drops
		/// pending actions with duration of 0 or more. OnAddEffect fires only when the type's
		/// Effect is first created, not when an existing one is stacked.
		/// </summary>
		internal void AddEffect(int src, AbilityType type, float value, float time, int[] flags)
		{
			if (type == AbilityType.faint) {
				if (!this.IsRebornAble) {
					return;
				}
				if (this.state_ != State.waiting) {
					this.StartWait();
					this.RemovePendingActions();
				}
			}
			this.effects_.TryGetValue((int)type, out Effect effect);
			bool isNew = false;
			if (effect == null) {
				effect = new Effect(type);
				this.effects_[(int)type] = effect;
				isNew = true;
			}
			effect.Add(this, src, value, time, flags);
			if (isNew && this.OnAddEffect != null) {
				this.OnAddEffect(src, type);
			}
		}
		/// <summary>
		/// Strips this spell's contributions from every effect, and sets the duration of its
		/// PassiveRevertAction to 0 so that action can finish.
		/// </summary>
		internal void RemovePassiveSpell(int spellID)
		{
			int id = spellID;
			foreach (Effect effect in this.effects_.Values) {
				effect.Remove(this, id, false);
			}
			this.actions_.Foreach(delegate (WarAction obj)
			{
				PassiveRevertAction action = obj as PassiveRevertAction;
				if (action != null && action.GetSpellType() == id) {
					action.duration = 0;
				}
			});
		}
		/// <summary>
		/// Only effects whose config time is 0 are undone here (ChangeAttr stores them as permanent
		/// with time -1). Hp, energy and stone changes are never reverted.
		/// </summary>
		internal void RevertChangeAttr(EffectConfig cfg)
		{
			AbilityType type = (AbilityType)cfg.effect_;
			float time = (float)cfg.effectTime_;
			switch (type) {
				case AbilityType.hp:
				case AbilityType.energy:
				case AbilityType.stone:
					return;
				default:
					if (time == 0) {
						this.effects_.TryGetValue((int)type, out Effect effect);
						if (effect != null) {
							effect.Remove(this, cfg.spell.configID, true);
						}
					}
					return;
			}
		}
		/// <summary>
		/// delta is the config value times rate: 100 at rate 0.5 gives 50. Hp goes through DeltaHp,
		/// where a negative value is damage. Stone applies only to a movable warrior, and a time of
		/// 0 becomes -1 for the stored effect.
		/// </summary>
		internal void ChangeAttr(Warrior src, int srcInfo, EffectConfig cfg, float rate)
		{
			AbilityType type = (AbilityType)cfg.effect_;
			float delta = (float)cfg.effectValue_ * rate;
			float time = (float)cfg.effectTime_;
			switch (type) {
				case AbilityType.hp:
					this.AddFlags(cfg.flags);
					this.DeltaHp(src, srcInfo, delta, DamageType.Normal);
					break;
				case AbilityType.energy:
					this.AddFlags(cfg.flags);
					this.spell_.DeltaEnergy(delta);
					break;
				case AbilityType.stone:
					if (this.IsMoveAble) {
						this.StartStone(time);
					}
					break;
				default:
					if (time == 0) {
						time = -1;
					}
					this.AddEffect(srcInfo, type, delta, time, cfg.flags);
					break;
			}
		}
		/// <summary>
		/// Drops every effect that reports IsHarm, using the same deferred removal as
		/// UpdateEffects, then leaves hurting or stone early through StartNextState.
		/// </summary>
		internal void RemoveBad()
		{
			foreach (Effect effect in this.effects_.Values) {
				if (effect.IsHarm) {
					this.removeEffectTypes_.Add(effect.type);
					if (this.OnRemoveEffect != null) {
						this.OnRemoveEffect(effect.type);
					}
				}
			}
			if (this.removeEffectTypes_.Count > 0) {
				foreach (AbilityType type in this.removeEffectTypes_) {
					this.effects_.Remove((int)type);
				}
				this.removeEffectTypes_.Clear();
			}
			switch (this.state_) {
				case State.hurting:
				case State.stone:
					this.StartNextState();
					break;
			}
		}
		internal void AddAction(WarAction action)
		{
			this.actions_.Add(action);
		}
		internal void FireStartAction(WarAction action)
		{
			if (this.OnStartAction != null) {
				this.OnStartAction(action);
			}
		}
		internal T GetAction<T>() where T : WarAction
		{
			return this.actions_.TryGet<T>();
		}
		/// <summary>
		/// Steps each action by realDelta_. Finished ones go back to the pool and their slots are
		/// nulled, then compacted once. Returns true when no action remains.
		/// </summary>
		internal bool UpdateActions()
		{
			Warrior selfWar = this;
			bool removeFlag = false;
			this.actions_.Foreach(delegate (WarAction item, int i)
			{
				if (item != null) {
					item.Update(selfWar.realDelta_);
					if (item.IsFinished) {
						selfWar.mgr_.pool_.Recycle<WarAction>(item);
						selfWar.actions_.SetNull(i);
						removeFlag = true;
					}
				}
			});
			if (removeFlag) {
				this.actions_.Compact();
			}
			return this.actions_.IsEmpty;
		}
		public virtual void Update()
		{
			this.buffSpeedScale_ = 1.0f;
			// While the manager's ctrler_ is positive, only a left-team spelling warrior advances;
			// all others get a 0 step and a 0 speed scale.
			if (this.mgr_.ctrler_ > 0) {
				if (this.team_ && this.IsSpelling) {
					this.realDelta_ = 0.02f;
				} else {
					this.realDelta_ = 0.0f;
					this.buffSpeedScale_ = 0.0f;
				}
			} else {
				this.realDelta_ = 0.02f;
			}
			if (this.IsAlive) {
				// Death is detected here, on the warrior's own update after hp reaches zero, not
				// inside DeltaHp.
				if (this.currHp_ <= 0) {
					this.StartDie();
				} else {
					if (this.ghost_ != null) {
						this.ghost_.Update(this.realDelta_);
					}
					float coolDownScale = this.GetCoolDownScale();
					this.spell_.Update(this.realDelta_, coolDownScale);
					this.mvTime_ += this.realDelta_;
					if (this.mvTime_ >= 1.0f) {
						if (this.OnPerSecond != null) {
							this.OnPerSecond(this);
						}
						this.mvTime_--;
					}
					switch (this.state_) {
						case State.moving:
							this.buffSpeedScale_ *= this.GetScale(AbilityType.moveSpeedScale);
							break;
						// Below a cooldown scale of 1 the playback slows by that factor. Otherwise
						// the effective cooldown is rps / scale, and if it is shorter than the
						// play time the playback speeds up to fit: rps 1 at scale 2 gives 0.5, and
						// with play time 0.8 the factor is 1.6.
						case State.attacking:
							float rps = this.spelling_.mConfig.cooldownTime;
							if (rps > 0) {
								if (coolDownScale < 1) {
									this.buffSpeedScale_ *= coolDownScale;
								} else {
									float gs = rps / coolDownScale;
									if (gs < this.spelling_.ExtPlayTime) {
										this.buffSpeedScale_ *= this.spelling_.ExtPlayTime / gs;
									}
								}
							}
							break;
					}
				}
			}
			// stateTime_ advances for every state. Dead returns before effects and regeneration,
			// so a dead warrior's effects stop ticking.
			this.stateTime_ += this.realDelta_;
			switch (this.state_) {
				case State.idling:
					break;
				case State.moving:
					this.Moving(this.moveSpeed_ * this.realDelta_);
					break;
				case State.attacking:
				case State.spelling:
					this.Attacking();
					break;
				case State.rushing:
					break;
				case State.hurting:
					this.Stating();
					break;
				case State.stone:
					this.Stating();
					break;
				case State.waiting:
					this.Stating();
					break;
				case State.dead:
					return;
			}
			this.UpdateEffects(this.realDelta_);
			// Once per second, autoHp minus poison is applied with this warrior as its own source:
			// autoHp 5 with poison 8 applies -3.
			this.dotTime_ -= this.realDelta_;
			if (this.dotTime_ <= 0.0f) {
				this.dotTime_ = 1.0f;
				float autoHpPerSecond = this.GetDynamicAbility(AbilityType.autoHp) - this.GetEffect(AbilityType.poison);
				if (autoHpPerSecond != 0.0f) {
					this.DeltaHp(this, 0, autoHpPerSecond, DamageType.Normal);
				}
			}
		}
		/// <summary>
		/// The same halo instance, compared by reference, is buffed and stored only once.
		/// </summary>
		internal void AddHalo(Halo halo)
		{
			if (this.halos_ == null) {
				this.halos_ = new CompactArray<Halo>();
			}
			if (this.halos_.ContainsStrict(halo)) {
				return;
			}
			halo.Buff(this);
			this.halos_.Add(halo);
		}
		/// <summary>
		/// Debuffs only a halo that was added; otherwise it does nothing.
		/// </summary>
		internal void RemoveHalo(Halo halo)
		{
			if (this.halos_ != null) {
				int idx = this.halos_.IndexOfStrict(halo);
				if (idx >= 0) {
					halo.Debuff(this);
					this.halos_.RemoveAt(idx);
				}
			}
		}
		internal void StartFight()
		{
			this.dotTime_ = 1.0f;
			this.spell_.PrepareStart();
		}
		internal void StartIdle()
		{
			this.SetState(State.idling);
		}
		/// <summary>
		/// SetState zeroes moveSpeed_, so the speed must be assigned after it.
		/// </summary>
		internal void StartMove(float speed)
		{
			this.SetState(State.moving);
			this.moveSpeed_ = speed;
		}
		/// <summary>
		/// Steel-armor attacks use the spelling state, which for the left team also requests a
		/// freeze through SetState.
		/// </summary>
		internal void StartAttack(Spell spl, bool isSteelArmor, float tx, float ty, Warrior target)
		{
			this.spelling_ = spl;
			this.takedEffect_ = false;
			this.faceX_ = tx;
			this.faceY_ = ty;
			this.targetWarrior_ = target;
			State state;
			if (isSteelArmor) {
				state = State.spelling;
			} else {
				state = State.attacking;
			}
			this.SetState(state);
		}
		internal void StartWait()
		{
			this.SetState(State.waiting);
			this.tempWaitTime_ = 0.2f;
		}
		/// <summary>
		/// Hurt lasts 0.3 s, against 0.2 s for a plain wait, and drops pending actions with
		/// non-negative duration.
		/// </summary>
		internal void StartHurt()
		{
			this.SetState(State.hurting);
			this.tempWaitTime_ = 0.3f;
			this.RemovePendingActions();
		}
		internal void StartStone(float time)
		{
			this.SetState(State.stone);
			this.tempWaitTime_ = time;
			this.RemovePendingActions();
		}
		/// <summary>
		/// Runs once: after SetState(dead) IsAlive is false. Shield, effects and neighbour links
		/// are cleared and the spell behaviour goes idle.
		/// </summary>
		internal void StartDie()
		{
			if (this.IsAlive) {
				this.dmgedHp_ = 0;
				this.shield_ = 0;
				this.currHp_ = 0;
				this.army_.AddToDead(this);
				this.effects_.Clear();
				this.SetState(State.dead);
				this.RemoveFrontBackRelation();
				this.spell_.SetIdle();
				this.RemovePendingActions();
			}
		}
		/// <summary>
		/// OnNextState listeners may switch the state themselves; if they did, the default choice
		/// is skipped. Otherwise the spell decides: +1 means it started an attack, 0 means wait,
		/// and -1 means move if the capped speed is non-zero, else wait.
		/// </summary>
		internal void StartNextState()
		{
			State oldState = this.state_;
			if (this.OnNextState != null) {
				this.OnNextState(this);
			}
			if (this.state_ != oldState) {
				return;
			}
			int actRes = this.spell_.TryTriggerByAttack(this);
			switch (actRes) {
				case +1: break;
				case 0:
					this.StartWait();
					break;
				case -1:
					float speed = this.GetMoveSpeed();
					if (speed != 0) {
						this.StartMove(speed);
					} else {
						this.StartWait();
					}
					break;
			}
		}
		/// <summary>
		/// Blocked when any warrior in front_ is on the same team.
		/// </summary>
		public bool IsBlockedByFriend()
		{
			bool isBlocked = false;
			this.front_.ForeachBreak(delegate (Warrior obj)
			{
				if (obj.team_ == this.team_) {
					isBlocked = true;
					return true;
				}
				return false;
			});
			return isBlocked;
		}
		/// <summary>
		/// Freeze requests are paired here even when the state change is then refused as terminal.
		/// OnStateChanged receives the new state and then the old one, before the field changes;
		/// stateTime_ and moveSpeed_ reset on every accepted change.
		/// </summary>
		internal void SetState(State state)
		{
			switch (state) {
				case State.spelling:
					if (this.team_ && !this.freezeSet_) {
						this.freezeSet_ = true;
						this.mgr_.RequestStartFreeze();
					}
					break;
				default:
					if (this.team_ && this.freezeSet_) {
						this.freezeSet_ = false;
						this.mgr_.RequestStopFreeze();
					}
					break;
			}
			switch (this.state_) {
				case State.win:
				case State.lose:
				case State.dead:
					return;
				default:
					this.stateTime_ = 0;
					this.moveSpeed_ = 0;
					if (this.OnStateChanged != null) {
						this.OnStateChanged(state, this.state_);
					}
					this.state_ = state;
					return;
			}
		}
		/// <summary>
		/// Effects are cleared only if the state was alive before the call.
		/// </summary>
		internal void Win()
		{
			if (this.IsAlive) {
				this.SetState(State.win);
				this.effects_.Clear();
			}
		}
		internal void Lose()
		{
			if (this.IsAlive) {
				this.SetState(State.lose);
				this.effects_.Clear();
			}
		}
		/// <summary>
		/// dt is signed through moveSpeed_, and PositionIndex drops by one each frame spent
		/// walking.
		/// </summary>
		protected void Moving(float dt)
		{
			this.CurrX = this.currX_ + dt;
			this.PositionIndex--;
			if (this.stateTime_ > kMiniInterval) {
				if (this.army_.IsWalkedIn(this)) {
					this.StartNextState();
				} else {
					this.stateTime_ = 0.0f;
				}
			}
		}
		/// <summary>
		/// There are two phases: past ExtTime the hit executes once and any freeze is released;
		/// past ExtPlayTime the next state starts. The else-if means the next state comes no
		/// earlier than the frame after the hit.
		/// </summary>
		protected void Attacking()
		{
			if (!this.takedEffect_ && this.stateTime_ > this.spelling_.ExtTime) {
				this.takedEffect_ = true;
				this.spelling_.ExecuteAttack();
				if (this.team_ && this.freezeSet_) {
					this.freezeSet_ = false;
					this.mgr_.RequestStopFreeze();
				}
			} else if (this.stateTime_ > this.spelling_.ExtPlayTime) {
				this.StartNextState();
			}
		}
		/// <summary>
		/// Shared by waiting, hurting and stone; faint holds the warrior in place past
		/// tempWaitTime_.
		/// </summary>
		private void Stating()
		{
			if (this.stateTime_ > this.tempWaitTime_ && !this.HasEffect(AbilityType.faint)) {
				this.StartNextState();
			}
		}
		internal bool HasTheoryDamageListener()
		{
			return this.OnTheoryDamage != null;
		}
		internal void TheoryDamage(Warrior attacker, int flags, float theoryDamage, DamageType damageType)
		{
			if (this.OnTheoryDamage != null) {
				this.OnTheoryDamage(attacker, flags, theoryDamage, damageType);
			}
		}
		/// <summary>
		/// Ignored unless alive. Damage first spends the remaining shield: with 30 left, -50 adds
		/// 30 to dmgedHp_ and leaves -20. Heals are capped at wholeHp_ and the reported delta
		/// shrinks to match. The result is queued on the manager; OnDetailedDeltaHp fires at once,
		/// while OnDeltaHp fires only through FireOnDeltaHp.
		/// </summary>
		internal void DeltaHp(Warrior src, int info, float deltaValue, DamageType type)
		{
			if (this.IsAlive) {
				if (deltaValue < 0) {
					// with shield
					float offset = this.shield_ - this.dmgedHp_;
					if (offset > 0) {
						float toShield = offset < -deltaValue ? offset : -deltaValue;
						this.dmgedHp_ += toShield;
						deltaValue += toShield;
					}
				}
				this.currHp_ += deltaValue;
				if (this.currHp_ > this.wholeHp_) {
					deltaValue -= this.currHp_ - this.wholeHp_;
					this.currHp_ = this.wholeHp_;
				}
				this.deltaHp_ += deltaValue;
				this.mgr_.pendingDamage_.Queue(src, this, info, deltaValue, type);
				if (this.OnDetailedDeltaHp != null) {
					this.OnDetailedDeltaHp(src, info, deltaValue, type);
				}
			}
		}
		internal void FireOnDeltaHp(Warrior src, int info, float deltaValue, DamageType type)
		{
			if (this.OnDeltaHp != null) {
				this.OnDeltaHp(src, info, deltaValue, type);
			}
		}
		internal void FireBigSpellFailed(int src, int info)
		{
			if (this.BigSpellFailed != null) {
				this.BigSpellFailed(src, info);
			}
		}
		internal void FireOnStartBullet(Bullet obj)
		{
			if (this.OnStartBullet != null) {
				this.OnStartBullet(this, obj);
			}
		}
		internal void FireOnHitBullet(Bullet obj)
		{
			if (this.OnHitBullet != null) {
				this.OnHitBullet(this, obj);
			}
		}
		internal void FireOnBeforeDamage(Bullet obj)
		{
			if (this.OnBeforeDamage != null) {
				this.OnBeforeDamage(this, obj);
			}
		}
		internal void FireOnKilled(Bullet obj)
		{
			if (this.OnKilled != null) {
				this.OnKilled(this, obj);
			}
		}
		internal void FireOnMissed(Bullet obj)
		{
			if (this.OnMiss != null) {
				this.OnMiss(this, obj);
			}
		}
		internal void FireOnTriggerSpell()
		{
			if (this.OnTriggerSpell != null && this.spelling_ != null) {
				this.OnTriggerSpell(this);
			}
		}
		internal float GetTotalAttack(float atkRate, float apRate, float extPower)
		{
			return this.GetAttack() * atkRate + this.GetAP() * apRate + extPower;
		}
		/// <summary>
		/// One plus the dynamic value, floored at 0: -1.5 gives 0 and 0.25 gives 1.25.
		/// </summary>
		internal float GetScale(AbilityType type)
		{
			float ret = 1 + this.GetDynamicAbility(type);
			if (ret < 0) {
				ret = 0;
			}
			return ret;
		}
		/// <summary>
		/// Always positive: factor 0.5 gives 1.5 and factor -0.5 gives 1 / 1.5, about 0.667, so
		/// slowdowns never reach zero.
		/// </summary>
		internal float GetCoolDownScale()
		{
			float factor = this.GetDynamicAbility(AbilityType.coolDownScale);
			if (factor >= 0) {
				return 1 + factor;
			} else {
				return 1 / (1 - factor);
			}
		}
		private float GetAttack()
		{
			return this.GetDynamicAbility(AbilityType.attack) * this.GetScale(AbilityType.attackScale);
		}
		private float GetAP()
		{
			return this.GetDynamicAbility(AbilityType.ap) * this.GetScale(AbilityType.apScale);
		}
		private float GetArmor(AttackType type)
		{
			float armor = this.GetDynamicAbility((type == AttackType.physical) ? AbilityType.physicalArmor : AbilityType.magicArmor);
			return armor * this.GetScale(type == AttackType.physical ? AbilityType.physicalArmorScale : AbilityType.magicArmorScale);
		}
		/// <summary>
		/// Total attack plus flat penetration minus target armor, times the critical factor, minus
		/// damage-free, floored at 0. Example: 100 + 10 - 30 = 80, times 1.5 is 120, minus 5 gives
		/// 115. A null target contributes no armor and no damage-free.
		/// </summary>
		internal float GetDamage(Warrior target, AttackType atkType, float atkfirst, float attack, float ext, DamageType dmgType)
		{
			float rateScale;
			if (dmgType == DamageType.Critical) {
				rateScale = this.GetScale(AbilityType.violenceScale);
			} else {
				rateScale = 1;
			}
			float atkRate = this.GetDynamicAbility((atkType == AttackType.physical) ? AbilityType.realPhysical : AbilityType.realMagic);
			float armor;
			if (target != null) {
				armor = target.GetArmor(atkType);
			} else {
				armor = 0;
			}
			float free;
			if (target != null) {
				free = target.GetDynamicAbility(AbilityType.damageFree);
			} else {
				free = 0;
			}
			float dmg = (this.GetTotalAttack(atkfirst, attack, ext) + atkRate - armor) * rateScale - free;
			if (dmg < 0) {
				dmg = 0;
			}
			return dmg;
		}
		/// <summary>
		/// Only the attack and AP part is multiplied by time; ext, penetration and basic are added
		/// once, and armor and damage-free are subtracted once.
		/// </summary>
		internal float GetPoison(Warrior target, AttackType type, float atkfirst, float attack, float ext, float time, float basic)
		{
			float rate = this.GetDynamicAbility((type == AttackType.physical) ? AbilityType.realPhysical : AbilityType.realMagic);
			float armor = target.GetArmor(type);
			float free = target.GetDynamicAbility(AbilityType.damageFree);
			float dmg = (this.GetAttack() * atkfirst + this.GetAP() * attack) * time + ext + rate + basic - armor - free;
			if (dmg < 0) {
				dmg = 0;
			}
			return dmg;
		}
		/// <summary>
		/// The heal is scaled by the target's healScale, not by the caster's.
		/// </summary>
		internal float GetAutoHp(Warrior target, float atkfirst, float attack, float ext, float time, float basic)
		{
			float heal = ((this.GetAttack() * atkfirst + this.GetAP() * attack) * time + ext + basic) * target.GetScale(AbilityType.healScale);
			if (heal < 0) {
				heal = 0;
			}
			return heal;
		}
		internal void Damage(int info, Bullet obj, Warrior target, float damage, DamageType dmgType, float hitPower)
		{
			// Negative damage is treated as 0, so this method never heals the target.
			if (damage < 0) {
				damage = 0;
			}
			float hpBefore = target.currHp_;
			target.DeltaHp(this, info, -damage, dmgType);
			// Kill rewards (kill heal and energy) apply only when this hit did damage and left the
			// target at or below zero hp, once for one death: a target already there before this
			// hit was killed by an earlier one. Otherwise the target is interrupted if hit power plus
			// interruptPower is greater than its steel-armor power.
			if (target.currHp_ <= 0 && damage > 0) {
				if (hpBefore <= 0) {
					return;
				}
				target.inf_.killerID = this.info_;
				float toHeal = this.GetDynamicAbility(AbilityType.killToHeal) * this.GetScale(AbilityType.healScale);
				if (toHeal > 0) {
					this.DeltaHp(this, info, toHeal, DamageType.Normal);
				}
				this.spell_.DeltaEnergy(this.GetDynamicAbility(AbilityType.energyRestorePerKill));
				this.FireOnKilled(obj);
				target.FireOnKilled(obj);
			} else if (target.CanBeTargeted) {
				float toInterrupt = hitPower + this.GetDynamicAbility(AbilityType.interruptPower);
				if (toInterrupt > target.SteelArmorPower) {
					target.StartHurt();
				}
			}
		}
		/// <summary>
		/// Inclusive on all four edges, so a point on the border counts as a hit.
		/// </summary>
		internal bool HitTest(float x, float y)
		{
			return (this.minX_ <= x) && (x <= this.minTgX_) && (this.minY_ <= y) && (y <= this.minTgY_);
		}
		internal void SetGhost(Warrior warrior, float ghostTime)
		{
			this.ghost_ = new GhostBehaviour(warrior, this, ghostTime);
		}
		/// <summary>
		/// An overlap of up to 0.03 is snapped to 0 by the distance functions, so intersection
		/// needs a deeper overlap.
		/// </summary>
		internal bool IsXIntersect(Warrior warrior)
		{
			return this.GetDistanceX(warrior) < 0;
		}
		internal bool IsYIntersect(Warrior warrior)
		{
			return this.GetDistanceY(warrior) < 0;
		}
		internal bool IsFriendInfront(Warrior warrior)
		{
			if (this.team_ == warrior.team_) {
				return this.team_ ? (warrior.currX_ > this.currX_) : (warrior.currX_ < this.currX_);
			}
			return false;
		}
		/// <summary>
		/// Same tolerance as GetDistanceY, but against a band of the given height centred on
		/// offset.
		/// </summary>
		internal bool IsYIntersect(float offset, float height)
		{
			float value = Math.Abs(offset - this.currY_) - (0.5f * height + this.halfHeight_);
			if (value <= 0.0f && value > -0.03f) {
				value = 0.0f;
			}
			return value < -0.03f;
		}
		/// <summary>
		/// Gap between the two boxes along x, negative when they overlap. Centres 0 and 3 with half
		/// widths 1 and 1 give 1.
		/// </summary>
		internal float GetDistanceX(Warrior that)
		{
			float value = Math.Abs(that.currX_ - this.currX_) - (that.halfWidth_ + this.halfWidth_);
			if (value <= 0.0f && value > -0.03f) {
				value = 0.0f;
			}
			return value;
		}
		internal float GetDistanceY(Warrior that)
		{
			float value = Math.Abs(that.currY_ - this.currY_) - (that.halfHeight_ + this.halfHeight_);
			if (value <= 0.0f && value > -0.03f) {
				value = 0.0f;
			}
			return value;
		}
		internal float GetAbsoluteDistance(Warrior warrior)
		{
			return BattleMath.Length(this.currX_ - warrior.currX_, this.currY_ - warrior.currY_);
		}
		internal float GetAbsoluteDistanceX(Warrior warrior)
		{
			return Math.Abs(this.currX_ - warrior.currX_);
		}
		internal float GetAbsoluteDistanceY(Warrior warrior)
		{
			return Math.Abs(this.currY_ - warrior.currY_);
		}
		/// <summary>
		/// Distance from a point to this box, and 0 when the point is inside.
		/// </summary>
		internal float GetDistance(float x, float y)
		{
			float tmpx = Math.Abs(x - this.currX_) - this.halfWidth_;
			if (tmpx <= 0.0f) {
				tmpx = 0.0f;
			}
			float tmpy = Math.Abs(y - this.currY_) - this.halfHeight_;
			if (tmpy <= 0) {
				tmpy = 0;
			}
			return BattleMath.Length(tmpx, tmpy);
		}
		internal float GetDistanceX(float x)
		{
			float value = Math.Abs(x - this.currX_) - this.halfWidth_;
			if (value <= 0.0f) {
				value = 0.0f;
			}
			return value;
		}
		internal float GetDistanceY(float y)
		{
			float value = Math.Abs(y - this.currY_) - this.halfHeight_;
			if (value <= 0.0f) {
				value = 0.0f;
			}
			return value;
		}
		/// <summary>
		/// Excludes itself, anything not alive, and campers.
		/// </summary>
		internal bool IsTargetValid(Warrior target)
		{
			return this != target && target.IsAlive && !target.cfg_.isCamper;
		}
		internal bool IsTargetInRoundRange(Warrior target, float range)
		{
			return this.GetDistanceX(target) <= range && this.GetDistanceY(target) <= range;
		}
		internal Warrior[] GetRoundFriends(float range)
		{
			return this.army_.GetRoundWarriors(this, range);
		}
		internal Warrior GetRandomFriend(float range, bool toForward)
		{
			return this.army_.GetRandomRoundWarrior(this, range, toForward);
		}
		/// <summary>
		/// range shrinks to each accepted distance, and the comparison uses &lt;=, so on ties the
		/// later neighbour in back_ wins.
		/// </summary>
		internal Warrior GetBackwardNearestFriend(float range)
		{
			Warrior target = null;
			this.back_.Foreach(delegate (Warrior obj) {
				if (this.IsTargetValid(obj)) {
					float distX = this.GetDistanceX(obj);
					if (distX <= range) {
						target = obj;
						range = distX;
					}
				}
			});
			return target;
		}
		internal void AddFrontWarrior(Warrior w)
		{
			if (w != this && !this.front_.Contains(w)) {
				this.front_.Add(w);
			}
		}
		internal void AddBackWarrior(Warrior w)
		{
			if (w != this && !this.back_.Contains(w)) {
				this.back_.Add(w);
			}
		}
		/// <summary>
		/// With nothing in front, it only unlinks itself from back neighbours. Otherwise each front
		/// neighbour is linked to each back neighbour that overlaps it in y: same team becomes
		/// front and back, opposite teams each get the other in front. Both lists are emptied last.
		/// </summary>
		internal void RemoveFrontBackRelation()
		{
			if (this.front_.IsEmpty) {
				this.back_.Foreach(delegate (Warrior obj)
				{
					obj.front_.Remove(this);
				});
			} else {
				this.front_.Foreach(delegate (Warrior armyWar)
				{
					Warrior alWar = armyWar;
					alWar.back_.Remove(this);
					alWar.front_.Remove(this);
					this.back_.Foreach(delegate (Warrior obj)
					{
						if (alWar.IsYIntersect(obj)) {
							if (obj.team_ == alWar.team_) {
								alWar.AddBackWarrior(obj);
								obj.AddFrontWarrior(alWar);
							} else {
								alWar.AddFrontWarrior(obj);
								obj.AddFrontWarrior(alWar);
							}
						}
						obj.front_.Remove(this);
					});
				});
			}
			this.front_.Clear();
			this.back_.Clear();
		}
		/// <summary>
		/// Rebuilds base stats from the talents, skipping zero values. An explicit hp override wins
		/// over the formula, and formula values fill only types still missing. Without talents the
		/// stats stay empty.
		/// </summary>
		internal virtual void UpdateAbilities()
		{
			this.abilities_.Clear();
			if (this.cfg_.talents != null) {
				foreach (Ability ability in this.cfg_.talents) {
					if (ability.value != 0) {
						this.SetAbility(ability.type, ability.value);
					}
				}
				if (this.inf_.hpAbility_ != 0) {
					this.SetAbility(AbilityType.hp, this.inf_.hpAbility_);
				}
				this.setFormulaAbility(AbilityType.hp);
				this.setFormulaAbility(AbilityType.attack);
				this.setFormulaAbility(AbilityType.ap);
				this.setFormulaAbility(AbilityType.magicArmor);
				this.setFormulaAbility(AbilityType.physicalArmor);
			}
		}
		/// <summary>
		/// Expects UpdateAbilities to have run. Building team bonuses are added, then hp is set: hp
		/// 1000 with hpScale 0.2 gives 1200 for both current and maximum.
		/// </summary>
		internal virtual void OnInitiated(ArmyInfo arr)
		{
			if (arr != null && (this.cfg_.builtUsed != null) && (this.cfg_.builtUsed.Length > 0)) {
				Team[] teams = ConfigsManager.Instance.GetBuiltTeams(this.cfg_.builtUsed, arr.RecommandedBuildings);
				foreach (Team team in teams) {
					this.DeltaAbilities(team.abilities);
				}
			}
			this.dmgedHp_ = 0;
			this.shield_ = this.GetDynamicAbility(AbilityType.shield);
			this.wholeHp_ = this.currHp_ = this.GetDynamicAbility(AbilityType.hp) * this.GetScale(AbilityType.hpScale);
			this.spell_.OnInitiated();
		}
		/// <summary>
		/// OnFlagOn fires only when a count goes from 0 to 1; further adds only raise the count.
		/// </summary>
		internal void AddFlags(int[] flags)
		{
			if (flags != null) {
				foreach (int flag in flags) {
					this.flags_.TryGetValue(flag, out int value);
					this.flags_[flag] = value + 1;
					if (value == 0 && this.OnFlagOn != null) {
						this.OnFlagOn(flag);
					}
				}
			}
		}
		/// <summary>
		/// Counts never go below zero, and OnFlagOff fires only when a count goes from 1 to 0.
		/// </summary>
		internal void RemoveFlags(int[] flags)
		{
			if (flags != null) {
				foreach (int flag in flags) {
					this.flags_.TryGetValue(flag, out int value);
					if (value > 0) {
						this.flags_[flag] = value - 1;
						if (value == 1 && this.OnFlagOff != null) {
							this.OnFlagOff(flag);
						}
					}
				}
			}
		}
		public bool IsFlagOn(int flag)
		{
			this.flags_.TryGetValue(flag, out int value);
			return value > 0;
		}
		public bool IsAnyFlagOn(int[] flags)
		{
			if (flags != null) {
				foreach (int flag in flags) {
					if (this.IsFlagOn(flag)) {
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Fills a stat from the level formula only when no talent or override has set it.
		/// </summary>
		private void setFormulaAbility(AbilityType type)
		{
			if (!this.abilities_.ContainsKey((int)type)) {
				this.SetAbility(type, this.cfg_.GetFomula(type, this.inf_.level));
			}
		}
		internal bool HasNormalImpact(float rate, Warrior src)
		{
			return this.mgr_.random_.RandomBoolean(rate);
		}
		/// <summary>
		/// Only actions with duration of 0 or more are dropped; negative-duration actions survive
		/// hurt, stone, faint and death.
		/// </summary>
		private void RemovePendingActions()
		{
			bool removeFlag = false;
			this.actions_.Foreach(delegate (WarAction war, int i)
			{
				if (war != null && war.duration >= 0) {
					this.actions_.SetNull(i);
					removeFlag = true;
				}
			});
			if (removeFlag) {
				this.actions_.Compact();
			}
		}
		/// <summary>
		/// Starts from the scaled own speed, and each living front neighbour may lower its
		/// magnitude. The loop stops as soon as the speed reaches 0.
		/// </summary>
		private float GetMoveSpeed()
		{
			float speed = this.speed_ * this.GetScale(AbilityType.moveSpeedScale);
			if (speed != 0) {
				this.front_.ForeachBreak(delegate (Warrior obj)
				{
					if (obj.IsAlive) {
						float cms = this.GetMaxMoveSpeed(obj, speed);
						if (Math.Abs(speed) > Math.Abs(cms)) {
							speed = cms;
						}
						if (speed == 0) {
							return true;
						}
					}
					return false;
				});
			}
			return speed;
		}
		/// <summary>
		/// A positive gap imposes no limit. When touching and moving the same way, the warrior
		/// ahead is free, while the one behind is capped at the neighbour's current moveSpeed_.
		/// Opposite directions, or a neighbour with zero speed_, give 0. Example: left warrior at
		/// speed 2 touching one ahead that moves at 1 gives 1.
		/// </summary>
		private float GetMaxMoveSpeed(Warrior obj, float speed)
		{
			if (this.speed_ == 0) {
				return 0;
			}
			if (this.GetDistanceX(obj) > 0) {
				return speed;
			}
			float rspeed = this.speed_ * obj.speed_;
			if (rspeed > 0) {
				float tmp = this.currX_ - obj.currX_;
				if (tmp * this.speed_ > 0) {
					return speed;
				} else {
					float obspeed = obj.moveSpeed_;
					if (speed > 0 && obspeed < speed) {
						speed = obspeed;
					} else if (speed < 0 && obspeed > speed) {
						speed = obspeed;
					}
					return speed;
				}
			}
			return 0;
		}
	}
}
