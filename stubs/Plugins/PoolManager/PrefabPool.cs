// Stands in for the PathologicalGames pool manager's PrefabPool: the spawned and despawned
// instances of one prefab, and how many to make ahead of time.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class PrefabPool
    {
        public Transform prefab;

        /// <summary>Number of instances made ahead of time (despawned, ready to spawn).</summary>
        public int preloadAmount = 1;

        /// <summary>Number of frames the preload is spread over.</summary>
        public int preloadFrames = 1;

        internal SpawnPool spawnPool;

        internal readonly List<Transform> spawned = new List<Transform>();

        internal readonly List<Transform> despawned = new List<Transform>();

        public PrefabPool(Transform prefab)
        {
            this.prefab = prefab;
        }

        private Transform NewInstance()
        {
            GameObject go = (GameObject)Object.Instantiate(prefab.gameObject);
            go.transform.parent = spawnPool.transform;
            return go.transform;
        }

        internal Transform SpawnInstance()
        {
            Transform t;
            if (despawned.Count > 0)
            {
                t = despawned[despawned.Count - 1];
                despawned.RemoveAt(despawned.Count - 1);
            }
            else
            {
                t = NewInstance();
            }
            spawned.Add(t);
            t.gameObject.SetActive(true);
            return t;
        }

        internal void DespawnInstance(Transform t)
        {
            spawned.Remove(t);
            despawned.Add(t);
            t.gameObject.SetActive(false);
            t.parent = spawnPool.transform;
        }

        /// <summary>
        /// Makes up to preloadAmount / preloadFrames (at least one) more despawned instances while
        /// the pool holds fewer than preloadAmount.
        /// </summary>
        internal void PreloadStep()
        {
            int missing = preloadAmount - spawned.Count - despawned.Count;
            int perFrame = Mathf.Max(1, preloadAmount / Mathf.Max(1, preloadFrames));
            for (int i = 0; i < missing && i < perFrame; i++)
            {
                Transform t = NewInstance();
                t.gameObject.SetActive(false);
                despawned.Add(t);
            }
        }

        internal void DestroyInstances()
        {
            foreach (Transform t in spawned)
            {
                Object.Destroy(t.gameObject);
            }
            foreach (Transform t in despawned)
            {
                Object.Destroy(t.gameObject);
            }
            spawned.Clear();
            despawned.Clear();
        }
    }
}
