/*
 * Holds one spell level's settings and turns them into pooled battle actions. Callers find targets
 * first: FindTraceTargets for trace spells, or FindAOETarget for area spells. They then start the
 * matching action with StartTraceAction, StartAOEAction, StartCallAction or StartRushAction, each
 * filling an action from the attacker's pool that points back to this config. GetTargetArmy picks
 * the army to search from the target group. The four extra values are shared slots: call spells
 * read them as id, level, move speed and count, and rush spells read the first one as range.
 */
using System;

namespace VALRORIO.Configs
{
    using VALRORIO.Actions;
    public class SpellConfig
    {
        public class AttackTime
        {
            public int type;
            public float attackTime;
            public float animationTime;
            public float relation;

            public AttackTime() { }
            
            /// <summary>
            /// The first argument is stored in animationTime and the second in attackTime; type and
            /// relation keep their defaults.
            /// </summary>
            public AttackTime(float time, float ani)
            {
                this.animationTime = time;
                this.attackTime = ani;
            }

            public AttackTime(float time, float ani, int type, float r)
            {
                this.animationTime = time;
                this.attackTime = ani;
                this.type = type;
                this.relation = r;
            }
        }

        public class BranchSpellConfig
        {
            public Conditions condition;   // 触发条件
            public int spellID;            // 法术ID
        }

        /// <summary>
        /// In the shown code, trace is what FindTraceTargets requires, and call and rush are set by
        /// PrepareCall and PrepareRush.
        /// </summary>
        public enum SpellExecuteType
        {
            trace = 0,
            aoe = 1,
            call = 2,
            rush = 3,
        }

        /// <summary>
        /// Chooses which Army search or which area placement FindTraceTargets, FindAOETarget,
        /// GetAOETargetPosition and StartAOEAction use.
        /// </summary>
        public enum TargetPosition
        {
            front = 0,      // 敌方前排
            random = 1,     // 随机
            arround = 2,    // 施法者附近
            mostFront = 3,  // 敌方位置最靠前
            parabola = 4,   // 抛物线
        }

        public enum TargetPriority
        {
            random = 0,           // 随机
            hero = 1,             // 武将优先
            heroWeakest = 2,      // 武将优先 + 最弱小兵
        }

        /// <summary>
        /// Selects which shared filter instance TargetFilter returns.
        /// </summary>
        public enum TargetPriority2
        {
            random = 0,         // 随机
            nearest = 1,        // 距离最近
            farthest = 2,       // 距离最远
        }

        public enum BounceType
        {
            straight = 0,   // 默认
            random = 1,     // 随机
        }
        
        public enum TriggerType
        {
            tapToLaunch = 0,    // 点击施法
            attackToLaunch = 1,      // 攻击释放技能
            passive = 2,           // 被动技能
        }

        /// <summary>
        /// sameSpot makes FindTraceTargets fetch one target and repeat it, and makes random area
        /// shots reuse the first spot. random and randomOnce re-roll the spot for every area shot
        /// after the first. randomOnce also stops a short trace target list from being padded by
        /// repetition.
        /// </summary>
        public enum WeaponRepeatType
        {
            sameSpot = 0,
            random = 1,
            randomOnce = 2,
        }

        /// <summary>
        /// One static filter per TargetPriority2 value, shared by every config that TargetFilter is
        /// asked on.
        /// </summary>
        static internal SpellTargetsFilter sRandom = new RandomFilter();
        static internal SpellTargetsFilter sFarthestFirst = new FarthestFirstFilter();
        static internal SpellTargetsFilter sNearestFirst = new NearestFirstFilter();

        public int configID;
        public int level;
        public float prepareTime;
        public float castTime;
        public float cooldownTime = 1f;
        public TriggerType triggerType;
        public float triggerParam;
        public float radius;
        public float range;
        public int maxTargetCount;
        public float speed = 2;
        /// <summary>
        /// The number of area shots StartAOEAction fires, and the length a short trace target list
        /// is padded to.
        /// </summary>
        public int traceCount = 1;
        public float damageScale = 1;
        public AttackType damageType;
        public SpellExecuteType execType;
        public TargetPosition targetPostion;
        public TargetPriority targetPriority;
        public TargetPriority2 targetPriority2;
        public AttackTime[] attackTimes;
        public BranchSpellConfig[] branchSpells;

