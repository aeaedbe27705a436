// Stands in for the A* library's ABPath: a path from a start point to an end point, found by an
// A* search over the nodes of the active graphs.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public class ABPath : Path
    {
        public Vector3 startPoint;

        public Vector3 endPoint;

        public GraphNode startNode;

        public GraphNode endNode;

        public static ABPath Construct(Vector3 start, Vector3 end, OnPathDelegate callback)
        {
            ABPath p = new ABPath();
            p.startPoint = start;
            p.endPoint = end;
            p.callback = callback;
            return p;
        }

        private static GraphNode Nearest(AstarPath astar, Vector3 point, NNConstraint constraint)
        {
            GraphNode best = null;
            float bestDist = float.PositiveInfinity;
            NavGraph[] graphs = astar.astarData.graphs;
            for (int i = 0; i < graphs.Length; i++)
            {
                if (!constraint.SuitableGraph(i, graphs[i]))
                {
                    continue;
                }
                NNInfo info = graphs[i].GetNearest(point, constraint);
                if (info.node != null && (info.position - point).sqrMagnitude < bestDist)
                {
                    bestDist = (info.position - point).sqrMagnitude;
                    best = info.node;
                }
            }
            return best;
        }

        internal override void Calculate(AstarPath astar, PathHandler handler)
        {
            if (error)
            {
                return;
            }
            startNode = Nearest(astar, startPoint, NNConstraint.Default);
            if (startNode == null)
            {
                FailWithError("Couldn't find a walkable node close to the start point");
                return;
            }
            // The end node must lie in the start node's area, so it can be reached.
            PathNNConstraint endConstraint = PathNNConstraint.Default;
            endConstraint.SetStart(startNode);
            endNode = Nearest(astar, endPoint, endConstraint);
            if (endNode == null)
            {
                FailWithError("Couldn't find a node close to the end point that can be reached from the start");
                return;
            }

            handler.InitializeForPath();
            bool visited;
            PathNode start = handler.GetPathNode(startNode, out visited);
            start.G = 0;
            start.H = Heuristic(startNode);

            PriorityQueue<PathNode, uint> open = new PriorityQueue<PathNode, uint>();
            open.Enqueue(start, start.F);
            PathNode current;
            uint f;
            while (open.TryDequeue(out current, out f))
            {
                // A node is queued again each time a cheaper way to it is found; older entries are
                // skipped.
                if (f != current.F)
                {
                    continue;
                }
                if (current.node == endNode)
                {
                    Trace(current);
                    return;
                }
                PathNode from = current;
                from.node.GetConnections(other =>
                {
                    uint g = from.G + from.node.GetConnectionCost(other);
                    bool seen;
                    PathNode pn = handler.GetPathNode(other, out seen);
                    if (!seen || g < pn.G)
                    {
                        pn.parent = from;
                        pn.G = g;
                        pn.H = Heuristic(other);
                        open.Enqueue(pn, pn.F);
                    }
                });
            }
            FailWithError("Searched all reachable nodes, but could not find the target");
        }

        private uint Heuristic(GraphNode node)
        {
            return (uint)Int3.Distance(node.position, endNode.position);
        }

        /// <summary>
        /// Fills path and vectorPath from the target back to the start; the first and last points are
        /// the start and end points, each moved into its node.
        /// </summary>
        private void Trace(PathNode target)
        {
            path = new List<GraphNode>();
            for (PathNode pn = target; pn != null; pn = pn.parent)
            {
                path.Add(pn.node);
            }
            path.Reverse();
            vectorPath = new List<Vector3>(path.Count + 1);
            foreach (GraphNode node in path)
            {
                vectorPath.Add((Vector3)node.position);
            }
            if (vectorPath.Count == 1)
            {
                vectorPath.Add(vectorPath[0]);
            }
            vectorPath[0] = startNode.ClosestPointOnNode(startPoint);
            vectorPath[vectorPath.Count - 1] = endNode.ClosestPointOnNode(endPoint);
        }
    }
}
