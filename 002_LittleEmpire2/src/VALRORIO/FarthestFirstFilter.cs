/*
 * Ranks candidate targets by a score built from their X and Y distance to the caster, their info
 * weights and the spell's priority, then sorts with the inherited Compare and trims the caller's
 * own list to count. When count is not positive or not below the list size, the list comes back as
 * an array with no scoring or sorting.
 */
namespace VALRORIO
{
	using System;
	using System.Collections.Generic;
	using VALRORIO.Configs;
	using VALRORIO.Data;
	
	internal class FarthestFirstFilter : SpellTargetsFilter
	{
		public FarthestFirstFilter()
		{
		}
		
		// Returns the targets with the farthest units put first
		public override Warrior[] Filter(Warrior caster, List<Warrior> targets, SpellConfig.TargetPriority priority, int count)
		{
			if (count > 0 && count < targets.Count)
			{
				foreach (Warrior target in targets)
				{
					target.sortScore = 0f;
					float distance = caster.GetDistanceX(target);
					// A negative X distance adds a flat 200 and is made positive before the
					// distance term is applied.
					if (distance < 0f)
					{
						target.sortScore += 200f;
						distance = -distance;
					}
					// Farther targets get lower scores in half-unit steps: distance 3.2 gives
					// round(6.4) = 6, so -60.
					target.sortScore += -(float)System.Math.Round((double)(distance * 2f)) * 10f;
					target.sortScore += System.Math.Abs(caster.CurrY - target.CurrY);
					
					WarriorInfo info = target.inf_;
					target.sortScore += info.sortWeight * 0.01f + info.subSortWeight * 0.001f;
					switch (priority)
					{
					case SpellConfig.TargetPriority.hero:
						if (!target.IsHero)
						{
							target.sortScore += 10000f;
						}
						break;
					case SpellConfig.TargetPriority.heroWeakest:
						if (!target.IsHero)
						{
							target.sortScore += 10000f;
						}
						target.sortScore += target.HpRate * 10000f;
						break;
					}
				}
				targets.Sort(new Comparison<Warrior>(Compare));
				targets.RemoveRange(count, targets.Count - count);
			}
			return targets.ToArray();
		}
	}
}