        /// <summary>
        /// The delay of the first shot. Each later shot adds triggerDelayRange, so 0.2 and 0.1 over
        /// three targets give delays of 0.2, 0.3 and 0.4. A total of zero leaves the action's delay
        /// as it came from the pool.
        /// </summary>
        public float delayTime;
        public BounceType bounceType;
        public int triggerOdds;
        /// <summary>
        /// For trace shots, zero gives an instant WeaponAction and anything above zero gives a
        /// flying TraceWeaponAction. For front area shots, anything above zero switches to a narrow
        /// moving band.
        /// </summary>
        public float flySpeed;

        public WeaponRepeatType targetType;
        /// <summary>
        /// The step added to the delay after each started shot, giving the stagger between shots.
        /// </summary>
        public float triggerDelayRange;

        public float triggerChance;
        public float triggerDelayTime;
        public float duration;
        public float interval;
        public float deleteTime = 1000.0f;
        public TargetGroup target = TargetGroup.enemy;
        
        /// <summary>
        /// Their meaning depends on execType: the call and rush properties below read them, while
        /// GetAOETargetPosition uses the first two as X and Y offsets for parabola.
        /// </summary>
        public double extraFirst;
        public double extraSecond;
        public double extraThird;
        public double extraFourth;
        
        public int[] branchConfigs;
        
        public float attackCD;
        public float deadBirthCD;
        /// <summary>
        /// The spell cast automatically after each attack, at its level, staying for
        /// deadBirthChance seconds when passive.
        /// </summary>
        public int deadBirthID;
        public int deadBirthLevel;
        public float deadBirthChance;

        public int type;
        /// <summary>
        /// Energy a tap spell costs.
        /// </summary>
        public float NeedEnergy;
        /// <summary>
        /// The spell cannot be cast while any of these flags is on for the caster.
        /// </summary>
        public int[] flags = new int[0];
        /// <summary>
        /// A hit interrupts its target when this plus the attacker's interruptPower exceeds the
        /// target's steel armor power; casting the spell adds steelArmorPower to the caster's.
        /// </summary>
        public float interruptPower;
        public float steelArmorPower;
        /// <summary>
        /// The cooldown progress, in seconds, the spell starts a battle with.
        /// </summary>
        public float initialCD;
        /// <summary>
        /// A plain attack: a spell launched by attacking rather than by a tap or passively.
        /// </summary>
        public bool IsPing
        {
            get { return this.triggerType == TriggerType.attackToLaunch; }
        }

        /// <summary>
        /// A trace shot jumps on to up to bounceCount more targets within bounceRadius of the
        /// last one, its damage scaled by bouncePower at each jump.
        /// </summary>
        public int bounceCount;
        /// <summary>
        /// The default of 1 keeps full damage on every jump.
        /// </summary>
        public float bouncePower = 1;
        public float bounceRadius;
        /// <summary>
        /// A hit also strikes the target's friends within splashRadius, at half damage.
        /// </summary>
        public float splashRadius;
        public float extraShoot;
        public float attackRate;
        public float apRate;
        public float extraDamage;
        /// <summary>
        /// Non-zero keeps every base out of the spell's targets.
        /// </summary>
        public int ExcludeBase;
        
        EffectConfig[] effects;
        /// <summary>
        /// Becomes true when any assigned effect has the damage modifier. The Effects setter only
        /// ever sets it, so a later array without damage effects does not clear it.
        /// </summary>
        bool attackEnemy;

        public bool IsEnemySpell
        {
            get { return target == TargetGroup.enemy; }
        }
        
        public bool hasBreak
        {
            get { return attackEnemy; }
        }

        public bool isPassive
        {
            get { return triggerType == TriggerType.passive; }
        }

        public bool isTaptoLaunch
        {
            get { return triggerType == TriggerType.tapToLaunch; }
        }

        /// <summary>
        /// Setting the array points each effect's spell back at this config and updates
        /// attackEnemy. Assigning null stores null and skips both steps.
        /// </summary>
        public EffectConfig[] Effects
        {
            get
            {
                return effects;
            }
            set
            {
                effects = value;
                if ( effects != null )
                {
                    foreach ( var effect in effects )
                    {
                        effect.spell = this;
                        switch (  effect.modifier )
                        {
                            case EffectConfig.Modifier.damage:
                                attackEnemy = true;
                                break;
                        }
                    }
                }
            }
        }

