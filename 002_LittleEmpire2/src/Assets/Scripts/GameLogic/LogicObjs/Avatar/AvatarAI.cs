namespace Assets.Scripts.GameLogic.LogicObjs.Avatar
{
    using UnityEngine;
    using Pathfinding;

    /// <summary>
    /// Awake reads the Seeker, and OnEnable uses it straight away.
    /// </summary>
    [RequireComponent(typeof(Seeker))]
    public class AvatarAI : MonoBehaviour
    {

        /** Reference to the Seeker component */
        protected Seeker seeker;

        /** The current path */
        protected Path path;

        private PathFollower pathFollower = new PathFollower();

        public PathFollower PathFollower
        {
            get
            {
                return pathFollower;
            }
        }

        public bool IsFollowing
        {
            get
            {
                return pathFollower.IsFollowing;
            }
        }

        public bool CanSearchPath
        {
            // False while a request is in flight; OnPathComplete sets it back to true even when
            // the path fails.
            get { return canSearchAgain; }
        }

        /// <summary>
        /// Whether path searches are allowed
        /// </summary>
        public bool canSearch = true;

        /// <summary>GameObject that this agent moves</summary>
        public GameObject AgentObject
        {
            get
            {
                return pathFollower.Gameobj;
            }
            set
            {
                pathFollower.Gameobj = value;
            }
        }

        protected bool canSearchAgain = true;

        /** Called when the script is first enabled */
        protected virtual void Awake()
        {
            seeker = GetComponent<Seeker>();
        }

        /** Called every frame to update the agent's position.
         * Don't overcloud Update with movement logic, put that either in FixedUpdate or in Coroutines for best performance.
         */
        public virtual void Update()
        {
            pathFollower.Update();
        }

        /** Called when the component is enabled */
        protected virtual void OnEnable()
        {
            // Each subscription here is matched by one removal in OnDisable, so enabling twice
            // does not deliver paths twice.
            pathFollower.OnEnable();
            canSearchAgain = true;
            seeker.pathCallback += OnPathComplete;
        }

        /** Called when the component is disabled */
        public void OnDisable()
        {
            pathFollower.OnDisable();

            // Release the path if the AI is disabled
            if (seeker != null && !seeker.IsDone())
                seeker.GetCurrentPath().Error();

            // Paths are pooled: each one claimed in OnPathComplete must be released exactly once.
            if (path != null) path.Release(this);
            path = null;
            seeker.pathCallback -= OnPathComplete;
        }

        public void SearchPath(Vector3 target)
        {
            // Only one request may be outstanding; any later calls made before it completes are
            // dropped.
            if (canSearchAgain && canSearch)
            {
                canSearchAgain = false;
                seeker.StartPath(pathFollower.GetFeetPosition(), target);
            }
        }

        /** Called when a requested path has finished calculation.
         * \see Seeker::pathCallback
         */
        public virtual void OnPathComplete(Path p)
        {
            ABPath newPath = p as ABPath;

            if (newPath == null)
            {
                throw new System.Exception("This function only handles ABPaths, do not use special path types");
            }

            canSearchAgain = true;

            // Claimed before the error check so that both branches can release it.
            newPath.Claim(this);

            if (newPath.error)
            {
                newPath.Release(this);
                return;
            }

            // Release the previous path
            if (path != null) path.Release(this);
            // Replace the old path
            path = newPath;

            if (path == null || path.vectorPath == null || path.vectorPath.Count == 0)
                return;

            pathFollower.OnPathComplete(path.vectorPath);
        }

    }
}
