/*
 * Applies flags to a warrior for a limited time; when executed, it removes those flags and reverts
 * each passive effect of the spell on the owner.
 */
using VALRORIO.Configs;

namespace VALRORIO.Actions
{
	/// <summary>
	/// 还原被动技能效果的动作
	/// </summary>
	internal class PassiveRevertAction : WarAction
	{
		internal SpellConfig spell;
		private int[] flags;

		public PassiveRevertAction()
		{
		}

		public void Start(Warrior warrior, float duration, int[] flags, SpellConfig spell)
		{
			// The flags take effect immediately, before the timer starts, and stay until Execute.
			warrior.AddFlags(flags);
			
			this.duration = duration;
			this.spell = spell;
			this.flags = flags;

			Start(warrior);
		}

		public int GetSpellType()
		{
			return spell.configID;
		}
		
		protected override void OnFinished()
		{
			spell = null;
			base.OnFinished();
		}
		
		protected override void Execute()
		{
			owner.RemoveFlags(flags);
			foreach (var effect in spell.Effects)
			{
				effect.RevertExecutePassive(owner);
			}
		}
	}
}
