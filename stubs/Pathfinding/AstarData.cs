// Stands in for the A* library's AstarData: the graphs an AstarPath holds.
using System;
using UnityEngine;

namespace Pathfinding
{
    public class AstarData
    {
        /// <summary>Graph types that AddGraph can create.</summary>
        public static readonly Type[] graphTypes = { typeof(GridGraph) };

        public NavGraph[] graphs = new NavGraph[0];

        /// <summary>
        /// Creates a graph of the given type and adds it to graphs; null (and an error in the log)
        /// for a type that is not in graphTypes.
        /// </summary>
        public NavGraph AddGraph(Type type)
        {
            if (Array.IndexOf(graphTypes, type) < 0)
            {
                Debug.LogError("No graph of type '" + type + "' could be created, type does not exist");
                return null;
            }
            NavGraph graph = (NavGraph)Activator.CreateInstance(type);
            Array.Resize(ref graphs, graphs.Length + 1);
            graphs[graphs.Length - 1] = graph;
            return graph;
        }
    }
}
