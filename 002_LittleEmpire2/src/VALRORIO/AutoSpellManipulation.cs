/*
 * A battle command that turns automatic spell casting on or off for one army, stored as two ints
 * so it can be written out and read back.
 */
using VALRORIO.Data;

namespace VALRORIO
{
    /// <summary>
    /// Turns automatic casting of the heroes' tap spells on or off for one side.
    /// </summary>
    public class AutoSpellManipulation : Manipulation
    {
        private bool isLeft;
        private bool autoSpell;

        /// <summary>
        /// Lets the command be created empty and then filled by SetArguments.
        /// </summary>
        internal AutoSpellManipulation()
        {
        }

        public AutoSpellManipulation(bool isLeft, bool autoSpell)
        {
            this.isLeft = isLeft;
            this.autoSpell = autoSpell;
        }

        protected override int Kind
        {
            get { return AutoSpellKind; }
        }

        internal override void Execute(BattleManager battle)
        {
            // isLeft picks the left army, otherwise the right one.
            Army army = this.isLeft ? battle.leftArmy : battle.rightArmy;
            army.SetAutoSpell(this.autoSpell);
        }

        protected override int[] GetArguments()
        {
            return new int[] { this.isLeft ? 1 : 0, this.autoSpell ? 1 : 0 };
        }

        /// <summary>
        /// Reads back what GetArguments wrote, isLeft then autoSpell, from row positions 2 and 3;
        /// any nonzero value counts as true.
        /// </summary>
        protected override void SetArguments(int[] row)
        {
            this.isLeft = row[2] != 0;
            this.autoSpell = row[3] != 0;
        }
    }
}
