using VALRORIO.Data;

namespace VALRORIO
{
    /// <summary>
    /// The player tapping a hero's spell. The hero is found by its id in the army of its side.
    /// </summary>
    public class TapSpellManipulation : Manipulation
    {
        private int heroId;
        private bool isLeft;
        private int spellId;

        internal TapSpellManipulation()
        {
        }

        public TapSpellManipulation(int heroId, bool isLeft, int spellId)
        {
            this.heroId = heroId;
            this.isLeft = isLeft;
            this.spellId = spellId;
        }

        protected override int Kind
        {
            get { return TapSpellKind; }
        }

        /// <summary>
        /// A hero that is gone by then is skipped; a refused tap changes nothing.
        /// </summary>
        internal override void Execute(BattleManager battle)
        {
            Army army = this.isLeft ? battle.leftArmy : battle.rightArmy;
            Hero hero = army.GetHero(this.heroId);
            if (hero != null)
            {
                hero.spell_.TapToLaunchSpell(this.spellId);
            }
        }

        protected override int[] GetArguments()
        {
            return new int[] { this.heroId, this.isLeft ? 1 : 0, this.spellId };
        }

        protected override void SetArguments(int[] row)
        {
            this.heroId = row[2];
            this.isLeft = row[3] != 0;
            this.spellId = row[4];
        }
    }
}
