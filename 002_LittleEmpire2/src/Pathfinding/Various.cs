using UnityEngine;
using System;
using System.Threading;
using Thread = System.Threading.Thread;
using Pathfinding.Serialization.JsonFx;

namespace Pathfinding {
	/** Represents a connection from a specified point to a node.
	 * This connections can be one or two way links and have a cost,
	 * it is used for off-mesh links.
	 */
	public class UserConnection {
		/** One end of the connection */
		public Vector3 p1;

		/** The other end of the connection */
		public Vector3 p2;

		/** Type of the connection */
		public ConnectionType type;

		/** Enable to override the cost of traversing this connection */
		[JsonName ("doOverCost")]
		public bool overrideCost = false;

		/** The cost of traversing this connection */
		[JsonName ("overCost")]
		public int cost = 0;

		/** Make the connection one-way */
		public bool oneWay = false;

		/** Make it possible to disable the connection */
		public bool enable = true;

		/** Scale factor for resulting cost */
		public float costFactor;

		/** Enable to override the walkability of the end nodes of the connection */
		[JsonName ("doOverWalkable")]
		public bool overrideWalkableNodes = true;

		/** Enable to override the cost for traversing the end nodes of the connection */
		[JsonName ("doOverCost")]
		public bool overrideNodeCost = false;

		/** Override penalty for the end nodes of the connection */
		[JsonName ("overPenalty")]
		public uint tagCost = 0;
	}

	/** Stores closest node information  */
	public struct GraphHitInfo {
		
		/** Start point of the ray */
		public Vector3 origin;

		/** The first node which was hit by the ray. */
		public GraphNode node;

		/** Point where the ray hit */
		public Vector3 hit;

		public Vector3 tangentOrigin;
		
		public Vector3 point;

		/// <summary>
		/// Only hit is set from pos. Origin stays zero, so distance equals pos.magnitude until
		/// origin is assigned.
		/// </summary>
		public GraphHitInfo(Vector3 pos) {
			tangentOrigin = Vector3.zero;
			origin = Vector3.zero;
			hit = pos;
			node = null;
			point = Vector3.zero;
		}

		/// <summary>
		/// Straight-line length from origin to hit, e.g. origin (0,0,0) and hit (3,4,0) give 5.
		/// </summary>
		public float distance {
			get {
				return (hit-origin).magnitude;
			}
		}
	}

	/** Determines how strict the system is when finding the closest node to a position.
	 * Some nodes might not be suitable for different AIs, e.g because of their size.
	 */
	public class NNConstraint {

		/** The graphMask determines which graphs will be considered.
		 * Every node which is not in any graph which is in the graphMask will be ignored.
		 * On default, this is -1, which means that all graphs are considered.
		 */
		public int graphMask = -1;

		public bool area;

		/** If true, only consider walkable nodes. If false only consider unwalkable nodes */
		public bool walkableValue = true;

		/** If #constrainArea is true then only nodes which have the area set to this value
		 * will fulfill the constraint. A negative value disables the area check.
		 */
		public int areaValue = -1;

		/** Which tags are allowed if #constrainTags is true.
		 * For each bit, if that bit is set in this bitmask then that tag will be traversable.
		 */
		public int tags = -1;

		/** Indicates if a checked node must have the area given by #areaValue */
		public bool constrainArea;

		/** Indicates if a checked node must have the walkability given by #walkableValue */
		public bool constrainWalkability = true;

		/** Indicates if a checked node must have a tag which is allowed by #tags */
		public bool constrainTags = true;

		/** Indicates if the distance constraint is used */
		public bool constrainDistance = true;

		public NNConstraint () {

		}

		/// <summary>
		/// Walkable nodes with any tag in any graph. Area is not checked because constrainArea
		/// defaults to false.
		/// </summary>
		public static NNConstraint Default {
			get {
				return new NNConstraint();
			}
		}

		/// <summary>
		/// Accepts every node in every graph, walkable or not.
		/// </summary>
		public static NNConstraint None {
			get {
				NNConstraint n = new NNConstraint();
				n.constrainWalkability = false;
				n.constrainArea = false;
				n.constrainTags = false;
				n.constrainDistance = false;
				n.graphMask = -1;
				return n;
			}
		}

		/** Returns if the graph is suitable based on the #graphMask.
		 * \param nodeIndex Graph index to check
		 * \param graph Graph to check
		 */
		public virtual bool SuitableGraph (int nodeIndex, NavGraph graph) {
			// Bit nodeIndex of graphMask decides, e.g. mask 5 (binary 101) accepts graphs 0 and 2
			// only.
			return ((graphMask >> nodeIndex) & 1) != 0;
		}