        public int callID
        {
            // The cast truncates, so a stored 12.9 reads as 12.
            get { return (int)extraFirst; }
        }

        public int callLevel
        {
            get { return (int) extraSecond; }
        }

        public float callMoveSpeed
        {
            get { return (float) extraThird; }
        }

        public int callCount
        {
            get { return (int) extraFourth; }
        }

        /// <summary>
        /// Shares extraFirst with callID, so it only means a range on configs prepared by
        /// PrepareRush. StartRushAction passes it as the action's rushSpeed.
        /// </summary>
        public float rushRange
        {
            get { return (float) extraFirst; }
        }

        /// <summary>
        /// Returns null for any TargetPriority2 value outside the three handled cases.
        /// </summary>
        internal SpellTargetsFilter TargetFilter
        {
            get
            {
                switch ( targetPriority2 )
                {
                    case TargetPriority2.random:
                        return sRandom;
                    case TargetPriority2.nearest:
                        return sNearestFirst;
                    case TargetPriority2.farthest:
                        return sFarthestFirst;
                }
                return null;
            }
        }

        /// <summary>
        /// Copies the array into the extra slots in order, first to fourth. Slots past the array's
        /// length keep their old values, so [5, 2] sets only the first two. Entries after the
        /// fourth are ignored.
        /// </summary>
        public void SetExtra( double[] extra )
        {
            switch( extra.Length )
            {
            case 0:
                return;
            case 1:
                extraFirst = extra[0];
                break;
            case 2:
                extraFirst = extra[0];
                extraSecond = extra[1];
                break;
            case 3:
                extraFirst = extra[0];
                extraSecond = extra[1];
                extraThird = extra[2];
                break;
            default:
                extraFirst = extra[0];
                extraSecond = extra[1];
                extraThird = extra[2];
                extraFourth = extra[3];
                break;
            }
        }

        public SpellConfig()
        {
        }

        public SpellConfig ( int configID, int level )
        {
            this.configID = configID;
            this.level = level;
        }

        /// <summary>
        /// Forwards the attacker's enemy army, which is the form the other overload expects.
        /// </summary>
        public Army GetTargetArmy(Warrior attacker)
        {
            return GetTargetArmy(attacker.EnemyArmy);
        }

        /// <summary>
        /// Turns this config into a call spell by storing the four call values in the extra slots.
        /// StartCallAction later hands the move speed to the action's lifeTime.
        /// </summary>
        public void PrepareCall( int heroID, int heroLevel, float moveSpeed, int count )
        {
            execType = SpellExecuteType.call;
            extraFirst = heroID;
            extraSecond = heroLevel;
            extraThird = moveSpeed;
            extraFourth = count;
        }

        public void PrepareRush( float rushRange )
        {
            execType = SpellExecuteType.rush;
            extraFirst = rushRange;
        }

        /// <summary>
        /// Callers pass the attacker's enemy army (Warrior.EnemyArmy): an enemy spell searches that
        /// army, a friendly spell its enemy, which is the attacker's own army.
        /// </summary>
        public Army GetTargetArmy( Army attackerOwner )
        {
            // An enemy spell returns the army it was given. A friendly spell steps to that army's
            // enemy, which is the attacker's own side.
            return target == TargetGroup.enemy ? attackerOwner : attackerOwner.enemyArmy;
        }

