/*
 * A projectile aimed at a warrior: when its delay ends it retargets if the aimed warrior has died,
 * and at start it sets speeds that reach the target's current position.
 */
using System;
using VALRORIO.Configs;
using VALRORIO.Utils;

namespace VALRORIO.Actions
{
	/// <summary>
	/// Trace weapon action.
	/// </summary>
	public class TraceWeaponAction : WeaponAction
	{
		public TraceWeaponAction()
		{
		}
		
		protected override void StartInternal()
		{
			base.StartInternal();
			CalculateSpeeds();
		}

		/// <summary>
		/// Can the start action.
		/// </summary>
		/// <returns><c>true</c>, if the action can start, <c>false</c> otherwise.</returns>
		protected override bool CanStartAction()
		{
			if (target.IsDead)
			{
				// 需要重新捕获攻击目标
				var found = spell.FindTraceTargets(owner);
				if (found != null)
				{
					// The first warrior found becomes the new target; if none is found,
					// CanStartAction returns false and the base Update finishes the action.
					target = found[0];
					targets.Clear();
					targets.Add(target);
				}
			}
			
			return !target.IsDead;
		}
		
		private void CalculateSpeeds()
		{
			var distanceX = target.currX_ - currentX;
			var distanceY = 0f;
			// For an airborne target, only the horizontal distance is used.
			if (!target.IsAirborne)
			{
				distanceY = target.currY_ - currentY;
			}
			duration = Math.Abs(distanceX) / speed;
			// Flight time is capped at 3 seconds: distance 900 at speed 200 would take 4.5, so it
			// takes 3 with speedX 300.
			if (duration > 3)
			{
				duration = 3;
			}
			speedX = distanceX / duration;
			speedY = distanceY / duration;
		}
	}
}
