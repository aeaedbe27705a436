/*
 * Cuts a list of candidate warriors down to a target count. Each filter writes a sortScore on
 * every candidate, sorts ascending so the lowest scores come first, and truncates to targetAmount.
 * The list passed in is sorted and truncated in place before being copied to the returned array.
 * When targetAmount is 0 or below, or not below the list size, the list is returned unchanged and
 * no scores are written.
 */
using System;
using System.Collections.Generic;
using VALRORIO.Configs;
using VALRORIO.Data;
using VALRORIO.Utils;

namespace VALRORIO
{
    abstract class SpellTargetsFilter
    {
        protected SpellTargetsFilter() { }
        public abstract Warrior[] Filter(Warrior owner, List<Warrior> list, SpellConfig.TargetPriority priority, int targetAmount);
        /// <summary>
        /// Ascending comparison by sortScore, giving -1, 0 or 1 from the float difference.
        /// </summary>
        protected int Compare(Warrior x, Warrior y)
        {
            float r = x.sortScore - y.sortScore;
            if (r < 0)
            {
                return -1;
            }
            else if (r == 0)
            {
                return 0;
            }
            return 1;
        }
    }

    class RandomFilter : SpellTargetsFilter
    {
        public RandomFilter() { }

        public override Warrior[] Filter(Warrior owner, List<Warrior> arr, SpellConfig.TargetPriority priority, int targetAmount)
        {
            if (targetAmount > 0 && targetAmount < arr.Count)
            {
                // The list has at least two entries here, since 0 < targetAmount < Count, so
                // arr[0] exists.
                BattleRandom rand = arr[0].MgrRandom;
                foreach (Warrior war in arr)
                {
                    // Each candidate gets a random value of up to 0.1 as a tiebreak. Non-heroes
                    // get +1000 so heroes come first, and heroWeakest adds HpRate * 100. Example:
                    // a hero at HpRate 0.3 scores about 30, and a non-hero at 0.1 about 1010.
                    war.sortScore = rand.Random(.1f);
                    switch (priority)
                    {
                        case SpellConfig.TargetPriority.hero:
                            {
                                if (!war.IsHero)
                                {
                                    war.sortScore += 1000;
                                }
                                break;
                            }
                         case SpellConfig.TargetPriority.heroWeakest:
                            {
                                if (!war.IsHero)
                                {
                                    war.sortScore += 1000;
                                }
                                
                                war.sortScore += war.HpRate * 100;
                                break;
                            }
                    }
                }

                arr.Sort(this.Compare);
                arr.RemoveRange(targetAmount, arr.Count - targetAmount);
            }

            return arr.ToArray();
        }
    }

    class NearestFirstFilter : SpellTargetsFilter
    {
        public NearestFirstFilter() { }

        public override Warrior[] Filter(Warrior owner, List<Warrior> arr, SpellConfig.TargetPriority priority, int targetAmount)
        {
            if (targetAmount > 0 && targetAmount < arr.Count)
            {
                foreach (Warrior war in arr)
                {
                    war.sortScore = 0;
                    // Candidates at a negative X distance get +200 and have their distance
                    // mirrored, so at equal distance those on the positive side rank first.
                    float x = owner.GetDistanceX(war);
                    
                    if (x < 0)
                    {
                        war.sortScore += 200;
                        x = -x;
                    }
                    // Distance is rounded to half units and scaled by 10: x 1.3 gives
                    // Math.Round(2.6) = 3, so 30. Math.Round sends midpoints to the even value, so
                    // 1.25 gives Round(2.5) = 2, so 20.
                    x = (float)Math.Round((double)x * 2) * 10;
                    war.sortScore += x;
                    // The vertical gap is added unrounded. The info weights add small tiebreaks of
                    // 0.01 per sortWeight and 0.001 per subSortWeight.
                    war.sortScore += System.Math.Abs(owner.CurrY - war.CurrY);
                    WarriorInfo info = war.inf_;
                    war.sortScore += info.sortWeight * 0.01f + info.subSortWeight * 0.001f;
                    switch (priority)
                    {
                        case SpellConfig.TargetPriority.hero:
                            {
                                if (!war.IsHero)
                                {
                                    // Non-heroes get +10000, and heroWeakest also adds HpRate *
                                    // 10000. Example: HpRate 0.5 adds 5000.
                                    war.sortScore += 10000;
                                }
                                break;
                            }
                        case SpellConfig.TargetPriority.heroWeakest:
                            {
                                if (!war.IsHero)
                                {
                                    war.sortScore += 10000;
                                }
                                
                                war.sortScore += war.HpRate * 10000;
                                break;
                            }
                    }
                }

                arr.Sort(this.Compare);
                arr.RemoveRange(targetAmount, arr.Count - targetAmount);
            }

            return arr.ToArray();
        }
    }
}
