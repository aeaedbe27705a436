namespace Pathfinding.Util {
	/// <summary>
	/// This is the only pool hook here, so any state the next user relies on must be reset on
	/// entry.
	/// </summary>
	public interface IAstarPooledObject {
		/** Called when an object is put in a pool.
		 * This is usually used to reset the component to its default state.
		 * This is used by the RecastMeshObj component for example.
		 */
		void OnEnterPool ();
	}
}
