using VALRORIO.Utils;

namespace VALRORIO.Data
{
    /// <summary>
    /// The tech bonuses one group of units of an army gets; a unit finds its segment by its
    /// techId. Its data is one row of (target, ability, value bits) triples, the value stored as
    /// the bits of the float so it comes back exactly.
    /// </summary>
    public class TechSegment : PlaybackElem
    {
        private TechInfo info;

        public TechSegment()
            : this(new TechInfo())
        {
        }

        public TechSegment(TechInfo info)
        {
            this.info = info;
        }

        /// <summary>
        /// Adds the bonuses that concern the warrior to its abilities.
        /// </summary>
        public void Affect(Warrior warrior)
        {
            foreach (TechItem item in this.info.Items)
            {
                if (item.IsFor(warrior))
                {
                    warrior.DeltaAbility(item.ability, item.value);
                }
            }
        }

        public override void SetData(int[][] data, ref int startIndex, int position)
        {
            int[] row = data[startIndex++];
            this.info = new TechInfo();
            for (int i = 0; i + 2 < row.Length; i += 3)
            {
                this.info.Delta((TechTarget)row[i], (AbilityType)row[i + 1], BattleMath.IntBitsToFloat(row[i + 2]));
            }
        }

        public override int[][] GetData()
        {
            int[] row = new int[this.info.Items.Count * 3];
            int j = 0;
            foreach (TechItem item in this.info.Items)
            {
                row[j++] = (int)item.target;
                row[j++] = (int)item.ability;
                row[j++] = BattleMath.FloatToIntBits(item.value);
            }
            return new int[][] { row };
        }
    }
}
