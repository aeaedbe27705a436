/*
 * Resolves one projectile strike against one warrior. Execute resets the per-strike modifiers,
 * lets attacker and target listeners adjust them (through ChangeTemp and ChangeDamage), rolls
 * whether the strike lands and, on a hit, runs each effect of the spell with this bullet. Effects
 * can then call Damage, which rolls a critical, combines the attacker's base damage with the scale
 * and the gathered modifiers, and passes the result to the attacker's Damage. The modifier fields
 * describe only the strike currently being resolved, so one Bullet can be reused for many targets.
 */
using VALRORIO.Configs;

namespace VALRORIO.Actions
{
	public class Bullet
	{
		public Warrior attacker;
		public Warrior defender;
        public SpellConfig spell;
        public DamageType damageType;
		/// <summary>
		/// Fractional bonuses set by listeners through ChangeTemp, which adds value * 1e-4, so a
		/// value of 500 adds 0.05.
		/// </summary>
		public float hitBonus;
		public float critBonus;
		public float dodgeBonus;
		public float antiCritBonus;
		public float damageBonus;
        /// <summary>
        /// Flat damage added after scaling, filled by ChangeTemp index 6 and by ChangeDamage.
        /// </summary>
        public float extraDamage;

		public Bullet()
		{
		}
		
		/// <summary>
		/// Must run before Execute, because Execute and Damage read both the attacker and the
		/// spell.
		/// </summary>
		public void Initiate(Warrior attacker, SpellConfig spell)
		{
			this.attacker = attacker;
            this.spell = spell;
		}
		
        public bool Execute(Warrior target, float scale)
		{
			// A null or dead target returns false without firing any listener.
			if (target != null && target.IsAlive)
			{
				// Every modifier is reset here because the same Bullet serves each target, splash
				// target and bounce in turn; values from the previous strike would otherwise leak
				// in.
				defender = target;
				damageType = DamageType.Normal;
				hitBonus = 0;
				critBonus = 0;
				dodgeBonus = 0;
				antiCritBonus = 0;
				damageBonus = 0;
                extraDamage = 0f;

				attacker.FireOnStartBullet(this);
				target.FireOnStartBullet(this);

                // Example: base 0.9, attacker HitValue 0.05, extraShoot 0, target MissValue 0.1,
                // no bonuses gives 0.85.
                float hitChance = 0.9f + attacker.HitValue + hitBonus + spell.extraShoot - (target.MissValue + dodgeBonus);
                // A strike between warriors of the same team is forced to hit.
                if (attacker.team_ == target.team_)
                {
                    hitChance = 1.0f;
                }
                // When the chance is 1 or more, the random draw is skipped entirely.
                if (hitChance >= 1.0f || target.MgrRandom.RandomBoolean(hitChance))
				{
					attacker.FireOnHitBullet(this);
					target.FireOnHitBullet(this);
					
                    foreach (var effect in spell.Effects)
					{
                        // Effects receive this bullet, so the modifiers set by the hit listeners
                        // above apply to the damage they deal.
                        effect.ExecuteBullet(attacker, this, scale);
					}
					return true;
				}
				else
				{
					target.FireOnMissed(this);
				}
			}
			return false;
		}

		/// <summary>
		/// Changes the temporary.
		/// </summary>
		/// <param name="index">Which value to change.</param>
		/// <param name="value">Value.</param>
		internal void ChangeTemp(int index, float value)
		{
			// Indexes 1 to 5 add scaled fractions, 6 adds a flat amount, and any other index is
			// ignored.
			switch (index)
			{
			case 1:
				critBonus += value * 1e-4f;
				break;
			case 2:
				antiCritBonus += value * 1e-4f;
				break;
			case 3:
				hitBonus += value * 1e-4f;
				break;
			case 4:
				dodgeBonus += value * 1e-4f;
				break;
			case 5:
				damageBonus += value * 1e-4f;
				break;
            case 6:
                extraDamage += value;
				break;
			}
		}
		
		/// <summary>
		/// Changes the damage.
		/// </summary>
		/// <param name="target">0 for the attacker, otherwise the defender.</param>
		/// <param name="abilityType">Ability type.</param>
		/// <param name="value">Value.</param>
		internal void ChangeDamage(int target, AbilityType abilityType, float value)
		{
			float amount = 0.0f;
			// defender is only set inside Execute, so this relies on being called while a strike
			// is being resolved.
			Warrior warrior = target == 0 ? attacker : defender;
			switch (abilityType)
			{
			case AbilityType.attack:
				// Attack is read from the Attack property; every other type uses the displayed
				// ability value.
				amount = warrior.Attack;
				break;
			default:
				amount = warrior.GetShowingAbility(abilityType);
				break;
			}
			// Example: value 0.2 against an Attack of 300 adds 60 to extraDamage.
			amount *= value;
            extraDamage += amount;
		}
		
		/// <summary>
		/// Damage the specified target.
		/// </summary>
		/// <param name="effect">Effect.</param>
		/// <param name="target">Target.</param>
		/// <param name="scale">Damage scale.</param>
        internal void Damage(EffectConfig effect, Warrior target, float scale)
        {
            if (target != null && target.IsAlive)
            {
                SpellConfig spellConfig = effect.spell;
                AttackType attackType = spellConfig.damageType;
                int spellType = spellConfig.configID;

                // Example: base 0.05, attacker CriticalValue 0.1, target TenacityValue 0.03, no
                // bonuses gives 0.12.
                float critChance = 0.05f + this.attacker.CriticalValue + this.critBonus - (target.TenacityValue + antiCritBonus);
                damageType = target.MgrRandom.RandomBoolean(critChance) ?
                    DamageType.Critical : DamageType.Normal;
                float first;
                float second;
                float third;
                effect.Fetch(out first, out second, out third);

                this.attacker.FireOnBeforeDamage(this);
                target.FireOnBeforeDamage(this);

                float baseDamage = this.attacker.GetDamage(target, attackType, first, second, third, damageType);
                // Example: base 100, scale 0.5, damageBonus 0.2 and extraDamage 10 give 100 * 0.5
                // * 1.2 + 10 = 70.
                float damage = baseDamage * scale * (1.0f + damageBonus) + this.extraDamage;
                this.attacker.Damage(spellType, this, target, damage, damageType, spellConfig.interruptPower);

                if (target.HasTheoryDamageListener())
                {
                    // The theory figure uses no target and a normal hit, so it ignores the
                    // defender and the critical roll; it is clamped at zero before being reported.
                    float theoryBase = this.attacker.GetDamage(null, attackType, first, second, third, DamageType.Normal);
                    float theoryDamage = theoryBase * scale * (1.0f + damageBonus) + this.extraDamage;
                    if (theoryDamage < 0f)
                    {
                        theoryDamage = 0f;
                    }
                    target.TheoryDamage(this.attacker, spellType, theoryDamage, this.damageType);
                }
            }
        }
	}
}
