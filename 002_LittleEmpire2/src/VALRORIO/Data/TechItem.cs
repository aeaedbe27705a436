namespace VALRORIO.Data
{
    /// <summary>
    /// One tech bonus: value added to ability for the units the target names.
    /// </summary>
    public class TechItem
    {
        public readonly TechTarget target;
        public readonly AbilityType ability;
        public readonly float value;

        public TechItem(TechTarget target, AbilityType ability, float value)
        {
            this.target = target;
            this.ability = ability;
            this.value = value;
        }

        /// <summary>
        /// All covers heroes and soldiers alike; monsters count as soldiers.
        /// </summary>
        public bool IsFor(Warrior warrior)
        {
            switch (this.target)
            {
                case TechTarget.Hero:
                    return warrior.IsHero;
                case TechTarget.Soldier:
                    return !warrior.IsHero;
                default:
                    return true;
            }
        }
    }
}
