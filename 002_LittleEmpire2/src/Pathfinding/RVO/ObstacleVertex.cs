namespace Pathfinding.RVO {
	/** Vertex of an obstacle */
	public class ObstacleVertex {
		public bool ignore;

		/** Position of the vertex */
		public UnityEngine.Vector3 position;

		public UnityEngine.Vector2 position2D;

		public float height;

		public bool split;

		public bool layer;
		
		/** Next vertex of the obstacle */
		public ObstacleVertex next;
		
		/** Previous vertex of the obstacle */ 
		public ObstacleVertex prev;
	}
}
