using Pathfinding.Util;
using UnityEngine;

namespace Pathfinding {
	/** Represents a triangulated mesh.
	 * This interface is used for both the recast and navmesh graphs.
	 */
	public interface INavmesh {
		void GetNodes (GraphNodeDelegateCancelable del);
	}

	/** Represents a tiled triangulated mesh.
	 * This interface is used for both the recast and navmesh graphs.
	 */
	public interface INavmeshHolder {
		/// <summary>
		/// Returns an Int3, not a Vector3.
		/// </summary>
		Int3 GetVertex (int i);

		int GetVertexArrayIndex (int index);

		/// <summary>
		/// Both x and z are out parameters, so every implementation must assign them before
		/// returning.
		/// </summary>
		void GetTileCoordinates (int tileIndex, out int x, out int z);
	}
}