        /// <summary>
        /// Returns null for non-trace spells or when the search finds nobody. Otherwise it returns
        /// targets from the Army search chosen by targetPostion.
        /// </summary>
        public Warrior[] FindTraceTargets( Warrior attacker )
        {
            if( execType != SpellExecuteType.trace )
            {
                return null;
            }

            Army army = GetTargetArmy(attacker.EnemyArmy);
            Warrior[] targets = null;
            // sameSpot asks for a single target, so the padding below fills every shot with it:
            // traceCount 3 and a found [A] give A, A, A.
            int num = (targetType == WeaponRepeatType.sameSpot) ? 1 : this.traceCount;
            switch ( targetPostion )
            {
                case TargetPosition.front:
                    targets = army.GetFrontTargets( attacker, this, num );
                    break;
                case TargetPosition.random:
                    targets = army.GetTraceRandomTargets( attacker, this, num );
                    break;
                case TargetPosition.arround:
                    targets = army.GetRoundTargets(attacker, this, num);
                    break;
                case TargetPosition.mostFront:
                    targets = army.GetMostFrontTargets( attacker, this, num );
                    break;
                case TargetPosition.parabola:
                    targets = army.GetParabolaTargets( attacker, this, num );
                    break;
            }

            // Pads a short list by cycling it until traceCount is reached: traceCount 5 with [A,
            // B] gives A, B, A, B, A. A list already at or above traceCount is kept as it is.
            if( targets.Length > 0 && targets.Length < traceCount && targetType != WeaponRepeatType.randomOnce )
            {
                var oldTargets = targets;
                targets = new Warrior[traceCount];
                int i = 0, j = 0;
                while( i < traceCount )
                {
                    targets[i] = oldTargets[j++];
                    if( j == oldTargets.Length )
                    {
                        j = 0;
                    }
                    i++;
                }
            }

            if (targets.Length == 0)
            {
                return null;
            }
            return targets;
        }

        /// <summary>
        /// Starts one action per target, tagged with the target's index, and staggers the delays by
        /// triggerDelayRange.
        /// </summary>
        internal void StartTraceAction( Warrior attacker, Warrior[] targets )
        {
            if( targets == null || targets.Length == 0 )
            {
                return;
            }
            float t = delayTime;
            int i = 0;
            foreach( var target in targets )
            {
                // The pass-through roll is made separately for each target, so in one volley some
                // shots may pass through and others not.
                float odd = attacker.GetDynamicAbility( AbilityType.throughAttackScale );
                bool isThrough = odd > 0 && attacker.MgrRandom.RandomBoolean( odd );
                WeaponAction action = CreateTraceAction( attacker, isThrough );
                action.Tag = i++;
                if ( t > 0 )
                {
                    action.delay = t;  
                }
                action.Start( attacker, target );
                t += triggerDelayRange;
            }  
        }

        /// <summary>
        /// Copies the call values from the extra slots into a pooled CallWarriorAction and starts
        /// it from the attacker.
        /// </summary>
        internal void StartCallAction( Warrior attacker )
        {
            CallWarriorAction action = attacker.MgrPool.Allocate<CallWarriorAction>();
            action.delay = delayTime;
            action.warriorId = this.callID;
            action.warriorLevel = this.callLevel;
            action.lifeTime = this.callMoveSpeed;
            action.count = this.callCount;
            action.Start(attacker);
        }

        /// <summary>
        /// Only the first target is used. The rush starts from the attacker's current position.
        /// </summary>
        internal void StartRushAction( Warrior attacker, Warrior[] targets )
        {
            if ( targets == null || targets.Length == 0 ) 
            {
                return;
            }
            Warrior target = targets[0];
            RushAction action = attacker.MgrPool.Allocate<RushAction>();
            action.delay = delayTime;
            action.startX = attacker.CurrX;
            action.startY = attacker.CurrY;
            action.spell = this;
            action.rushSpeed = rushRange;
            action.Start( attacker, target );
        }

        /// <summary>
        /// Computes an area centre. team_ true faces +X: for front with MinTgX 3 and radius 2, posX
        /// is 4, half a radius past the edge. The attacker's row is used as Z. parabola offsets by
        /// the first two extras and clamps through BattleManager. mostFront and random leave (0,
        /// 0).
        /// </summary>
        internal void GetAOETargetPosition( Warrior attacker, out float posX, out float posZ )
        {
            posX = posZ = 0;
            switch( targetPostion )
            {
                case TargetPosition.front:
                    posZ = attacker.CurrY;
                    posX = attacker.team_ ? attacker.MinTgX + radius * 0.5f : attacker.MinX - radius * 0.5f;
                    break;
                case TargetPosition.arround:
                    posZ = attacker.CurrY;
                    posX = attacker.CurrX;
                    break;
                case TargetPosition.parabola:
                    posZ = attacker.CurrY + (float)extraSecond;
                    posX = attacker.team_ ? attacker.CurrX + (float)extraFirst : attacker.CurrX - (float)extraFirst;
                    posX = attacker.BattleManager.ConstrainX( posX );
                    posZ = attacker.BattleManager.ConstrainY( posZ );
                    break;
            }
        }

