namespace Assets.Scripts.GameLogic.LogicObjs.Avatar
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Walks a GameObject along a list of points at mMoveSpeed units per second, turning it to face
    /// where it goes. The owner calls Update every frame. mFinish is true until a path is given and
    /// again once its last point is reached.
    /// </summary>
    public class PathFollower
    {
        /** The GameObject that is moved */
        public GameObject mSelf;

        /** Units per second */
        public float mMoveSpeed = 1.0f;

        /** True when there is no path to follow or the last point has been reached */
        public bool mFinish = true;

        /** Closer than this to a point counts as on it */
        private const float ReachDistance = 0.01f;

        private List<Vector3> path;
        private int currentIndex;
        private bool enabled = false;

        public GameObject Gameobj
        {
            get { return mSelf; }
            set { mSelf = value; }
        }

        public bool IsFollowing
        {
            get { return enabled && !mFinish; }
        }

        public void OnEnable()
        {
            enabled = true;
        }

        /** Stops where it stands; a later OnEnable resumes the same path */
        public void OnDisable()
        {
            enabled = false;
        }

        public Vector3 GetFeetPosition()
        {
            return mSelf.transform.position;
        }

        /** Replaces the current path; an empty one leaves the follower finished */
        public void OnPathComplete(List<Vector3> newPath)
        {
            path = newPath;
            currentIndex = 0;
            mFinish = path == null || path.Count == 0;
        }

        public void Update()
        {
            if (!enabled || mFinish || mSelf == null)
            {
                return;
            }

            Vector3 position = mSelf.transform.position;
            float step = mMoveSpeed * Time.deltaTime;

            // Several points may be passed in one frame when they lie close together.
            while (currentIndex < path.Count)
            {
                Vector3 target = path[currentIndex];
                Vector3 toTarget = target - position;
                float distance = toTarget.magnitude;

                if (distance > ReachDistance)
                {
                    Vector3 flat = new Vector3(toTarget.x, 0, toTarget.z);
                    if (flat.sqrMagnitude > 0)
                    {
                        mSelf.transform.rotation = Quaternion.LookRotation(flat);
                    }
                }

                if (distance > step)
                {
                    position += toTarget / distance * step;
                    break;
                }

                position = target;
                step -= distance;
                currentIndex++;
            }

            mSelf.transform.position = position;
            if (currentIndex >= path.Count)
            {
                mFinish = true;
            }
        }
    }
}
