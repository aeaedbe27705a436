// Stands in for the A* library's Path and OnPathDelegate: a path request, its result and its
// claims by the scripts that keep it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public delegate void OnPathDelegate(Path p);

    public abstract class Path
    {
        /// <summary>Called once the path has been calculated (or has failed).</summary>
        public OnPathDelegate callback;

        /// <summary>The nodes of the path, start first.</summary>
        public List<GraphNode> path;

        /// <summary>The world points to follow, start first.</summary>
        public List<Vector3> vectorPath;

        /// <summary>Why the path failed; empty when it did not.</summary>
        public string errorLog = string.Empty;

        private bool failed;

        internal bool returned;

        private readonly List<object> claimed = new List<object>();

        public bool error
        {
            get { return failed; }
        }

        /// <summary>
        /// Marks the path as failed; a path not yet calculated is then not searched.
        /// </summary>
        public void Error()
        {
            failed = true;
        }

        internal void FailWithError(string msg)
        {
            errorLog += msg;
            Error();
        }

        /// <summary>
        /// Records that o keeps the path; each claim is ended by one Release(o).
        /// </summary>
        public void Claim(object o)
        {
            if (o == null)
            {
                throw new ArgumentNullException("o");
            }
            claimed.Add(o);
        }

        public void Release(object o)
        {
            if (!claimed.Remove(o))
            {
                throw new ArgumentException("You are releasing a path which is not claimed by this object");
            }
        }

        internal abstract void Calculate(AstarPath astar, PathHandler handler);

        internal void ReturnPath()
        {
            returned = true;
            if (callback != null)
            {
                callback(this);
            }
        }
    }
}
