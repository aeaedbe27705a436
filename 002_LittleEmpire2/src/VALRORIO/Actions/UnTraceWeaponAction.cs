/*
 * A projectile aimed at a fixed point instead of a warrior. At start it sets speeds to reach
 * targetX and targetY; when executed it hits the warriors of targetArmy inside the AOE box around
 * its current position. Its positions and AOE sizes are exposed in screen and world units through
 * the BattleManager conversions. hitWarriors keeps each warrior from being hit twice within one
 * flight and is cleared whenever the flight starts.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace VALRORIO.Actions
{
	/// <summary>
	/// Un trace weapon action.
	/// </summary>
	public class UnTraceWeaponAction : WeaponAction
	{
		internal float targetX;
		internal float targetY;
		internal Army targetArmy;
		internal float aoeWidth;
		internal float aoeDepth;

		public UnTraceWeaponAction()
		{
		}
		
		/// <summary>
		/// AOE宽度（横向距离）
		/// </summary>
		/// <value>The AOE width.</value>
		public float AoeWidth
		{
			get
			{
				return owner.BattleManager.EngineToScreenSize(aoeWidth);
			}
		}
		
		/// <summary>
		/// AOE深度（纵向距离）
		/// </summary>
		/// <value>The AOE depth.</value>
		public float AoeDepth
		{
			get
			{
				return owner.BattleManager.EngineToScreenSize(aoeDepth);
			}
		}
		
		public override float TargetScreenX
		{
			get
			{
				return owner.BattleManager.EngineToScreenX(targetX);
			}
		}
		
		public override float TargetScreenY
		{
			get
			{
				return owner.BattleManager.EngineToScreenY(targetY);
			}
		}
		
		public override float TargetWorldX
		{
			get
			{
				return owner.BattleManager.EngineToWorldX(targetX);
			}
		}
		
		public override float TargetWorldZ
		{
			get
			{
				return owner.BattleManager.EngineToWorldZ(targetY);
			}
		}

		/// <summary>
		/// Starts the flight towards the target point.
		/// </summary>
		protected override void StartInternal()
		{
			base.StartInternal ();
			hitWarriors.Clear ();
			float distanceX = targetX - currentX;
			float distanceY = targetY - currentY;
			// With a speed of 0 or less, the duration is left as set, then clamped.
			if (speed > 0)
			{
				duration = Utils.BattleMath.Length (distanceX, distanceY) / speed;
			}
			// Flight time is kept between 0.2 and 3 seconds: a distance of 50 at speed 500 would
			// take 0.1, so it takes 0.2.
			if (duration < 0.2f)
			{
				duration = 0.2f;
			}
			else if (duration > 3)
			{
				duration = 3;
			}
			speedX = distanceX / duration;
			speedY = distanceY / duration;
		}
		
		protected override void OnFinished()
		{
			targetX = 0;
			targetY = 0;
			targetArmy = null;
			base.OnFinished();
		}
		
		protected override void Execute ()
		{
			targets.Clear ();
			// The search uses the projectile's current position, so executing before arrival hits
			// around wherever it is.
			Warrior[] found = targetArmy.GetAOETargets (owner, currentX, currentY, aoeWidth, aoeDepth, spell);
			foreach (Warrior warrior in found) {
				if (TryToHit(warrior))
				{
					targets.Add(warrior);
				}
			}
			// The base Execute then resolves the bullet and any splash on the warriors collected
			// here.
			base.Execute ();
		}
		private readonly HashSet<Warrior> hitWarriors = new HashSet<Warrior>();
		
		private bool TryToHit(Warrior warrior)
		{
			if (!hitWarriors.Contains(warrior))
			{
				hitWarriors.Add(warrior);
				return true;
			}
			return false;
		}
	}
}
