// Stands in for the A* library's NavGraph: the base of every navigation graph.
using UnityEngine;

namespace Pathfinding
{
    public abstract class NavGraph
    {
        /// <summary>
        /// Builds the graph's nodes from the scene.
        /// </summary>
        public abstract void ScanInternal();

        /// <summary>
        /// Calls del for every node until it returns false.
        /// </summary>
        public abstract void GetNodes(GraphNodeDelegateCancelable del);

        /// <summary>
        /// The node nearest to position among those the constraint accepts (all nodes when it is
        /// null); NNInfo.node is null when there is none.
        /// </summary>
        public virtual NNInfo GetNearest(Vector3 position, NNConstraint constraint)
        {
            GraphNode best = null;
            float bestDist = float.PositiveInfinity;
            GetNodes(node =>
            {
                if (constraint == null || constraint.Suitable(node))
                {
                    float d = ((Vector3)node.position - position).sqrMagnitude;
                    if (d < bestDist)
                    {
                        bestDist = d;
                        best = node;
                    }
                }
                return true;
            });
            return new NNInfo(best);
        }
    }
}
