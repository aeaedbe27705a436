/*
 * Keeps a running list of tech bonuses, one entry per target and ability pair. Each Delta call
 * either adds its value into the matching entry or appends a new entry.
 */
using System.Collections.Generic;

namespace VALRORIO.Data
{
    /// <summary>
    /// Sums tech bonuses: items with the same target and ability are added into one.
    /// </summary>
    public class TechInfo
    {
        private readonly List<TechItem> items = new List<TechItem>();

        public TechInfo()
        {
        }

        /// <summary>
        /// Returns the live list, not a copy, so edits made through it change the totals.
        /// </summary>
        public List<TechItem> Items
        {
            get { return this.items; }
        }

        /// <summary>
        /// Linear search. Adding 5 and then 3 for the same pair leaves one entry of 8, and a
        /// negative value lowers the total.
        /// </summary>
        public void Delta(TechItem item)
        {
            for (int i = 0; i < this.items.Count; i++)
            {
                TechItem old = this.items[i];
                if (old.target == item.target && old.ability == item.ability)
                {
                    this.items[i] = new TechItem(item.target, item.ability, old.value + item.value);
                    return;
                }
            }
            this.items.Add(item);
        }

        public void Delta(TechTarget target, AbilityType ability, float value)
        {
            this.Delta(new TechItem(target, ability, value));
        }
    }
}
