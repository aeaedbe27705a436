// Stands in for the A* library's Seeker component: requests paths for its GameObject and hands the
// finished ones to pathCallback.
using Pathfinding;
using UnityEngine;

public class Seeker : MonoBehaviour
{
    /// <summary>Called with each path this seeker requested, once it is calculated.</summary>
    public OnPathDelegate pathCallback;

    private Path path;

    /// <summary>
    /// Requests a path from start to end; a request still in progress is cancelled (it fails).
    /// </summary>
    public Path StartPath(Vector3 start, Vector3 end)
    {
        if (path != null && !path.returned)
        {
            path.FailWithError("Canceled path because a new one was requested");
        }
        path = ABPath.Construct(start, end, OnPathComplete);
        AstarPath.StartPath(path);
        return path;
    }

    private void OnPathComplete(Path p)
    {
        if (p == path && pathCallback != null)
        {
            pathCallback(p);
        }
    }

    /// <summary>
    /// True when the last requested path has been returned (or none was requested).
    /// </summary>
    public bool IsDone()
    {
        return path == null || path.returned;
    }

    public Path GetCurrentPath()
    {
        return path;
    }
}
