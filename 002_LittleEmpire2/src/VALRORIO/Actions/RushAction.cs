using VALRORIO.Configs;
using VALRORIO.Utils;

namespace VALRORIO.Actions
{
	/// <summary>
	/// 冲锋
	/// </summary>
	public class RushAction : WeaponAction
	{
		/// <summary>
		/// 冲锋速度
		/// </summary>
		internal float rushSpeed;
		
		public RushAction()
		{
		}
		
		protected override void StartInternal()
		{
			base.StartInternal();
			float distance = target.GetDistanceX(owner);
			// The duration comes from the distance and the speed, so the rush is timed to reach
			// the target.
			duration = distance / rushSpeed;
			speedX = owner.team_ ? rushSpeed : -rushSpeed;
			owner.SetState(Warrior.State.rushing);
		}
		
		protected override void OnFinished()
		{
			rushSpeed = 0;
			// The next state is started only when the owner is still rushing.
			if (owner.IsAlive && owner.IsRushing)
			{
				owner.StartNextState();
			}
			base.OnFinished();
		}

		/// <summary>
		/// Update the rush.
		/// </summary>
		/// <param name="deltaTime">Delta time.</param>
		protected override void UpdateInternal(float deltaTime)
		{
			base.UpdateInternal(deltaTime);
			
			if (!owner.IsAlive)
			{
				Finish();
				return ;
			}
			
			owner.currX_ += speedX * deltaTime;
			
			// Once the target is in front, this rush ends. If the target is rushing back at this
			// owner, its rush ends too.
			if (Army.IsInFrontArea(owner, target, spell.radius, 0f))
			{
				if (target.IsRushing)
				{
					RushAction otherRush = target.GetAction<RushAction>();
					if (otherRush != null && ReferenceEquals(otherRush.target, owner))
					{
						otherRush.duration = 0;
					}
				}
				duration = 0;
			}
			else if (!target.IsAlive)
			{
				Finish();
			}
		}
	}
}
