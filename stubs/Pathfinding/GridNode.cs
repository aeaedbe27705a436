// Stands in for the A* library's GridNode: one cell of a GridGraph.
using UnityEngine;

namespace Pathfinding
{
    public class GridNode : GraphNode
    {
        public readonly GridGraph graph;

        /// <summary>Column of the cell, along x.</summary>
        public readonly int x;

        /// <summary>Row of the cell, along z.</summary>
        public readonly int z;

        public GridNode(GridGraph graph, int x, int z)
        {
            this.graph = graph;
            this.x = x;
            this.z = z;
        }

        public override void GetConnections(GraphNodeDelegate del)
        {
            graph.GetNeighbours(this, del);
        }

        public override uint GetConnectionCost(GraphNode other)
        {
            GridNode o = (GridNode)other;
            return (o.x != x && o.z != z) ? graph.DiagonalCost : graph.StraightCost;
        }

        public override Vector3 ClosestPointOnNode(Vector3 p)
        {
            Vector3 c = (Vector3)position;
            float half = graph.nodeSize * 0.5f;
            return new Vector3(Mathf.Clamp(p.x, c.x - half, c.x + half), c.y, Mathf.Clamp(p.z, c.z - half, c.z + half));
        }
    }
}
