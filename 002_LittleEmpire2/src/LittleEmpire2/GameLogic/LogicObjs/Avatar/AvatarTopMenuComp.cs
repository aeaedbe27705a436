/*
 * Shows a menu prefab that follows the owner's display object on screen. OnResLoaded creates the
 * "TopMenuUI" instance hidden, and OnEnableInternal moves its MenuPos anchor to the owner and
 * shows it; it uses mTopMainUI without a null check, so the resource must have loaded first. Each
 * frame, Update maps the top of the owner's model through the game camera to screen space, then
 * back through the menu's own camera.
 */
using System;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs.Avatar
{
    /// <summary>
    /// 对象跟随UI提示组件
    /// </summary>
    public class AvatarTopMenuComp : LogicObjComp
    {
        /// <summary>
        /// 一级菜单UI
        /// </summary>
        private GameObject mTopMainUI = null;


        public AvatarTopMenuComp()
            :base()
        {

        }

        private void Update()
        {
            Vector3 targetPos = Owner.DisplayObject.transform.position;

            // Raises the point by the height of the first MeshRenderer found under the display
            // object so the menu sits at the top of the model; without one, it stays at the
            // object's origin height.
            MeshRenderer meshRenderer = Owner.DisplayObject.GetComponentInChildren<MeshRenderer>();
            if (null != meshRenderer)
            {
                targetPos.y += meshRenderer.bounds.size.y;
            }

            Vector3 mScreenPos = App.Instance.LogicSceneMgr.GameCamera.UnityCamera.WorldToScreenPoint(targetPos);

            // Screen z is a distance from the camera, so zeroing it converts the point at the menu
            // camera's own position.
            mScreenPos.z = 0;
            if (mTopMainUI != null)
            {
                Transform camTrs = mTopMainUI.transform.FindChild("Camera");
                Vector3 popPos = camTrs.camera.ScreenToWorldPoint(mScreenPos);
                Transform trs = mTopMainUI.transform.FindChild("Camera/Anchor/Panel/MenuPos");
                if (trs != null)
                {
                    trs.position = popPos;
                }
            }
        }

        protected override void OnEnableInternal()
        {
            base.OnEnableInternal();
            // Unlike Update, this places the menu at the object's origin without the mesh height;
            // the next Update raises it.
            Vector3 targetPos = Owner.DisplayObject.transform.position;

            Vector3 mScreenPos = App.Instance.LogicSceneMgr.GameCamera.UnityCamera.WorldToScreenPoint(targetPos);

            Transform camTrs = mTopMainUI.transform.FindChild("Camera");
            Vector3 popPos = camTrs.camera.ScreenToWorldPoint(mScreenPos);
            Transform trs = mTopMainUI.transform.FindChild("Camera/Anchor/Panel/MenuPos");
            if (trs != null)
            {
                trs.position = popPos;
            }
            mTopMainUI.SetActive(true);
        }


        protected override void OnDisableInternal()
        {
            base.OnDisableInternal();

            if (null == Owner) return;
            if (mTopMainUI != null)
            {
                mTopMainUI.SetActive(false);
            }
        }

        private void OnDestroy()
        {
            if (mTopMainUI != null)
            {
                UnityEngine.Object.Destroy(mTopMainUI);
                mTopMainUI = null;
            }
        }

        protected override void OnResLoaded(UnityEngine.GameObject res)
        {
            base.OnResLoaded(res);

            // 资源加载完毕，实例化顶部菜单
            mTopMainUI = UnityEngine.Object.Instantiate(Resources.Load("TopMenuUI")) as GameObject;
            // The instance starts hidden and is shown only by OnEnableInternal.
            mTopMainUI.SetActive(false);
        }
    }
}
