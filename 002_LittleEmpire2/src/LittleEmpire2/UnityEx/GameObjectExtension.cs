/*
 * Extension helpers for walking and editing a GameObject's hierarchy: listing and destroying
 * children, and setting layers down a whole subtree.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace LittleEmpire2.UnityEx
{
    public static class GameObjectExtension
    {
        /// <summary>
        /// Returns direct children only; grandchildren are not included.
        /// </summary>
        public static List<GameObject> GetAllChildren(this GameObject gameObject)
        {
            List<GameObject> vList = new List<GameObject>();
            foreach (Transform childTransform in gameObject.transform)
            {
                vList.Add(childTransform.gameObject);
            }
            return vList;
        }

        public static void RemoveAllChildren(this GameObject gameObject)
        {
            // Children are copied to a list first, so destroying them does not change the
            // transform being enumerated.
            gameObject.GetAllChildren().ForEach(a => GameObject.DestroyImmediate(a));
        }

        public static void RemoveChildrenWithComponent<T>(this GameObject gameObject) where T : Component
        {
            // GetComponentsInChildren also covers this object itself. The null check skips
            // components already destroyed along with an ancestor removed earlier in the loop.
            gameObject.GetComponentsInChildren<T>().ToList().ForEach(a => { if (a != null) GameObject.DestroyImmediate(a.gameObject); });
        }

        public static void SetLayerRecursively(this GameObject go, int layerNumber)
        {
            go.layer = layerNumber;

            foreach (Transform trans in go.transform)
            {
                trans.gameObject.SetLayerRecursively(layerNumber);
            }
        }

        public static void SetLayerRecursively(this GameObject go, int newLayer, int oldLayer)
        {
            // Only objects currently on oldLayer change, but the walk still visits every child.
            if (go.layer == oldLayer)
            {
                go.layer = newLayer;
            }

            foreach (Transform trans in go.transform)
            {
                trans.gameObject.SetLayerRecursively(newLayer, oldLayer);
            }
        }
    }
}
