using UnityEngine;
using Pathfinding.Util;

namespace Pathfinding
{
	/* Collider type.
	 * \astarpro
	 */
	public enum ColliderType {
		Sphere,
		Capsule,
		Ray
	}

	/** Different types of connecting nodes */
	public enum NumNeighbours {
		/// <summary>
		/// Four is 0, so an unset value means four-way connections.
		/// </summary>
		Four,
		Eight
	};

	/** Direction for ray tests */
	public enum RayDirection {
		Up,
		Down,
		Both,
	}
}
