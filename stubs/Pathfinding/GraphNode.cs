// Stands in for the A* library's GraphNode: a node of a navigation graph, with its position,
// walkability, tag and connected area.
using UnityEngine;

namespace Pathfinding
{
    public abstract class GraphNode
    {
        public Int3 position;

        /// <summary>
        /// Id of the connected walkable region the node lies in (set by AstarPath after a scan or
        /// update); 0 for unwalkable nodes.
        /// </summary>
        public uint Area { get; set; }

        public bool Walkable { get; set; }

        public uint Tag { get; set; }

        /// <summary>
        /// Calls del for every node that can be reached from this one in one step.
        /// </summary>
        public abstract void GetConnections(GraphNodeDelegate del);

        /// <summary>
        /// Cost of the step to a connected node, in the fixed-point units of Int3.
        /// </summary>
        public abstract uint GetConnectionCost(GraphNode other);

        /// <summary>
        /// The point inside the node's surface that is closest to p.
        /// </summary>
        public abstract Vector3 ClosestPointOnNode(Vector3 p);
    }
}
