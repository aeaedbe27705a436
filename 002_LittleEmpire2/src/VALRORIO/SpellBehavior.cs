/*
 * Owns a warrior's spells and its energy pool. Update restores energy at a rate read from the
 * warrior's abilities and advances every spell's cooldown with time-scaled dt. When automatic
 * casting is allowed during a call fight, it also fires ready tap spells after a random delay.
 * Casts enter through TryTriggerByAttack and TapToLaunchSpell, and PrepareStart primes every spell
 * at battle start, triggering passive ones immediately.
 */
using System;
using VALRORIO.Configs;

namespace VALRORIO
{
    class SpellBehavior
    {
        internal bool isInCallFight;
        internal float mCurrEnergy;
        internal float mEnergyRestorePerSecond;
        private float mMaxEnergy;
        private readonly Warrior mOwn;
        /// <summary>
        /// Empty until SetConfigs runs, so lookups and Update have nothing to act on before then.
        /// </summary>
        internal Spell[] mSpells = new Spell[0];

        public SpellBehavior(Warrior own)
        {
            this.mOwn = own;
            // Read once from the config at construction.
            this.mMaxEnergy = own.cfg_.maxEnergy;
        }

        public float ExtEnergyscale
        {
            get
            {
                // Example: current 30 and max 120 give 0.25.
                return this.mCurrEnergy / this.mMaxEnergy;
            }
        }

        public void SetConfigs(SpellConfig[] configs)
        {
            // A null or empty config array keeps the current spell list.
            if (configs != null && configs.Length > 0)
            {
                this.mSpells = new Spell[configs.Length];
                for (int i = 0; i < mSpells.Length; i++)
                {
                    SpellConfig config = configs[i];
                    this.mSpells[i] = Spell.Create(config, mOwn);
                }
            }
        }

        internal void OnInitiated()
        {
            this.mCurrEnergy = mOwn.GetDynamicAbility(AbilityType.energy);
        }

        internal Spell GetSpellByIndex(int index)
        {
            // Maps a config index to a spell ID; an ID of 0 or below means no spell at that index.
            int id = this.mOwn.cfg_.GetSpellIdByIndex(index);
            if (id > 0)
            {
                return this.GetSpell(id);
            }
            return null;
        }

        internal Spell GetSpell(int id)
        {
            // Linear scan in which the first spell whose config ID matches wins.
            foreach (Spell sp in this.mSpells)
            {
                if (sp.ExtIndex == id)
                {
                    return sp;
                }
            }

            return null;
        }

        internal void PrepareStart()
        {
            for (int i = 0; i < this.mSpells.Length; i++)
            {
                Spell sp = this.mSpells[i];
                sp.PrepareStart();
                // Each spell's PrepareStart runs first, so passive spells fire with their cooldown
                // already set, and tap spells get an initial random delay.
                switch (sp.mConfig.triggerType)
                {
                    case SpellConfig.TriggerType.passive:
                        {
                            sp.Trigger();
                            break;
                        }
                    case SpellConfig.TriggerType.tapToLaunch:
                        {
                           sp.extDelayTime = this.GetRandomDelayTime();
                            break;
                        }
                }
            }
        }

        internal void DeltaEnergy(float value)
        {
            this.mCurrEnergy += value;
            // Keeps energy between 0 and mMaxEnergy. Example: max 100, current 90 and +25 give
            // 100.
            if (this.mCurrEnergy > this.mMaxEnergy)
            {
                this.mCurrEnergy = this.mMaxEnergy;
            }
            else if (this.mCurrEnergy < 0)
            {
                this.mCurrEnergy = 0;
            }
        }

        internal void Update(float dt, float timeScale)
        {
            // The restore rate is re-read on every Update, so ability changes apply at once.
            // Energy gain uses unscaled dt, while cooldowns use dt * timeScale.
            this.mEnergyRestorePerSecond = mOwn.GetDynamicAbility(AbilityType.energyRestorePerSec);
            this.DeltaEnergy(mEnergyRestorePerSecond * dt);

            bool auto = this.mOwn.CanEnergyAttackState > 0;
            float cdDt = dt * timeScale;

            for (int i = 0; i < mSpells.Length; i++)
            {
                Spell sp = mSpells[i];
                sp.Update(cdDt);
                // Automatic tap casts need the owner able to spend energy, isInCallFight set and
                // the spell ready, and the delay counts down with unscaled dt. A new delay is
                // drawn only after a successful trigger. After a failed one the delay stays at or
                // below 0, so the next Update tries again.
                if (auto && isInCallFight && sp.ExtIsTapLaunched && sp.IsReady)
                {
                    sp.extDelayTime -= dt;
                    if (sp.extDelayTime <= 0 && sp.Trigger() > 0)
                    {
                        sp.extDelayTime = this.GetRandomDelayTime();
                    }
                }
            }
        }

        internal void SetIdle()
        {
            foreach (Spell sp in mSpells)
            {
                sp.SetIdle();
            }
        }

        internal int TryTriggerByAttack(Warrior target)
        {
            if (this.mSpells.Length == 0)
            {
                return -1;
            }
             
            if (target.CanEnergyAttackState > 0)
            {
                // Spells are checked from last to first, so later entries win. Because of
                // short-circuiting, IsTrigged draws from the battle random only for ready attack
                // spells. The gate reads the target argument's CanEnergyAttackState, not the
                // owner's.
                for (int i = this.mSpells.Length - 1; i >= 0; i--)
                {
                    Spell sp = mSpells[i];
                    if (sp.ExtIsAttackLaunched && sp.IsReady && sp.IsTrigged && sp.Trigger() > 0)
                    {
                        return 1;
                    }
                }
            }

            // Returns 0 when nothing fired but the first spell is attack-launched and has
            // something to act on. Otherwise returns -1.
            if (this.mSpells[0].ExtIsAttackLaunched && this.mSpells[0].isBranchConditionsPassed)
            {
                return 0;
            }
            return -1;
        }

        internal int TapToLaunchSpell(int id)
        {
            // Returns the owner's own non-positive state code when it cannot spend energy. Returns
            // -1 when the ID is unknown or the spell is not tap-launched or not ready, and
            // otherwise Trigger's result.
            int value = mOwn.CanEnergyAttackState;
            if (value > 0)
            {
                Spell sp = GetSpell(id);
                if (sp != null)
                {
                    if (sp.ExtIsTapLaunched && sp.IsReady)
                    {
                        return sp.Trigger();
                    }
                }
            }
            else
            {
                return value;
            }

            return -1;
        }

        private float GetRandomDelayTime()
        {
            // Draws from the shared battle random, so every delay uses up one draw in call order.
            return mOwn.MgrRandom.Random(0.5f, 0.7f);
        }
    }
}
