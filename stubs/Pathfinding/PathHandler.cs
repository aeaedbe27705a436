// Stands in for the A* library's PathHandler: the per-search data (PathNode) of each node.
using System.Collections.Generic;

namespace Pathfinding
{
    public class PathHandler
    {
        private readonly Dictionary<GraphNode, PathNode> pathNodes = new Dictionary<GraphNode, PathNode>();

        private ushort pathID;

        /// <summary>
        /// Forgets the data of the previous search.
        /// </summary>
        public void InitializeForPath()
        {
            pathNodes.Clear();
            pathID++;
        }

        /// <summary>
        /// The node's search data; visited is false when the current search had not reached it yet.
        /// </summary>
        public PathNode GetPathNode(GraphNode node, out bool visited)
        {
            PathNode pn;
            visited = pathNodes.TryGetValue(node, out pn);
            if (!visited)
            {
                pn = new PathNode();
                pn.node = node;
                pn.pathID = pathID;
                pathNodes.Add(node, pn);
            }
            return pn;
        }
    }
}
