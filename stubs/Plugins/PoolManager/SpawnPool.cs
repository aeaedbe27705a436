// Stands in for the PathologicalGames pool manager's SpawnPool: instances of prefabs kept under the
// pool's GameObject, activated on Spawn and deactivated on Despawn instead of created and destroyed.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        public string poolName;

        private bool keepOnLoad;

        /// <summary>Prefabs by name.</summary>
        public Dictionary<string, Transform> prefabs { get; } = new Dictionary<string, Transform>();

        /// <summary>Prefab pools by prefab name.</summary>
        public Dictionary<string, PrefabPool> prefabPools { get; } = new Dictionary<string, PrefabPool>();

        /// <summary>When set, the pool and its instances survive scene loads.</summary>
        public bool dontDestroyOnLoad
        {
            get { return keepOnLoad; }
            set
            {
                keepOnLoad = value;
                if (value)
                {
                    DontDestroyOnLoad(gameObject);
                }
            }
        }

        /// <summary>
        /// Adds a pool for prefabPool.prefab, known by the prefab's name; its preload starts now and
        /// is spread over preloadFrames frames.
        /// </summary>
        public void CreatePrefabPool(PrefabPool prefabPool)
        {
            string name = prefabPool.prefab.name;
            if (prefabPools.ContainsKey(name))
            {
                Debug.LogWarning("SpawnPool " + poolName + ": a prefab pool for " + name + " already exists");
                return;
            }
            prefabPool.spawnPool = this;
            prefabPools.Add(name, prefabPool);
            prefabs.Add(name, prefabPool.prefab);
            prefabPool.PreloadStep();
        }

        /// <summary>
        /// An active instance of the named prefab: a despawned one when there is one, else a new one.
        /// </summary>
        public Transform Spawn(string prefabName)
        {
            return prefabPools[prefabName].SpawnInstance();
        }

        public void Despawn(Transform instance)
        {
            foreach (PrefabPool pool in prefabPools.Values)
            {
                if (pool.spawned.Contains(instance))
                {
                    pool.DespawnInstance(instance);
                    return;
                }
            }
            Debug.LogWarning("SpawnPool " + poolName + ": " + instance.name + " was not spawned by this pool");
        }

        public bool IsSpawned(Transform instance)
        {
            foreach (PrefabPool pool in prefabPools.Values)
            {
                if (pool.spawned.Contains(instance))
                {
                    return true;
                }
            }
            return false;
        }

        private void Update()
        {
            foreach (PrefabPool pool in prefabPools.Values)
            {
                pool.PreloadStep();
            }
        }

        internal void Clear()
        {
            foreach (PrefabPool pool in prefabPools.Values)
            {
                pool.DestroyInstances();
            }
            prefabPools.Clear();
            prefabs.Clear();
        }
    }
}
