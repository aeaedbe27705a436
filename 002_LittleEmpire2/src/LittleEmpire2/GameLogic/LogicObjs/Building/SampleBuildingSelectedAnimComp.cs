/*
 * Plays a short bounce when a building is selected. For 0.2 seconds after enabling, Update scales
 * the display object around its original scale and lifts it, with the peak at 0.1 seconds.
 * Disabling restores the original scale and sets the height back to zero. The original scale is
 * captured when the resource loads.
 */
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    public class SampleBuildingSelectedAnimComp : LogicObjComp
    {
        const float L_fTotalTime = 0.2f;
        const float L_fMaxTime = 0.1f;
        Vector3 m_originalScale;
        float mTotalTime;
        
        public SampleBuildingSelectedAnimComp()
        {

        }

        private void Update()
        {
            mTotalTime += App.Instance.Clock.ElapsedTimeFloat;
            // After 0.2 seconds Update stops touching the transform, so the last frame's scale and
            // height stay until the component is disabled.
            if (mTotalTime < L_fTotalTime)
            {
                // scale = 1.1 / (1 + |t - 0.1|). At t = 0 this gives 1.0, at t = 0.1 the peak of
                // 1.1, and at t = 0.2 about 1.0 again. The height is 6 * (scale - 1), so about 0.6
                // at the peak.
                float scale = 1.1f / (1f + Mathf.Abs(mTotalTime - L_fMaxTime));
                Owner.DisplayObject.transform.localScale = m_originalScale * scale;
                Owner.DisplayObject.transform.position = new Vector3(Owner.DisplayObject.transform.position.x,
                    6f * (scale - 1f), Owner.DisplayObject.transform.position.z);
            }
        }

        protected override void OnEnableInternal()
        {
            base.OnEnableInternal();
            
            // Resetting the timer makes every enable replay the whole bounce.
            mTotalTime = 0f;
        }

        protected override void OnDisableInternal()
        {
            base.OnDisableInternal();

            if (Owner == null) return;
            Owner.DisplayObject.transform.localScale = m_originalScale;
            // The height always goes back to zero, not to a stored height.
            Owner.DisplayObject.transform.position = new Vector3(Owner.DisplayObject.transform.position.x, 0, Owner.DisplayObject.transform.position.z);
        }

        protected override void OnResLoaded(GameObject resObj)
        {
            base.OnResLoaded(resObj);

            m_originalScale = resObj.transform.localScale;
        }

    }
}
