using UnityEngine;
using Pathfinding.Util;

namespace Pathfinding
{
	/** Represents an updateable graph.
	 * Updateable graphs are graphs which implement methods for recalculating parts of them.
	 * Not that all graphs need to have support for this since this is more of an optional feature.
	 * \ingroup graphs
	 */
	public interface IUpdatableGraph
    {
        /** Update an area in the specified graphs.
         *
         * This function recalculates the affected nodes' connectivity
         * and resets and recalculates any other per node data.
         *
         * \note It is assumed that the #GraphUpdateObject.Apply function has already been called for this object.
         *
         * Update is called after #UpdateAreaInit and after pending graphs have been moved to their new positions (if they contain navmesh cuts).
         * \see UpdateAreaInit
         * \see AstarPath.UpdateGraphs
        */
        void UpdateArea (GraphUpdateObject o);

		/** Called before any work with regards to GraphUpdateObjects is started.
		 * This is commonly used to initialize the object and is called before other
		 * graphs thave been updated and also before written to nodes that were registered
		 * as pending for the update. \see AstarPath.UpdateGraphs */
		void UpdateAreaInit (GraphUpdateObject o);

		/** Returns the threding mode which should be used when updating an area.
		 * \note This will even be called before for example UpdateAreaInit(GraphUpdateObject);
		 */
		GraphUpdateThreading CanUpdateAsync (GraphUpdateObject o);
	}
}
