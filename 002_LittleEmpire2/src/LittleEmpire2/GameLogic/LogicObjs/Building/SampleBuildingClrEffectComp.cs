/*
 * Pulses a building's mesh between white and grey while the component is enabled, then puts the
 * colour back. The first enable stores the renderer, its shared material and the renderer's own
 * material instance that Update tints. Because mRenderer stays set, later enables keep that stored
 * state. Update runs a 2 second cycle and writes a grey level into "_Color". Disabling sets the
 * tint to white, and destroying frees the instance and restores the stored material.
 */
using System;
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    /// <summary>
    /// 建筑物选择时的颜色闪烁特效组件
    /// </summary>
    public class SampleBuildingClrEffectComp : LogicObjComp
    {
        private const float MAX_TIME = 2f; // 颜色变换一次这么多秒.
        private const float HALF_TIME = 1f;

        private float mColorTime; // 颜色变换的时间
        private MeshRenderer mRenderer;
        private Material mOldMaterial;

        private Material mChangedMaterial;

        private void Update()
        {
            mColorTime += App.Instance.Clock.ElapsedTimeFloat;
            if (mColorTime > MAX_TIME)
            {
                mColorTime = 0; //重新计时
            }

            // The level traces a V: at 0 s it is (1+1)/2 = 1, at 1 s it is (1+0)/2 = 0.5, and at 2
            // s it is back to 1. The mesh dims to half and brightens again each cycle.
            float value = (1 + Mathf.Abs(mColorTime - HALF_TIME)) / 2;
            mChangedMaterial.SetColor("_Color", new Color(value, value, value));
        }

        protected override void OnEnableInternal()
        {
            base.OnEnableInternal();
            if (mRenderer == null)  // OnEable一直执行,　so改成判断渲染组件是否存在.
            {
                mRenderer = Owner.DisplayObject.GetComponentInChildren<MeshRenderer>();
                mOldMaterial = mRenderer.sharedMaterial;
                // Reading Renderer.material gives this renderer its own copy, so the tint does not
                // reach other objects that share the original.
                mChangedMaterial = mRenderer.material;

                mColorTime = 0;
            }
        }

        protected override void OnDisableInternal()
        {
            base.OnDisableInternal();

            // The renderer is looked up again because disable can run before any enable has stored
            // it.
            mRenderer = Owner.DisplayObject.GetComponentInChildren<MeshRenderer>();
            // The original is kept once; after the first enable the shared material is this
            // renderer's own copy.
            mOldMaterial = mOldMaterial ?? mRenderer.sharedMaterial;
            mChangedMaterial = mRenderer.material;
            // White is the top of the pulse and leaves the building at full brightness.
            float value = 1;
            mChangedMaterial.SetColor("_Color", new Color(value, value, value));
        }

        protected override void OnDestoryInternal()
        {
            base.OnDisableInternal();
            // With no owner, the instanced material is left as it is.
            if (Owner == null)
            {
                return;
            }

            //如果已经创建新的材质，则应该释放掉
            if (mChangedMaterial != null)
            {
                // The copy is destroyed at once, before the renderer is pointed back at the stored
                // material.
                UnityEngine.Object.DestroyImmediate(mChangedMaterial);
                mChangedMaterial = null;
                mRenderer.material = mOldMaterial;
            }
            mRenderer = null;
        }
    }
}
