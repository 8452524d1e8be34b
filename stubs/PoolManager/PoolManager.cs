// Stand-in for PoolManager (not the real library): named pools, made on first use and kept across scenes,
// that spawn prefab instances from Resources (a blank placeholder object when there is none) and keep
// despawned instances for reuse.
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
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string poolName]
        {
            get
            {
                if (!pools.TryGetValue(poolName, out SpawnPool pool) || !pool)
                {
                    var go = new GameObject(poolName);
                    Object.DontDestroyOnLoad(go);
                    pool = go.AddComponent<SpawnPool>();
                    pool.poolName = poolName;
                    pools[poolName] = pool;
                }
                return pool;
            }
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName;
        readonly Dictionary<string, List<Transform>> despawned = new Dictionary<string, List<Transform>>();
        readonly Dictionary<Transform, string> prefabOf = new Dictionary<Transform, string>();

        public Transform Spawn(string prefabName) => Spawn(prefabName, transform);

        // Reuses a despawned instance that still exists (one destroyed with a scene is dropped), else makes one.
        public Transform Spawn(string prefabName, Transform parent)
        {
            Transform instance = null;
            if (despawned.TryGetValue(prefabName, out List<Transform> free))
            {
                while (!instance && free.Count > 0)
                {
                    instance = free[free.Count - 1];
                    free.RemoveAt(free.Count - 1);
                }
            }
            if (!instance)
            {
                GameObject prefab = Resources.Load<GameObject>(prefabName);
                GameObject go = prefab ? Instantiate(prefab) : new GameObject(prefabName);
                instance = go.transform;
                prefabOf[instance] = prefabName;
            }
            instance.SetParent(parent);
            instance.gameObject.SetActive(true);
            return instance;
        }

        // Deactivates the instance and moves it back under the pool, where it waits for the next Spawn.
        public void Despawn(Transform instance)
        {
            string prefabName = prefabOf[instance];
            if (!despawned.TryGetValue(prefabName, out List<Transform> free))
                despawned[prefabName] = free = new List<Transform>();
            instance.gameObject.SetActive(false);
            instance.SetParent(transform);
            if (!free.Contains(instance))
                free.Add(instance);
        }
    }
}