        /// <summary>
        /// Reports whether the area spell has anything to hit. The out position defaults to 10
        /// units ahead on the attacker's row. front, arround and parabola only use the computed
        /// centre for the search and return that default. mostFront moves posX to the front target,
        /// and random takes the spot the army picks.
        /// </summary>
        internal bool FindAOETarget( Warrior attacker, out float posX, out float posZ )
        {
            float beginPosX = attacker.CurrX;
            posX = beginPosX + (attacker.team_ ? 10 : -10);
            posZ = attacker.CurrY;

            float p, z;
            GetAOETargetPosition( attacker, out p, out z );

            switch( targetPostion )
            {
                case TargetPosition.front:
                case TargetPosition.arround:
                case TargetPosition.parabola:
                    Warrior[] front = GetTargetArmy(attacker.EnemyArmy).GetAOETargets( attacker, p, z, radius, range, this );
                    return front.Length > 0;
                case TargetPosition.mostFront:
                    front = GetTargetArmy(attacker.EnemyArmy).GetMostFrontTargets(attacker, this, 1);
                    if (front.Length > 0)
                    {   //保证AOE传进去的X大于显示的hpBar
                        posX = front[0].CurrX;
                    }
                    return front.Length > 0;
                case TargetPosition.random:
                    return GetTargetArmy(attacker.EnemyArmy).GetRandomSpellSpot( out posX, out posZ, attacker, this );
            }
            return false;
        }

        /// <summary>
        /// Fires traceCount area shots. Only the random case uses the passed position; the other
        /// cases compute their own. A shot that yields no action (mostFront with nobody found) is
        /// skipped without advancing the delay.
        /// </summary>
        internal void StartAOEAction( Warrior attacker, float posX, float posZ )
        {
            float t = delayTime;
            for( int i = 0; i < traceCount; i++ )
            {
                UnTraceWeaponAction action = null;
                switch( targetPostion )        // 群体
                {
                    case TargetPosition.front:
                        action = StartFrontAOEAction( attacker );
                        break;
                    case TargetPosition.random:
                        // The first random shot uses the spot FindAOETarget found. Later shots
                        // re-roll it unless targetType is sameSpot.
                        if( i != 0 )
                        {
                            switch( targetType )
                            {
                                case WeaponRepeatType.random:
                                case WeaponRepeatType.randomOnce:
                                    GetTargetArmy(attacker.EnemyArmy).GetRandomSpellSpot( out posX, out posZ, attacker, this );
                                    break;
                            }
                        }
                        action = CreateUnTrace( attacker, attacker.CurrX, attacker.CurrY, posX, posZ, radius, range );
                        break;
                    case TargetPosition.arround:
                    case TargetPosition.parabola:
                        float destPosX, destPosZ;
                        GetAOETargetPosition( attacker, out destPosX, out destPosZ );
                        action = CreateUnTrace( attacker, attacker.CurrX, attacker.CurrY, destPosX, destPosZ, radius, range );
                        break;
                    case TargetPosition.mostFront:
                        action = StartMostFrontAOEAction( attacker );
                        break;
                }

                if( action != null )
                {
                    if ( t > 0 )
                    {
                        action.delay = t;
                    }
                    action.Start( attacker );
                    t += triggerDelayRange;
                }
            }
        }

        /// <summary>
        /// A deadBirthID of zero means no follow-up spell. Otherwise the follow-up is executed at
        /// once rather than triggered.
        /// </summary>
        internal void TryTriggerAutoSpell( Warrior attacker, Warrior[] targets )
        {
            if( deadBirthID != 0 )
            {
                AutoUseSpell( attacker, targets, deadBirthID, deadBirthLevel, deadBirthChance, true );
            }
        }

        /// <summary>
        /// Does nothing if no config exists for the id and level. Otherwise it creates a spell for
        /// the attacker with the given targets and marks it ready. A chance of zero is stored as -1
        /// in mPastTime. direct executes the attack immediately; otherwise the spell goes through
        /// Trigger.
        /// </summary>
        internal static void AutoUseSpell( Warrior attacker, Warrior[] targets, int spellID, int spellLevel, float chance, bool direct )
        {
            SpellConfig spellConfig = ConfigsManager.Instance.GetSpellConfig( spellID, spellLevel );
            if( spellConfig == null )
            {
                return;
            }
            
            var spell = Spell.Create( spellConfig, attacker );
            spell.SetTargets( targets );
            spell.mPastTime = chance == 0 ? -1 : chance;
            spell.SetReady();
            if( direct )
            {
                spell.ExecuteAttack();
            }
            else
            {
                spell.Trigger();
            }
        }

