/*
 * A tracing projectile that does not stop at its first target but keeps flying past the enemy
 * army. When the base flight would finish, PreviewFinish records the target as hit, picks a point
 * beyond the enemy origin, recomputes timing and clears target. From then on UpdateInternal hits
 * warriors of the target's army near the current position, each at most once per flight, as
 * tracked in hitWarriors.
 */
using System;
using System.Collections.Generic;
using VALRORIO.Utils;

namespace VALRORIO.Actions
{
	/// <summary>
	/// Trace through weapon action.
	/// </summary>
	public class TraceThroughWeaponAction : TraceWeaponAction
	{
		private float throughX;
		private Army targetArmy;
		public delegate void StartThroughDelegate(Warrior warrior);
		private StartThroughDelegate onStartThrough;
		private readonly HashSet<Warrior> hitWarriors = new HashSet<Warrior>();

		public TraceThroughWeaponAction()
		{
		}
		
		public event StartThroughDelegate OnStartThrough
		{
			add
			{
				lock (this)
				{
					onStartThrough += value;
				}
			}
			remove
			{
				lock (this)
				{
					onStartThrough -= value;
				}
			}
		}

		/// <summary>
		/// Gets the screen x of the target.
		/// </summary>
		/// <value>The target screen x.</value>
		public override float TargetScreenX
		{
			get
			{
				// While still tracing, this is the target's position; after the launch it is the
				// pass-through point.
				if (target != null)
				{
					return target.StartX;
				}
				return owner.BattleManager.EngineToScreenX(throughX);
			}
		}
		
		/// <summary>
		/// Gets the screen y of the target.
		/// </summary>
		/// <value>The target screen y.</value>
		public override float TargetScreenY
		{
			get
			{
				if (target != null)
				{
					return target.StartY;
				}
				return owner.BattleManager.EngineToScreenY(currentY);
			}
		}
		
		protected override void StartInternal()
		{
			base.StartInternal();
			targetArmy = null;
			hitWarriors.Clear();
		}
		
		protected override bool PreviewFinish()
		{
			if (target != null)
			{
				targetArmy = target.Army;
				float ownX = owner.Army.OriginX;
				float enemyX = owner.Army.enemyArmy.OriginX;
				// Example: own origin 0 and enemy origin 1000 give a pass-through point of 1100, a
				// tenth of the gap beyond the enemy.
				throughX = enemyX + (enemyX - ownX) * 0.1f;
				float distance = throughX - currentX;
				if (distance > 0)
				{
					speedX = speed;
				}
				else
				{
					speedX = -speed;
				}
				// Both values are measured from startX at the new speed, so Progress continues
				// from the current position rather than jumping.
				elapsed = (currentX - startX) / speedX;
				duration = (throughX - startX) / speedX;
				speedY = 0;
				// The first target is marked as hit, so the pass-through stage cannot hit it
				// again.
				hitWarriors.Add(target);
				targets.Clear();
				Warrior launched = target;
				target = null;
				
				// 发送事件，起飞
				if (onStartThrough != null)
				{
					onStartThrough.Invoke(launched);
				}
				// Returning false keeps the action alive; once the new duration is reached, target
				// is null and the next call allows finishing.
				return false;
			}
			return true;
		}

		/// <summary>
		/// Updates the internal.
		/// </summary>
		/// <param name="deltaTime">Delta time.</param>
		protected override void UpdateInternal(float deltaTime)
		{
			base.UpdateInternal(deltaTime);

			if (target == null)
			{
				targets.Clear();
				// A zero-size area around the current position is searched on each update after
				// the launch.
				Warrior[] found = targetArmy.GetAOETargets(owner, currentX, currentY, 0, 0, spell);
				if (found.Length > 0)
				{
					foreach (Warrior warrior in found)
					{
						if (TryToHit(warrior))
						{
							targets.Add(warrior);
						}
					}
					// Execute runs only when warriors are found near the projectile, and then only
					// the ones not yet hit are targeted.
					Execute();
				}
			}
		}
		
		private bool TryToHit(Warrior warrior)
		{
			if (!this.hitWarriors.Contains(warrior))
			{
				this.hitWarriors.Add(warrior);
				return true;
			}
			return false;
		}
	}
}
