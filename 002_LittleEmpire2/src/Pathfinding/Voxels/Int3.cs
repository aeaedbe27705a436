namespace Pathfinding.Voxels {
	/** Struct containing a contour.
	 * This is like a polygon, except that it doesn't have to be convex (i think)
	 */
	public struct VoxelContour {
		/// <summary>
		/// As a struct, assignment copies these fields, but verts and regs stay shared arrays.
		/// </summary>
		public int vertexCount;
		public int[] verts;
		public int[] regs;
		public int reg;
		public int area;
	}

	/** Struct containing a contour set, i.e a number of polygons with some accompanying data */
	public struct VoxelMesh {
		public Int3[]	verts;
		public int[]	tris;
	}
}
