// Stands in for the PathologicalGames pool manager's PoolManager and its pool table: named
// SpawnPools, each on a GameObject of its own.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        private readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        /// <summary>
        /// A new pool on a new GameObject named poolName + "Pool"; it replaces a pool of the same
        /// name in the table.
        /// </summary>
        public SpawnPool Create(string poolName)
        {
            GameObject owner = new GameObject(poolName + "Pool");
            SpawnPool pool = owner.AddComponent<SpawnPool>();
            pool.poolName = poolName;
            pools[poolName] = pool;
            return pool;
        }

        /// <summary>
        /// Destroys every instance of the named pool and forgets its prefabs; the pool itself stays.
        /// </summary>
        public void ClearPool(string poolName)
        {
            SpawnPool pool;
            if (pools.TryGetValue(poolName, out pool) && pool != null)
            {
                pool.Clear();
            }
        }
    }
}
