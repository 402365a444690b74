// Stand-in for PoolManager (PathologicalGames): SpawnPool components that register under their poolName on Awake,
// PoolManager.Pools to find, create-watch and destroy them; Spawn reuses despawned instances of a prefab or
// instantiates a new one, Despawn (now or after a delay) deactivates it; OnSpawned/OnDespawned messages are sent.
using System.Collections;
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
        public delegate void OnCreatedDelegate(SpawnPool pool);

        private readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();
        private readonly Dictionary<string, OnCreatedDelegate> onCreated = new Dictionary<string, OnCreatedDelegate>();

        public SpawnPool this[string poolName]
        {
            get
            {
                if (pools.TryGetValue(poolName, out var pool)) return pool;
                throw new KeyNotFoundException("A Pool with the name '" + poolName + "' not found.");
            }
        }

        /// <summary>Calls the delegate when a pool with that name is created.</summary>
        public void AddOnCreatedDelegate(string poolName, OnCreatedDelegate createdDelegate)
        {
            onCreated[poolName] = onCreated.TryGetValue(poolName, out var d) ? d + createdDelegate : createdDelegate;
        }

        internal void Add(SpawnPool pool)
        {
            if (pools.ContainsKey(pool.poolName))
            {
                Debug.LogError("A pool with the name " + pool.poolName + " already exists.");
                return;
            }
            pools.Add(pool.poolName, pool);
            if (onCreated.TryGetValue(pool.poolName, out var d)) d(pool);
        }

        internal void Remove(SpawnPool pool)
        {
            if (pools.TryGetValue(pool.poolName, out var p) && ReferenceEquals(p, pool)) pools.Remove(pool.poolName);
        }

        /// <summary>Destroys the pool's GameObject (and so its instances); false when there is no such pool.</summary>
        public bool Destroy(string poolName)
        {
            if (!pools.TryGetValue(poolName, out var pool)) return false;
            pools.Remove(poolName);
            Object.Destroy(pool.gameObject);
            return true;
        }

        public void DestroyAll()
        {
            foreach (var pool in new List<SpawnPool>(pools.Values)) Object.Destroy(pool.gameObject);
            pools.Clear();
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";

        private readonly Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>();
        private readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
        private readonly List<Transform> spawned = new List<Transform>();

        private void Awake()
        {
            if (string.IsNullOrEmpty(poolName)) poolName = gameObject.name.Replace("Pool", "").Replace("(Clone)", "");
            PoolManager.Pools.Add(this);
        }

        private void OnDestroy() => PoolManager.Pools.Remove(this);

        public T Spawn<T>(T prefab) where T : Component => Spawn(prefab, prefab.transform.position, prefab.transform.rotation);

        /// <summary>Takes a despawned instance of the prefab, or makes a new copy, and activates it under the pool.</summary>
        public T Spawn<T>(T prefab, Vector3 pos, Quaternion rot) where T : Component
        {
            Transform prefabT = prefab.transform;
            if (!despawned.TryGetValue(prefabT, out var free)) despawned[prefabT] = free = new List<Transform>();
            free.RemoveAll(t => t == null);
            Transform inst;
            if (free.Count > 0)
            {
                inst = free[0];
                free.RemoveAt(0);
            }
            else
            {
                GameObject copy = Object.Instantiate(prefabT.gameObject);
                copy.name = prefabT.gameObject.name + (prefabOf.Count + 1).ToString("000");
                inst = copy.transform;
                prefabOf[inst] = prefabT;
            }
            inst.SetParent(transform, false);
            inst.position = pos;
            inst.rotation = rot;
            spawned.Add(inst);
            inst.gameObject.SetActive(true);
            inst.gameObject.SendMessage("OnSpawned", this);
            return inst.GetComponent<T>();
        }

        /// <summary>Deactivates the instance and keeps it for the next Spawn of its prefab.</summary>
        public void Despawn(Transform instance)
        {
            if (!spawned.Remove(instance))
            {
                Debug.LogError(instance.name + " is not spawned by the pool " + poolName + ".");
                return;
            }
            instance.gameObject.SendMessage("OnDespawned", this);
            instance.gameObject.SetActive(false);
            despawned[prefabOf[instance]].Add(instance);
        }

        /// <summary>Despawns after that much game time, if it is still spawned then.</summary>
        public void Despawn(Transform instance, float seconds) => StartCoroutine(DespawnLater(instance, seconds));

        private IEnumerator DespawnLater(Transform instance, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            if (instance != null && spawned.Contains(instance)) Despawn(instance);
        }
    }
}
