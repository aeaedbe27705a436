using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    /// <summary>
    /// Life stages of a scene prefab driven by PrefabSettings.
    /// </summary>
    public enum PrefabStatus
    {
        /// <summary>Shown as placed, fully opaque.</summary>
        Wait,
        /// <summary>Hidden, ready to be shown.</summary>
        Prepare,
        /// <summary>Shown.</summary>
        Active,
        /// <summary>Fading out at FadeOutSpeed, then hidden.</summary>
        Destroy,
    }

    /// <summary>
    /// Shows, hides or fades out the renderers under this object according to PrefabStatus. A fade
    /// lowers the alpha of their materials by FadeOutSpeed per second; Wait restores it.
    /// </summary>
    public class PrefabSettings : MonoBehaviour
    {
        public float FadeOutSpeed = 1.0f;

        private PrefabStatus mStatus = PrefabStatus.Wait;
        private float mAlpha = 1.0f;

        public PrefabStatus PrefabStatus
        {
            get { return mStatus; }
            set
            {
                mStatus = value;
                switch (mStatus)
                {
                    case PrefabStatus.Wait:
                        mAlpha = 1.0f;
                        SetAlpha(mAlpha);
                        SetVisible(true);
                        break;
                    case PrefabStatus.Prepare:
                        SetVisible(false);
                        break;
                    case PrefabStatus.Active:
                        SetVisible(true);
                        break;
                    case PrefabStatus.Destroy:
                        SetVisible(true);
                        break;
                }
            }
        }

        void Update()
        {
            if (mStatus != PrefabStatus.Destroy || mAlpha <= 0)
            {
                return;
            }
            mAlpha -= FadeOutSpeed * Time.deltaTime;
            if (mAlpha <= 0)
            {
                mAlpha = 0;
                SetVisible(false);
            }
            SetAlpha(mAlpha);
        }

        private void SetVisible(bool visible)
        {
            foreach (Renderer renderer in GetComponentsInChildren<Renderer>())
            {
                renderer.enabled = visible;
            }
        }

        private void SetAlpha(float alpha)
        {
            foreach (Renderer renderer in GetComponentsInChildren<Renderer>())
            {
                Color color = renderer.material.color;
                color.a = alpha;
                renderer.material.color = color;
            }
        }
    }
}
