using System.Collections.Generic;
using UnityEngine;
using Pathfinding.Util;

namespace Pathfinding.RVO {
	public interface IAgent {
		/** Position of the agent.
		 * The agents cannot move through walls due to the obstacles added to the RVOSimulator.
		 *
		 * \note If you want to set the position of the agent in a way that is less prone to giving erroneous
		 * behaviour (for example if you have just teleported the agent to somewhere completely different from
		 * its previous position), you may want to use the \link Teleport\endlink method instead.
		 */
		Vector3 Position { get; }

		/// <summary>
		/// Both get and set, unlike Position, which is read-only.
		/// </summary>
		Vector3 CalculatedTargetPoint { get; set; }
		

		/** Optimal speed of the agent.
		 * The agent tries to move at this speed.
		 * \note In units/second
		 */
		float CalculatedSpeed { get; set; }

		/** Position to acceleration towards.
		 * \note In world space
		 */
		Vector3 WaypointPosition { get; set; }

		/** Position which the agent is heading towards.
		 * \note In world space
		 */
		Vector3 Destination { get; set; }

		/// <summary>
		/// Read-write float with no stated unit.
		/// </summary>
		float Delta { get; set; }
		
		bool UpdateFromAgent { get; set; }

		/** Speed at the end of the path.
		 * Usually the same as the maximum speed.
		 */
		float WaypointSpeed { get; set; }

		float WantedMovementSpeed { get; set; }

		/** Velocity the agent wants to move with.
		 * \note Do not modify
		 */
		float WantedRotationalVelocity { get; set; }

		float MaxStepHeight { get; set; }

		/// <summary>
		/// Settable from outside the agent.
		/// </summary>
		bool Locked { get; set; }

		/// <summary>
		/// Only a getter, but callers can still change the list's contents.
		/// </summary>
		List<ObstacleVertex> Obstacles { get; }

		int NeighbourCount { get; set; }

		/// <summary>
		/// Position has no setter, so this is the only member here that moves the agent.
		/// </summary>
		void Teleport(Vector3 pos);
	}
}
