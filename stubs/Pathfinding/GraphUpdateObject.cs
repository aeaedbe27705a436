// Stands in for the A* library's GraphUpdateObject and GraphUpdateThreading: a region of the
// graphs to recheck, and where an update runs.
using UnityEngine;

namespace Pathfinding
{
    public class GraphUpdateObject
    {
        /// <summary>World region whose nodes are rechecked.</summary>
        public Bounds bounds;

        public GraphUpdateObject(Bounds b)
        {
            bounds = b;
        }
    }

    public enum GraphUpdateThreading
    {
        /// <summary>The update runs on the main thread, between frames' path searches.</summary>
        UnityThread
    }
}