		/** Indicates if this NNConstraint is suitable for the specified node with regards to walkability, #area and #tags. */
		public virtual bool Suitable (GraphNode node) {
			// The first failing check rejects the node. A negative areaValue skips the area check
			// even when constrainArea is set.
			if (constrainWalkability && node.Walkable != walkableValue)
				return false;

			if (constrainArea && areaValue >= 0 && node.Area != areaValue)
				return false;

			// The node's tag selects a bit of tags, e.g. tags 6 (binary 110) allows tags 1 and 2,
			// and -1 allows all.
			if (constrainTags && ((tags >> (int)node.Tag) & 1) == 0)
				return false;
			return true;
		}
	}

	/** Constraint which restricts the search to the area of the start node of a path */
	public class PathNNConstraint : NNConstraint {

		/// <summary>
		/// areaValue stays -1 until SetStart runs, so the area is not enforced before then.
		/// </summary>
		public static PathNNConstraint Default {
			get {
				return new PathNNConstraint(){
					constrainArea = true
				};
			}
		}

		/** Constraint is started from a valid node.
		 */
		public virtual void SetStart (GraphNode node) {
			// With no start node the area constraint is dropped rather than matching any area.
			if (node != null) {
				areaValue = (int)node.Area;
			} else {
				constrainArea = false;
			}
		}
	}

	/** Stores the result of a Get Nearest query */
	public struct NNInfo {
		/** The closest node. */
		public GraphNode node;

		/** The closest node which is set by #SetConstrained */
		public GraphNode constrainedNode;

		/** Position clamped to #constrainedNode */
		public Vector3 clampedPosition;

		/** Position of the #node */
		public Vector3 position;

		/// <summary>
		/// Position is read from the node once. Later changes to the node show up only after
		/// UpdateInfo.
		/// </summary>
		public NNInfo (GraphNode node) {
			this.node = node;
			this.constrainedNode = null;
			this.clampedPosition = Vector3.zero;

			if (node != null) {
				position = (Vector3)node.position;
			} else {
				position = Vector3.zero;
			}
		}

		public void SetConstrained (GraphNode constrainedNode, Vector3 clampedPosition) {
			this.constrainedNode = constrainedNode;
			this.clampedPosition = clampedPosition;
		}

		/// <summary>
		/// Also resets clampedPosition to the constrained node's own position, replacing the point
		/// given to SetConstrained.
		/// </summary>
		public void UpdateInfo () {
			if (node != null) {
				position = (Vector3)node.position;
			} else {
				position = Vector3.zero;
			}

			if (constrainedNode != null) {
				clampedPosition = (Vector3)constrainedNode.position;
			} else {
				clampedPosition = Vector3.zero;
			}
		}

		/// <summary>
		/// Converts to position and node, not to clampedPosition or constrainedNode.
		/// </summary>
		public static explicit operator Vector3 (NNInfo ob) {
			return ob.position;
		}

		public static explicit operator GraphNode (NNInfo ob) {
			return ob.node;
		}

		public static explicit operator NNInfo (GraphNode ob) {
			return new NNInfo(ob);
		}
	}

	public struct Progress {
		public float progress;
		public string description;

		public Progress (float p, string description) {
			progress = p;
			this.description = description;
		}
	}

	/** Container for tag masks */
	[Serializable]
	public class TagMask {
		public int tagsChange;
		public int tagsSet;

		public TagMask () {
		}

		public TagMask (int change, int set) {
			this.tagsChange = change;
			this.tagsSet = set;
		}

		public void SetValues (object copyFrom) {
			// Throws InvalidCastException if copyFrom is not a TagMask.
			TagMask o = (TagMask)copyFrom;
			tagsChange = o.tagsChange;
			tagsSet = o.tagsSet;
		}

		public override string ToString () {
			// Each mask in binary on its own line, change first, without leading zeros, e.g. 5
			// becomes "101".
			return string.Empty + Convert.ToString(tagsChange, 2) + "\n" + Convert.ToString(tagsSet, 2);
		}
	}

	/** Store data for threaded path calculation. */
	public struct PathThreadInfo {
		public int threadIndex;
		public AstarPath astar;
		public PathHandler runData;
		object lockObj;

		public PathThreadInfo (int index, AstarPath astar, PathHandler runData) {
			this.threadIndex = index;
			this.astar = astar;
			this.runData = runData;
			// Copies of this struct keep the same lock object, so they all lock together.
			lockObj = new object();
		}

		public object Lock {
			get {
				return lockObj;
			}
		}
	}
}
