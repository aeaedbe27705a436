/*
 * Base class for LogicObj components that must not run until the owner's display resources exist.
 * Each component starts disabled. On enable it loads resources once through OnResLoaded and then
 * runs OnEnableInternal. If resources are not ready yet, it turns itself back off and records
 * pendingEnable. The owner's later SetResReady call re-enables a pending component, and OnEnable
 * then runs again.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    public abstract class LogicObjComp : MonoBehaviour
    {
        internal bool resLoaded;
        internal bool pendingEnable;

        public int CompID { get { return compID; } set { compID = value; } }

        public LittleEmpire2.GameLogic.LogicObjs.LogicObj Owner { get { return owner; } set { owner = value; } }

        public GameObject DisplayObject
        {
            get
            {
                return Owner != null ? Owner.DisplayObject : null;
            }
        }

        protected LogicObjComp()
        {
            // Starting disabled keeps OnEnable from running before AddComp sets Owner and
            // pendingEnable.
            enabled = false;
        }

        protected void OnEnable()
        {
            if (resReady && !resLoaded)
            {
                OnResLoaded(DisplayObject);
                resLoaded = true;
            }
            if (resLoaded)
            {
                OnEnableInternal();
                pendingEnable = false;
            }
            else
            {
                // The early enable is undone and remembered, so SetResReady can re-enable the
                // component once resources are ready.
                enabled = false;
                pendingEnable = true;
            }
        }

        protected void OnDisable()
        {
            this.pendingEnable = false;
            // The internal hooks run only for components whose resources were loaded, so
            // subclasses never see a disable or destroy without a prior OnResLoaded.
            if (resLoaded)
            {
                this.OnDisableInternal();
            }
        }

        protected void OnDestroy()
        {
            if (resLoaded)
            {
                OnDestoryInternal();
            }
        }

        protected virtual void OnEnableInternal() { }

        protected virtual void OnDisableInternal() { }

        protected virtual void OnDestoryInternal() { }

        public void SetResReady()
        {
            if (!resReady)
            {
                resReady = true;
                if (pendingEnable)
                {
                    enabled = true;
                }
            }
        }

        protected virtual void OnResLoaded(GameObject prefab) { }

        protected LittleEmpire2.GameLogic.LogicObjs.LogicObj owner;
        protected int compID;

        private bool resReady; 
    }
}
