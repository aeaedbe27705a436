/*
 * Places a camera above and in front of a target, then moves it closer and lower over a set
 * duration while its look-at point drifts slightly upward. StartTween adds the component to the
 * camera and sets the start pose at once. Each Update blends linearly toward an end pose read from
 * the target's current transform. Once the duration passes, the finish flag is set. SwitchToNext
 * restarts the same camera on a new target.
 */
using UnityEngine;

namespace Assets.Scripts.GameLogic.Camera
{
    class SpellTween : MonoBehaviour
    {
        GameObject mInputCamera;
        GameObject mTarget;
        float mAccTime;
        float mTime;

        Vector3 mFromPosition;
        Vector3 mToLookat;

        bool mIsFinish;
        public bool IsFinish
        {
            get { return mIsFinish; }
        }

        public static SpellTween StartTween(GameObject cam, GameObject trg, float tm)
        {
            SpellTween tween = cam.AddComponent<SpellTween>();
            tween.Tween(cam, trg, tm);
            return tween;
        }

        void Tween(GameObject cam, GameObject trg, float tm)
        {
            mInputCamera = cam;
            mTarget = trg;
            mTime = tm;

            mIsFinish = false;
            mAccTime = 0;
            
            // Start pose is 2 units up and 4 along the target's forward; both start values stay
            // fixed until the next Tween.
            mFromPosition = trg.transform.position + new Vector3(0, 2, 0) + trg.transform.forward * 4;
            mToLookat = trg.transform.position + new Vector3(0, .5f, 0);
            
            cam.transform.position = mFromPosition;
            cam.transform.LookAt(mToLookat);
        }

        public void SwitchToNext(GameObject trg, float t)
        {
            Tween(mInputCamera, trg, t);
        }

        void Update()
		{
            mAccTime += Time.deltaTime;
            // Linear progress: with mAccTime 0.5 and mTime 2 the factor is 0.25, so the camera
            // sits a quarter of the way.
            float factor = mAccTime / mTime;
            if (mAccTime / mTime >= 1)
            {
                Finish();
                return;
            }

            // End pose is recomputed every frame, so a moving target is followed; it sits 0.5 up
            // instead of the starting 2.
            Vector3 toPosition = mTarget.transform.position + mTarget.transform.forward * 4 + new Vector3(0, .5f, 0);
            Vector3 toLookat = mTarget.transform.position + new Vector3(0, .6f, 0);

            mInputCamera.transform.position = mFromPosition + (toPosition - mFromPosition) * factor;
			mInputCamera.transform.LookAt(mToLookat + (toLookat - mToLookat) * factor);
        }

        public void Finish()
        {
            if (!mIsFinish)
            {
                mIsFinish = true;
            }
        }
    }
}
