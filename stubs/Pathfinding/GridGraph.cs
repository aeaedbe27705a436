// Stands in for the A* library's GridGraph: a rectangle of square cells on the XZ plane around
// center; a cell is walkable when no collider on the collision mask overlaps it.
using UnityEngine;

namespace Pathfinding
{
    public class GridGraph : NavGraph, IUpdatableGraph
    {
        /// <summary>Number of cells along x.</summary>
        public int width;

        /// <summary>Number of cells along z.</summary>
        public int depth;

        /// <summary>Side of one cell in world units.</summary>
        public float nodeSize = 1f;

        /// <summary>World position of the middle of the graph.</summary>
        public Vector3 center;

        /// <summary>World size of the graph (x along x, y along z); UpdateSizeFromWidthDepth sets it.</summary>
        public Vector2 size;

        public NumNeighbours neighbours = NumNeighbours.Eight;

        public GraphCollision collision = new GraphCollision();

        /// <summary>Cells row by row: index z * width + x. Null until scanned.</summary>
        public GridNode[] nodes;

        internal uint StraightCost
        {
            get { return (uint)Mathf.RoundToInt(nodeSize * Int3.FloatPrecision); }
        }

        internal uint DiagonalCost
        {
            get { return (uint)Mathf.RoundToInt(nodeSize * Int3.FloatPrecision * 1.41421356f); }
        }

        /// <summary>
        /// Sets the world size from the cell counts and the cell size.
        /// </summary>
        public void UpdateSizeFromWidthDepth()
        {
            size = new Vector2(width * nodeSize, depth * nodeSize);
        }

        private Vector3 CellPosition(int x, int z)
        {
            return new Vector3(center.x - size.x * 0.5f + (x + 0.5f) * nodeSize, center.y, center.z - size.y * 0.5f + (z + 0.5f) * nodeSize);
        }

        public override void ScanInternal()
        {
            nodes = new GridNode[width * depth];
            for (int z = 0; z < depth; z++)
            {
                for (int x = 0; x < width; x++)
                {
                    GridNode node = new GridNode(this, x, z);
                    nodes[z * width + x] = node;
                    UpdateNode(node);
                }
            }
        }

        /// <summary>
        /// Places the node on the ground (when heightCheck is on) and decides its walkability.
        /// </summary>
        private void UpdateNode(GridNode node)
        {
            Vector3 p = CellPosition(node.x, node.z);
            bool ground = true;
            if (collision.heightCheck)
            {
                p = collision.CheckHeight(p, out ground);
            }
            node.position = (Int3)p;
            node.Walkable = ground && collision.Check(p, nodeSize);
        }

        public override void GetNodes(GraphNodeDelegateCancelable del)
        {
            if (nodes == null)
            {
                return;
            }
            for (int i = 0; i < nodes.Length; i++)
            {
                if (!del(nodes[i]))
                {
                    return;
                }
            }
        }

        private GridNode WalkableAt(int x, int z)
        {
            if (x < 0 || z < 0 || x >= width || z >= depth)
            {
                return null;
            }
            GridNode n = nodes[z * width + x];
            return n.Walkable ? n : null;
        }

        /// <summary>
        /// Walkable cells next to node. A diagonal step is taken only when both cells beside it are
        /// walkable, so paths do not cut corners.
        /// </summary>
        internal void GetNeighbours(GridNode node, GraphNodeDelegate del)
        {
            if (!node.Walkable)
            {
                return;
            }
            GridNode left = WalkableAt(node.x - 1, node.z);
            GridNode right = WalkableAt(node.x + 1, node.z);
            GridNode down = WalkableAt(node.x, node.z - 1);
            GridNode up = WalkableAt(node.x, node.z + 1);
            if (left != null) del(left);
            if (right != null) del(right);
            if (down != null) del(down);
            if (up != null) del(up);
            if (neighbours == NumNeighbours.Four)
            {
                return;
            }
            GridNode d;
            if (left != null && down != null && (d = WalkableAt(node.x - 1, node.z - 1)) != null) del(d);
            if (right != null && down != null && (d = WalkableAt(node.x + 1, node.z - 1)) != null) del(d);
            if (left != null && up != null && (d = WalkableAt(node.x - 1, node.z + 1)) != null) del(d);
            if (right != null && up != null && (d = WalkableAt(node.x + 1, node.z + 1)) != null) del(d);
        }

        public void UpdateAreaInit(GraphUpdateObject o)
        {
        }

        /// <summary>
        /// Rechecks every cell whose collision shape may touch the bounds.
        /// </summary>
        public void UpdateArea(GraphUpdateObject o)
        {
            if (nodes == null)
            {
                return;
            }
            float margin = nodeSize * (0.5f + collision.diameter * 0.5f);
            Vector3 min = o.bounds.min;
            Vector3 max = o.bounds.max;
            foreach (GridNode node in nodes)
            {
                Vector3 p = CellPosition(node.x, node.z);
                if (p.x >= min.x - margin && p.x <= max.x + margin && p.z >= min.z - margin && p.z <= max.z + margin)
                {
                    UpdateNode(node);
                }
            }
        }

        public GraphUpdateThreading CanUpdateAsync(GraphUpdateObject o)
        {
            return GraphUpdateThreading.UnityThread;
        }
    }
}
