namespace Pathfinding {
	/** Search data for a single graph node during a path calculation.
	 *
	 * \astarpro
	 */
	public class PathNode {

		//////////////// -----  Variables  ---- //////////////
		
		private const uint pathIDMask = (1 << 28)-1;

		/// <summary>
		/// Bit 28 lies just above the 28 path ID bits, so the two never overlap.
		/// </summary>
		private const int isTargetNodeOffset = 28;
		private const uint isTargetNodeMask = 1u   << isTargetNodeOffset;

		/// <summary>
		/// Bit 29 holds the parent index flag, and bits 30 and 31 are not used by any mask here.
		/// </summary>
		private const int parentIndexOffset = 29;
		private const uint parentIndexMask = 1u << parentIndexOffset;

		public GraphNode node;

		public PathNode parent;

		public ushort pathID;

		/** Packed value and flag bits */
		private uint flags;

		private uint g;

		private uint h;

		//////////////// -----  Properties  ---- //////////////

		/** Value stored in the lower 28 bits of the flags */
		public uint pathID_actual {
			get {
				return flags & pathIDMask;
			}
			set {
				// Clears the low 28 bits, then ORs in the value, leaving bits 28 and 29 unchanged.
				flags = (flags & ~pathIDMask) | value;
			}
		}

		public bool isTargetNode {
			get {
				return (flags & isTargetNodeMask) != 0;
			}
			set {
				// Clears the bit, then sets it only when the value is true, so the other bits are
				// kept.
				flags = (flags & ~isTargetNodeMask) | (value ? isTargetNodeMask : 0u);
			}
		}

		public bool nodeParentIndex {
			get {
				return (flags & parentIndexMask) != 0;
			}
			set {
				flags = (flags & ~parentIndexMask) | (value ? parentIndexMask : 0u);
			}
		}
		
		/** G score is the cost of moving from the first node to this one. Basically the distance from the start of the path search to this node along the last recorded shortest path to it */
		public uint G {
			get {
				return g;
			}
			set {
				g = value;
			}
		}

		/** H score is the estimated cost of moving from this node to the end node */
		public uint H {
			get {
				return h;
			}
			set {
				h = value;
			}
		}
		
		/// <summary>
		/// G 30 and H 50 give 80. In the default unchecked context the uint sum wraps past
		/// uint.MaxValue.
		/// </summary>
		public uint F {
			get {
				return g+h;
			}
		}
	}
}
