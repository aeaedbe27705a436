/*
 * Summons temporary warriors: when executed, it asks the owner's army to add count ghost warriors
 * of the given id, level and lifetime, and finishing clears these fields for reuse.
 */
namespace VALRORIO.Actions
{
	public class CallWarriorAction : WarAction
	{
		internal int warriorId;
		internal int warriorLevel;
		internal float lifeTime;
		internal int count;

		public CallWarriorAction()
		{
		}
		
		protected override void OnFinished()
		{
			warriorId = 0;
			warriorLevel = 0;
			lifeTime = 0;
			count = 0;
			base.OnFinished();
		}
		
		protected override void Execute()
		{
			owner.Army.AddGhostWarrior(owner, warriorId, warriorLevel, lifeTime, count);
		}
	}
}
