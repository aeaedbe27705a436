/*
 * Abstract component that, once the owner's resource has loaded, asks its subclass for a
 * GameObject derived from the loaded object and then switches it on and off whenever the component
 * is enabled or disabled. Until loading, childGo is null and only the base handlers run.
 */
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;

namespace Assets.Scripts.GameLogic.LogicObjs
{
    /// <summary>
    /// 依附在另一个comp上的comp，获取那个comp挂载的GO的子物件
    /// </summary>
    public abstract class ChildLogicObjComp : LogicObjComp
    {
        protected GameObject childGo;

        protected override void OnEnableInternal()
        {
            base.OnEnableInternal();

            if (childGo != null)
            {
                childGo.SetActive(true);
            }
        }

        protected override void OnDisableInternal()
        {
            base.OnDisableInternal();

            if (childGo != null)
            {
                childGo.SetActive(false);
            }
        }
        protected override void OnResLoaded(GameObject go)
        {
            base.OnResLoaded(go);


            childGo = LoadChildGo(go);

        }

        /// <summary>
        /// May return null; the enable and disable handlers skip a null child.
        /// </summary>
        protected abstract GameObject LoadChildGo(GameObject parent);
    }
}
