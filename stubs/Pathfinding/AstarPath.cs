// Stands in for the A* library's AstarPath component: holds the graphs, scans them, applies graph
// updates and runs the queued path searches once a frame.
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

public class AstarPath : MonoBehaviour
{
    /// <summary>The AstarPath of the scene (the last one awoken).</summary>
    public static AstarPath active;

    public AstarData astarData = new AstarData();

    private readonly Queue<Path> pathQueue = new Queue<Path>();

    // Each update with the frame it was asked for in.
    private readonly Queue<KeyValuePair<int, GraphUpdateObject>> graphUpdates = new Queue<KeyValuePair<int, GraphUpdateObject>>();

    private readonly PathHandler pathHandler = new PathHandler();

    private void Awake()
    {
        active = this;
    }

    private void OnDestroy()
    {
        if (active == this)
        {
            active = null;
        }
    }

    /// <summary>
    /// Builds every graph from the scene now; pending graph updates are dropped.
    /// </summary>
    public void Scan()
    {
        graphUpdates.Clear();
        foreach (NavGraph graph in astarData.graphs)
        {
            graph.ScanInternal();
        }
        FloodFill();
    }

    /// <summary>
    /// Rechecks the nodes in bounds at the next frame (after objects destroyed in this one are gone).
    /// </summary>
    public void UpdateGraphs(Bounds bounds)
    {
        graphUpdates.Enqueue(new KeyValuePair<int, GraphUpdateObject>(Time.frameCount, new GraphUpdateObject(bounds)));
    }

    /// <summary>
    /// Queues a path; it is searched and returned to its callback in the next Update.
    /// </summary>
    public static void StartPath(Path p)
    {
        if (active == null)
        {
            p.FailWithError("There is no AstarPath object in the scene");
            p.ReturnPath();
            return;
        }
        active.pathQueue.Enqueue(p);
    }

    private void Update()
    {
        if (graphUpdates.Count > 0 && graphUpdates.Peek().Key < Time.frameCount)
        {
            while (graphUpdates.Count > 0 && graphUpdates.Peek().Key < Time.frameCount)
            {
                GraphUpdateObject o = graphUpdates.Dequeue().Value;
                foreach (NavGraph graph in astarData.graphs)
                {
                    IUpdatableGraph updatable = graph as IUpdatableGraph;
                    if (updatable != null)
                    {
                        updatable.UpdateAreaInit(o);
                        updatable.UpdateArea(o);
                    }
                }
            }
            FloodFill();
        }
        while (pathQueue.Count > 0)
        {
            Path p = pathQueue.Dequeue();
            p.Calculate(this, pathHandler);
            p.ReturnPath();
        }
    }

    /// <summary>
    /// Numbers the connected walkable regions: nodes that reach each other share an Area id
    /// (1, 2, ...); unwalkable nodes get 0.
    /// </summary>
    private void FloodFill()
    {
        foreach (NavGraph graph in astarData.graphs)
        {
            graph.GetNodes(node => { node.Area = 0; return true; });
        }
        uint area = 0;
        Stack<GraphNode> stack = new Stack<GraphNode>();
        foreach (NavGraph graph in astarData.graphs)
        {
            graph.GetNodes(seed =>
            {
                if (!seed.Walkable || seed.Area != 0)
                {
                    return true;
                }
                area++;
                seed.Area = area;
                stack.Push(seed);
                while (stack.Count > 0)
                {
                    stack.Pop().GetConnections(other =>
                    {
                        if (other.Area == 0)
                        {
                            other.Area = area;
                            stack.Push(other);
                        }
                    });
                }
                return true;
            });
        }
    }
}