        private UnTraceWeaponAction StartFrontAOEAction( Warrior attacker )
        {
            // The attacker's front edge: MinTgX when team_ is true, MinX otherwise.
            float x = attacker.team_ ? attacker.MinTgX : attacker.MinX;
            float targetPosX;
            float aoeRadius;
            ExecuteType executeType;

            // Example with team_ true, MinTgX 3 and radius 2. With a flying shot, a 0.05-wide band
            // starts at 3.025 and travels to 5.025 with ExecuteType.Always. Without one, a
            // radius-wide area is placed at 4 with start equal to target and
            // ExecuteType.OnFinished.
            if( flySpeed > 0 )
            {
                aoeRadius = 0.05f;
                x = x + aoeRadius * (attacker.team_ ? 0.5f : -0.5f);
                targetPosX = x + (attacker.team_ ? radius : -radius);
                executeType = ExecuteType.Always;
            }
            else
            {
                aoeRadius = radius;
                targetPosX = x = x + aoeRadius * (attacker.team_ ? 0.5f : -0.5f);
                executeType = ExecuteType.OnFinished;
            }

            UnTraceWeaponAction action = CreateUnTrace( attacker, x, attacker.CurrY, targetPosX, attacker.CurrY, aoeRadius, range );
            action.executeType = executeType;
            return action;
        }

        /// <summary>
        /// An area centred on the attacker, with start and target both at its position.
        /// </summary>
        private UnTraceWeaponAction StartArroundAOEAction( Warrior attacker )
        {
            return CreateUnTrace( attacker, attacker.CurrX, attacker.CurrY, attacker.CurrX, attacker.CurrY, radius, range );
        }

        /// <summary>
        /// Aims at the most forward target's X but keeps the attacker's row. Returns null when
        /// nobody is found.
        /// </summary>
        private UnTraceWeaponAction StartMostFrontAOEAction( Warrior attacker )
        {
            Warrior[] targets = GetTargetArmy(attacker.EnemyArmy).GetMostFrontTargets( attacker, this, 1 );
            if( targets.Length > 0 )
            {
                Warrior target = targets[0];

                return CreateUnTrace( attacker, attacker.CurrX, attacker.CurrY, target.CurrX, attacker.CurrY, radius, range );
            }
            return null;
        }

        /// <summary>
        /// The radius and range parameters hide the fields of the same names, so callers pass the
        /// width and depth explicitly, as StartFrontAOEAction does with 0.05. The action's speed
        /// always comes from flySpeed.
        /// </summary>
        private UnTraceWeaponAction CreateUnTrace( Warrior attacker, float attackerPosx, float attackerPosz, float targetPosx, float targetPosz, float radius, float range )
        {
            UnTraceWeaponAction action = attacker.MgrPool.Allocate<UnTraceWeaponAction>();
            action.startX = attackerPosx;
            action.startY = attackerPosz;
            action.targetX = targetPosx;
            action.targetY = targetPosz;
            action.aoeWidth = radius;
            action.aoeDepth = range;
            action.speed = flySpeed;
            action.targetArmy = GetTargetArmy(attacker.EnemyArmy);
            action.spell = this;
            return action;
        }

        /// <summary>
        /// Chooses pass-through, instant or flying. A pass-through roll wins even when flySpeed is
        /// zero.
        /// </summary>
        private WeaponAction CreateTraceAction( Warrior attacker, bool isThrough )
        {
            WeaponAction action;
            if( isThrough ) 
            {
                TraceThroughWeaponAction tAction = attacker.MgrPool.Allocate<TraceThroughWeaponAction>();
                tAction.speed = flySpeed;
                action = tAction;
            }
            else if( flySpeed == 0 )
            {
                action = attacker.MgrPool.Allocate<WeaponAction>();
            }
            else
            {
                TraceWeaponAction tAction = attacker.MgrPool.Allocate<TraceWeaponAction>();
                tAction.speed = flySpeed;
                action = tAction;
            }
            action.startX = attacker.CurrX;
            action.startY = attacker.CurrY;
            action.spell = this;
            return action;
        }
    }
}
