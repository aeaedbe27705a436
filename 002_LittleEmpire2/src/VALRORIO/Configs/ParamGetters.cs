using VALRORIO.Actions;
using VALRORIO.Highlord;

namespace VALRORIO.Configs
{
    // The values a Condition compares, each read from the bullet being fired: its attacker (the
    // source), its defender (the target) or the hit itself. Flags and yes/no questions read as 1
    // or 0; a missing warrior reads as 0.

    /// <summary>
    /// A number from the table.
    /// </summary>
    public class FixValueGetter : ParamGetter
    {
        private double value;

        public FixValueGetter(double value)
        {
            this.value = value;
        }

        /// <summary>
        /// Turns a table value in ten-thousandths into the fraction a scale ability holds, so
        /// 3000 compares as 0.3.
        /// </summary>
        public void ModifyToScale()
        {
            this.value = ConfigsLoader.ValueToScale((float)this.value);
        }

        public double Get(Bullet bullet)
        {
            return this.value;
        }
    }

    /// <summary>
    /// The target's current value of an ability, as the hero panel shows it.
    /// </summary>
    public class TargetAttrGetter : ParamGetter
    {
        private readonly AbilityType type;

        public TargetAttrGetter(AbilityType type)
        {
            this.type = type;
        }

        public bool IsScale()
        {
            return Ability.IsScaleAbilityType(this.type);
        }

        public double Get(Bullet bullet)
        {
            return bullet.defender != null ? bullet.defender.GetShowingAbility(this.type) : 0;
        }
    }

    /// <summary>
    /// The target's ability as a share of its full value: hp of max hp, energy of max energy,
    /// any other ability of its value before effects.
    /// </summary>
    public class TargetAttrPercentGetter : ParamGetter
    {
        private readonly AbilityType type;

        public TargetAttrPercentGetter(AbilityType type)
        {
            this.type = type;
        }

        public double Get(Bullet bullet)
        {
            return AttrPercent(bullet.defender, this.type);
        }

        internal static double AttrPercent(Warrior warrior, AbilityType type)
        {
            if (warrior == null)
            {
                return 0;
            }
            switch (type)
            {
                case AbilityType.hp:
                    return warrior.HpRate;
                case AbilityType.energy:
                    return warrior.spell_.ExtEnergyscale;
                default:
                    float full = warrior.GetAbility(type);
                    return full != 0 ? warrior.GetShowingAbility(type) / full : 0;
            }
        }
    }

    /// <summary>
    /// The source's ability as a share of its full value, like TargetAttrPercentGetter.
    /// </summary>
    public class SourceAttrPercentGetter : ParamGetter
    {
        private readonly AbilityType type;

        public SourceAttrPercentGetter(AbilityType type)
        {
            this.type = type;
        }

        public double Get(Bullet bullet)
        {
            return TargetAttrPercentGetter.AttrPercent(bullet.attacker, this.type);
        }
    }

    /// <summary>
    /// Whether a logic flag is on for the target.
    /// </summary>
    public class TargetSpeFlagGetter : ParamGetter
    {
        private readonly int flag;

        public TargetSpeFlagGetter(int flag)
        {
            this.flag = flag;
        }

        public double Get(Bullet bullet)
        {
            return bullet.defender != null && bullet.defender.IsFlagOn(this.flag) ? 1 : 0;
        }
    }

    /// <summary>
    /// Whether a logic flag is on for the source.
    /// </summary>
    public class SourceSpeFlagGetter : ParamGetter
    {
        private readonly int flag;

        public SourceSpeFlagGetter(int flag)
        {
            this.flag = flag;
        }

        public double Get(Bullet bullet)
        {
            return bullet.attacker != null && bullet.attacker.IsFlagOn(this.flag) ? 1 : 0;
        }
    }

    /// <summary>
    /// A number in [0, 1) from the battle's random sequence, so replays draw the same one.
    /// </summary>
    public class RandomGetter : ParamGetter
    {
        public RandomGetter()
        {
        }

        public double Get(Bullet bullet)
        {
            return bullet.attacker.MgrRandom.Random();
        }
    }

    /// <summary>
    /// Whether the hit came out as the given DamageType (0 normal, 1 critical).
    /// </summary>
    public class AttackResultGetter : ParamGetter
    {
        private readonly int result;

        public AttackResultGetter(int result)
        {
            this.result = result;
        }

        public double Get(Bullet bullet)
        {
            return (int)bullet.damageType == this.result ? 1 : 0;
        }
    }

    /// <summary>
    /// Whether the spell fired deals the given AttackType (0 physical, 1 magic).
    /// </summary>
    public class AttackTypeGetter : ParamGetter
    {
        private readonly int attackType;

        public AttackTypeGetter(int attackType)
        {
            this.attackType = attackType;
        }

        public double Get(Bullet bullet)
        {
            return bullet.spell != null && (int)bullet.spell.damageType == this.attackType ? 1 : 0;
        }
    }

    /// <summary>
    /// Whether the nearest enemy in front of the source is at least range away, far enough to
    /// rush at.
    /// </summary>
    public class CanRushGetter : ParamGetter
    {
        private readonly float range;

        public CanRushGetter(float range)
        {
            this.range = range;
        }

        public double Get(Bullet bullet)
        {
            Warrior source = bullet.attacker;
            Warrior target = source.Army.enemyArmy.GetNearestFrontTarget(source, bullet.spell);
            return target != null && source.GetDistanceX(target) >= this.range ? 1 : 0;
        }
    }

    /// <summary>
    /// The WarriorCategory of the target (0) or of the source (1).
    /// </summary>
    public class TargetRankGetter : ParamGetter
    {
        private readonly int side;

        public TargetRankGetter(int side)
        {
            this.side = side;
        }

        public double Get(Bullet bullet)
        {
            Warrior warrior = this.side == 0 ? bullet.defender : bullet.attacker;
            return warrior != null ? (int)warrior.Category : 0;
        }
    }

    /// <summary>
    /// The gap between source and target: along X (0), along Y (1), or centre to centre.
    /// </summary>
    public class DistanceGetter : ParamGetter
    {
        private readonly int mode;

        public DistanceGetter(int mode)
        {
            this.mode = mode;
        }

        public double Get(Bullet bullet)
        {
            if (bullet.attacker == null || bullet.defender == null)
            {
                return 0;
            }
            switch (this.mode)
            {
                case 0:
                    return bullet.attacker.GetDistanceX(bullet.defender);
                case 1:
                    return bullet.attacker.GetDistanceY(bullet.defender);
                default:
                    return bullet.attacker.GetAbsoluteDistance(bullet.defender);
            }
        }
    }

    /// <summary>
    /// Whether source and target fight on opposite sides.
    /// </summary>
    public class IsEnemyGetter : ParamGetter
    {
        public IsEnemyGetter()
        {
        }

        public double Get(Bullet bullet)
        {
            return bullet.attacker != null && bullet.defender != null && bullet.attacker.team_ != bullet.defender.team_ ? 1 : 0;
        }
    }
}
