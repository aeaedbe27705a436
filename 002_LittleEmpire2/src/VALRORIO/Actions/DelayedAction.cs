/*
 * Runs callbacks after a delay: Start uses the delay as the action's duration, Execute invokes the
 * registered callbacks, and OnFinished drops them so a reused instance starts with none.
 */
namespace VALRORIO.Actions
{
	public class DelayedAction : WarAction
	{
		public delegate		void ExecutedDelegate ();
		private ExecutedDelegate onExecuted;

		public DelayedAction ()
		{
		}
		
		public event ExecutedDelegate OnExecuted {
			add {
				lock (this) {
					onExecuted += value;
				}
			}
			remove {
				lock (this) {
					onExecuted -= value;
				}
			}
		}

		public void Start (Warrior warrior, float delay, ExecutedDelegate callback)
		{
			// The callback is added rather than assigned, so handlers subscribed through
			// OnExecuted also run.
			onExecuted += callback;
			duration = delay;
			base.Start (warrior, (Warrior) null);
		}
		
		protected override void OnFinished ()
		{
			onExecuted = null;
			base.OnFinished ();
		}
		
		protected override void Execute ()
		{
			if (onExecuted != null) {
				onExecuted.Invoke ();
			}
		}
	}
}
