/*
 * Runs one configured spell effect in battle. Attacks call ExecuteBullet when their bullet hits,
 * auras call ExecuteDirect and RevertDirect for the warriors they cover, and passive spells call
 * ExecutePassive and later RevertExecutePassive. Each path checks the conditions against a bullet,
 * picks living targets with SelectTargets and hands each one to Apply, which acts by modifier and
 * scales amounts by a rate. Each passive start is remembered per warrior in a weak table as a
 * Registration. The matching revert uses it to take back direct changes, remove the halo or
 * unsubscribe the handlers that start added.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using VALRORIO.Actions;

namespace VALRORIO.Configs
{
    /// <summary>
    /// One effect of a spell: what it does (modifier), to whom (targetSelector), and when. The
    /// effects of an attack run when its bullet hits; the effects of a passive spell run when
    /// the passive starts (direct), as an aura on the caster's army (halo), or each time an event
    /// of a warrior (registerTarget) fires (registerMoment). Its three numbers mean what the
    /// modifier reads: for changeAttByFix the ability, value and time, for damage the attack
    /// rate, ap rate and extra power.
    /// </summary>
    public class EffectConfig
    {
        public enum Modifier
        {
            changeTemp,
            changeAttByFix,
            autoUseSkill,
            addPassiveSkill,
            removePassiveSkill,
            damage,
            heal,
            autoHp,
            poison,
            removeBad,
            changeHP,
            changeDamage,
            changeCD,
        }

        public enum TargetSelector
        {
            self,
            target,
            source,
            enemyRanHero,
            enemyAllHero,
            enemyWeakHero,
            friendWeakHero,
            friendAllHeroExcludeMe,
            friendRanHeroExcludeMe,
            friendAllHero,
            enemyNearestFront,
        }

        public enum RegisterTarget
        {
            self,
            source,
            target,
        }

        public enum RegisterMoment
        {
            direct,
            halo,
            startBullet,
            hitBullet,
            beforeDamage,
            killed,
            nextState,
            perSecond,
            missed,
            useSkill,
        }

        public readonly Modifier modifier;
        /// <summary>
        /// The three raw numbers, which Apply reads by modifier; for addPassiveSkill, for example,
        /// they are the two numbers passed to GetSpellConfig and a duration.
        /// </summary>
        public readonly double effect_;
        public readonly double effectValue_;
        public readonly double effectTime_;
        /// <summary>
        /// Defaults to the bullet's defender.
        /// </summary>
        public TargetSelector targetSelector = TargetSelector.target;
        /// <summary>
        /// Only used by passive effects with an event moment: target means listening to the
        /// caster's current target, and any other value means the caster.
        /// </summary>
        public RegisterTarget registerTarget;
        public RegisterMoment registerMoment;
        /// <summary>
        /// Null means the effect always passes.
        /// </summary>
        public Conditions conditions;
        /// <summary>
        /// Passed unchanged to AddEffect and TriggerPassive.
        /// </summary>
        public int[] flags;
        /// <summary>
        /// The spell this effect belongs to, set by SpellConfig.Effects.
        /// </summary>
        public SpellConfig spell;

        /// <summary>
        /// What a passive started on a warrior has set up, kept until it is reverted.
        /// </summary>
        private readonly ConditionalWeakTable<Warrior, List<Registration>> registrations = new ConditionalWeakTable<Warrior, List<Registration>>();

        public EffectConfig(Modifier modifier, double extra0, double extra1, double extra2)
        {
            this.modifier = modifier;
            this.effect_ = extra0;
            this.effectValue_ = extra1;
            this.effectTime_ = extra2;
        }

        public void Fetch(out float first, out float second, out float third)
        {
            // The numbers are stored as doubles; callers get them narrowed to float.
            first = (float)this.effect_;
            second = (float)this.effectValue_;
            third = (float)this.effectTime_;
        }

        /// <summary>
        /// Runs the effect of an attack whose bullet has hit; only direct effects act here.
        /// </summary>
        internal void ExecuteBullet(Warrior attacker, Bullet bullet, float scale)
        {
            // Effects with any other moment do nothing here.
            if (this.registerMoment == RegisterMoment.direct && this.IsPassed(bullet))
            {
                foreach (Warrior target in this.SelectTargets(attacker, bullet))
                {
                    // scale becomes the rate of each application.
                    this.Apply(bullet, attacker, target, scale);
                }
            }
        }

        /// <summary>
        /// Applies the effect from src to dst, as an aura does for each warrior it covers.
        /// </summary>
        internal void ExecuteDirect(Bullet bullet, Warrior src, Warrior dst, float rate)
        {
            // The defender is set to dst first, so the conditions and the modifiers that read the
            // defender see the covered warrior; the change stays on the bullet after the call.
            bullet.defender = dst;
            if (this.IsPassed(bullet))
            {
                this.Apply(bullet, src, dst, rate);
            }
        }

        /// <summary>
        /// Takes back what ExecuteDirect applied; only attribute changes last, so only they are
        /// reverted.
        /// </summary>
        internal void RevertDirect(Warrior target)
        {
            // Other modifiers have nothing to take back here.
            if (this.modifier == Modifier.changeAttByFix)
            {
                target.RevertChangeAttr(this);
            }
        }

        /// <summary>
        /// Starts this effect of a passive spell on its caster.
        /// </summary>
        internal void ExecutePassive(Warrior caster)
        {
            // Every start gets a record, even a halo or a direct effect whose conditions failed,
            // so each revert removes exactly one record.
            Registration reg = new Registration();
            reg.owner = caster;
            switch (this.registerMoment)
            {
                case RegisterMoment.direct:
                    // A direct effect runs once, now, with a bullet from the caster aimed at its
                    // current target.
                    Bullet bullet = this.PrepareBullet(caster, caster.TargetWarrior);
                    if (this.IsPassed(bullet))
                    {
                        // The chosen targets are kept so the revert undoes changes on the same
                        // warriors; they stay null when the conditions fail.
                        reg.targets = this.SelectTargets(caster, bullet);
                        foreach (Warrior target in reg.targets)
                        {
                            this.Apply(bullet, caster, target, 1);
                        }
                    }
                    break;
                case RegisterMoment.halo:
                    // The halo is handed to the caster's army; the record only marks that it was
                    // started.
                    caster.Army.AddHalo(new Halo(caster, this.spell, this));
                    break;
                default:
                    // A registerTarget of target listens to the caster's current target when it
                    // has one; every other case, including source, listens to the caster.
                    reg.listened = this.registerTarget == RegisterTarget.target && caster.TargetWarrior != null ? caster.TargetWarrior : caster;
                    // Bullet events pass their own bullet on to OnEvent.
                    reg.bulletHandler = delegate (Warrior source, Bullet obj)
                    {
                        this.OnEvent(reg, obj);
                    };
                    // Warrior events carry no bullet, so one is prepared from the owner, aimed at
                    // the owner's target at the time of the event.
                    reg.warriorHandler = delegate (Warrior source)
                    {
                        this.OnEvent(reg, this.PrepareBullet(reg.owner, reg.owner.TargetWarrior));
                    };
                    // The handlers are stored in the record, so Listen can later remove the same
                    // delegate instances.
                    this.Listen(reg, true);
                    break;
            }
            // GetOrCreateValue makes an empty list the first time a warrior starts this effect.
            this.registrations.GetOrCreateValue(caster).Add(reg);
        }

        /// <summary>
        /// Ends the latest start of this passive effect on the warrior: direct changes are taken
        /// back, the aura is removed, the event is no longer listened to.
        /// </summary>
        internal void RevertExecutePassive(Warrior owner)
        {
            List<Registration> list;
            if (!this.registrations.TryGetValue(owner, out list) || list.Count == 0)
            {
                return;
            }
            // The last record is taken: starting twice and reverting once ends the second start
            // and leaves the first running.
            Registration reg = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
            switch (this.registerMoment)
            {
                case RegisterMoment.direct:
                    // Null when the conditions failed at start, meaning nothing was applied.
                    if (reg.targets != null)
                    {
                        foreach (Warrior target in reg.targets)
                        {
                            this.RevertDirect(target);
                        }
                    }
                    break;
                case RegisterMoment.halo:
                    owner.Army.RemoveHalo(owner, this);
                    break;
                default:
                    // Unsubscribes from reg.listened, the warrior chosen at start, even if the
                    // caster's target has changed since then.
                    this.Listen(reg, false);
                    break;
            }
        }

        private void OnEvent(Registration reg, Bullet bullet)
        {
            // An effect can raise the event it listens to (damage raises beforeDamage); the nested
            // call is skipped.
            if (reg.running || !reg.owner.IsAlive || !this.IsPassed(bullet))
            {
                return;
            }
            // The flag covers only this record, so another record of the same effect, such as one
            // on another warrior, is not blocked.
            reg.running = true;
            foreach (Warrior target in this.SelectTargets(reg.owner, bullet))
            {
                this.Apply(bullet, reg.owner, target, 1);
            }
            reg.running = false;
        }

        private void Listen(Registration reg, bool on)
        {
            // Only event moments reach this switch, since direct and halo never call Listen; a
            // moment not listed adds and removes nothing.
            Warrior w = reg.listened;
            switch (this.registerMoment)
            {
                case RegisterMoment.startBullet:
                    // Bullet events use bulletHandler, while nextState, perSecond and useSkill
                    // below use warriorHandler.
                    if (on) w.OnStartBullet += reg.bulletHandler; else w.OnStartBullet -= reg.bulletHandler;
                    break;
                case RegisterMoment.hitBullet:
                    if (on) w.OnHitBullet += reg.bulletHandler; else w.OnHitBullet -= reg.bulletHandler;
                    break;
                case RegisterMoment.beforeDamage:
                    if (on) w.OnBeforeDamage += reg.bulletHandler; else w.OnBeforeDamage -= reg.bulletHandler;
                    break;
                case RegisterMoment.killed:
                    if (on) w.OnKilled += reg.bulletHandler; else w.OnKilled -= reg.bulletHandler;
                    break;
                case RegisterMoment.missed:
                    if (on) w.OnMiss += reg.bulletHandler; else w.OnMiss -= reg.bulletHandler;
                    break;
                case RegisterMoment.nextState:
                    if (on) w.OnNextState += reg.warriorHandler; else w.OnNextState -= reg.warriorHandler;
                    break;
                case RegisterMoment.perSecond:
                    if (on) w.OnPerSecond += reg.warriorHandler; else w.OnPerSecond -= reg.warriorHandler;
                    break;
                case RegisterMoment.useSkill:
                    if (on) w.OnTriggerSpell += reg.warriorHandler; else w.OnTriggerSpell -= reg.warriorHandler;
                    break;
            }
        }

        private bool IsPassed(Bullet bullet)
        {
            return this.conditions == null || this.conditions.Pass(bullet);
        }

        /// <summary>
        /// The warrior's own bullet, aimed at target, for effects that run outside an attack.
        /// </summary>
        private Bullet PrepareBullet(Warrior src, Warrior target)
        {
            // Each call reinitialises the warrior's one bullet_ object for this spell instead of
            // making a new bullet, so its previous contents are overwritten.
            Bullet bullet = src.bullet_;
            bullet.Initiate(src, this.spell);
            bullet.defender = target;
            return bullet;
        }

        /// <summary>
        /// The living warriors the effect goes to, as seen from owner and the bullet.
        /// </summary>
        private List<Warrior> SelectTargets(Warrior owner, Bullet bullet)
        {
            // Starts empty, so an unknown selector yields no targets.
            List<Warrior> ret = new List<Warrior>();
            Army friends = owner.Army;
            Army enemies = friends.enemyArmy;
            switch (this.targetSelector)
            {
                case TargetSelector.self:
                    ret.Add(owner);
                    break;
                case TargetSelector.target:
                    ret.Add(bullet.defender);
                    break;
                case TargetSelector.source:
                    ret.Add(bullet.attacker);
                    break;
                case TargetSelector.enemyRanHero:
                    ret.Add(enemies.GetRandomHero());
                    break;
                case TargetSelector.enemyAllHero:
                    ret.AddRange(enemies.GetAllHero());
                    break;
                case TargetSelector.enemyWeakHero:
                    ret.Add(enemies.GetWeakHero());
                    break;
                case TargetSelector.friendWeakHero:
                    ret.Add(friends.GetWeakHero());
                    break;
                case TargetSelector.friendAllHeroExcludeMe:
                    ret.AddRange(friends.GetAllHero(owner));
                    break;
                case TargetSelector.friendRanHeroExcludeMe:
                    ret.Add(friends.GetRandomHero(owner));
                    break;
                case TargetSelector.friendAllHero:
                    ret.AddRange(friends.GetAllHero());
                    break;
                case TargetSelector.enemyNearestFront:
                    ret.Add(enemies.GetNearestFrontTarget(owner, this.spell));
                    break;
            }
            // Null and dead warriors are dropped; when a getter yields null, for example, the list
            // ends up empty and no one is affected.
            ret.RemoveAll(delegate (Warrior w) { return w == null || !w.IsAlive; });
            return ret;
        }

        /// <summary>
        /// Does what the modifier says to target; rate scales the amounts.
        /// </summary>
        private void Apply(Bullet bullet, Warrior src, Warrior target, float rate)
        {
            // The spell id is passed along so that changes and effects can be tied to this spell.
            int spellID = this.spell.configID;
            switch (this.modifier)
            {
                case Modifier.changeTemp:
                    // Only the value is scaled; the first number is read as an int.
                    bullet.ChangeTemp((int)this.effect_, (float)this.effectValue_ * rate);
                    break;
                case Modifier.changeAttByFix:
                    // The attribute change is given this config itself, which RevertDirect passes
                    // back to undo it.
                    target.ChangeAttr(src, spellID, this, rate);
                    break;
                case Modifier.autoUseSkill:
                    // The bullet's defender is passed as the spell's target only while it is
                    // alive; otherwise null is passed.
                    Warrior[] targets = bullet.defender != null && bullet.defender.IsAlive ? new Warrior[] { bullet.defender } : null;
                    SpellConfig.AutoUseSpell(target, targets, (int)this.effect_, (int)this.effectValue_, (float)this.effectTime_, false);
                    break;
                case Modifier.addPassiveSkill:
                    SpellConfig passive = ConfigsManager.Instance.GetSpellConfig((int)this.effect_, (int)this.effectValue_);
                    if (passive != null)
                    {
                        // No time means the passive stays until it is removed.
                        Spell.TriggerPassive(target, passive, this.effectTime_ > 0 ? (float)this.effectTime_ : -1, this.flags);
                    }
                    break;
                case Modifier.removePassiveSkill:
                    target.RemovePassiveSpell((int)this.effect_);
                    break;
                case Modifier.damage:
                    // When the bullet is not src's, src's own bullet aimed at the target is used
                    // instead, so the damage comes from src.
                    if (bullet.attacker != src)
                    {
                        bullet = this.PrepareBullet(src, target);
                    }
                    bullet.Damage(this, target, rate);
                    break;
                case Modifier.heal:
                    // The amount from GetAutoHp with all three numbers is scaled by rate; autoHp
                    // below passes 0 in place of the third number and uses that number as the
                    // duration.
                    target.DeltaHp(src, spellID, src.GetAutoHp(target, (float)this.effect_, (float)this.effectValue_, (float)this.effectTime_, 1, 0) * rate, DamageType.Normal);
                    break;
                case Modifier.autoHp:
                    target.AddEffect(spellID, AbilityType.autoHp, src.GetAutoHp(target, (float)this.effect_, (float)this.effectValue_, 0, 1, 0) * rate, (float)this.effectTime_, this.flags);
                    break;
                case Modifier.poison:
                    // Works like autoHp, but the amount comes from GetPoison with the spell's
                    // damage type.
                    target.AddEffect(spellID, AbilityType.poison, src.GetPoison(target, this.spell.damageType, (float)this.effect_, (float)this.effectValue_, 0, 1, 0) * rate, (float)this.effectTime_, this.flags);
                    break;
                case Modifier.removeBad:
                    target.RemoveBad();
                    break;
                case Modifier.changeHP:
                    // The first number is applied as it is, times rate, keeping its sign.
                    target.DeltaHp(src, spellID, (float)this.effect_ * rate, DamageType.Normal);
                    break;
                case Modifier.changeDamage:
                    // Here the third number is the amount that gets scaled; the first is read as
                    // an int and the second is cast to AbilityType.
                    bullet.ChangeDamage((int)this.effect_, (AbilityType)(int)this.effectValue_, (float)this.effectTime_ * rate);
                    break;
                case Modifier.changeCD:
                    foreach (Spell s in target.Spells)
                    {
                        // Every spell of the target changes by the same amount; a first number of
                        // -2 at rate 0.5 gives DeltaCDTime(-1) for each spell.
                        s.DeltaCDTime((float)this.effect_ * rate);
                    }
                    break;
            }
        }

        /// <summary>
        /// One start of a passive effect. owner is the caster, listened is the warrior whose events
        /// are watched, targets are the warriors a direct start applied to, and running guards
        /// OnEvent against re-entry.
        /// </summary>
        private class Registration
        {
            internal Warrior owner;
            internal Warrior listened;
            internal List<Warrior> targets;
            internal Warrior.BulletHandler bulletHandler;
            internal Warrior.WarriorHandler warriorHandler;
            internal bool running;
        }
    }
}
