// Stand-in for PoolManager (PathologicalGames): named pools of prefab instances. Spawn reuses a
// despawned instance of the prefab or makes a new one under the pool; Despawn deactivates it and
// puts it back under the pool where it stands.
using System.Collections.Generic;
using System.Linq;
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
        public SpawnPool this[string name]
        {
            get
            {
                SpawnPool p;
                if (pools.TryGetValue(name, out p) && p != null) return p;
                throw new KeyNotFoundException("A SpawnPool with the name '" + name + "' not found.");
            }
        }
        public bool ContainsKey(string name) { SpawnPool p; return pools.TryGetValue(name, out p) && p != null; }
        public bool TryGetValue(string name, out SpawnPool pool) { return pools.TryGetValue(name, out pool) && pool != null; }
        internal void Add(SpawnPool p) { pools[p.poolName] = p; }
        internal void Remove(SpawnPool p) { SpawnPool q; if (pools.TryGetValue(p.poolName, out q) && ReferenceEquals(q, p)) pools.Remove(p.poolName); }
    }

    public class PrefabPool
    {
        public Transform prefab;
        internal readonly List<Transform> spawned = new List<Transform>(), despawned = new List<Transform>();
        public PrefabPool(Transform prefab) { this.prefab = prefab; }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        public bool dontDestroyOnLoad;
        public readonly Dictionary<string, PrefabPool> prefabPools = new Dictionary<string, PrefabPool>();
        int made;

        void Awake()
        {
            if (dontDestroyOnLoad) DontDestroyOnLoad(gameObject);
            if (string.IsNullOrEmpty(poolName)) poolName = gameObject.name;
            PoolManager.Pools.Add(this);
        }
        void OnDestroy() { PoolManager.Pools.Remove(this); }

        /// <summary>Adds a prefab to the pool (what the pool's inspector list holds).</summary>
        public PrefabPool CreatePrefabPool(Transform prefab)
        {
            prefab.gameObject.isPrefab = true;
            var pp = new PrefabPool(prefab);
            prefabPools[prefab.name] = pp;
            return pp;
        }

        public Transform Spawn(string prefabName) { return Spawn(prefabName, transform); }
        public Transform Spawn(string prefabName, bool worldPositionStays) { return Spawn(prefabName, transform); }
        public Transform Spawn(string prefabName, Transform parent)
        {
            PrefabPool pp;
            if (!prefabPools.TryGetValue(prefabName, out pp))
            {
                Debug.LogError("SpawnPool " + poolName + ": prefab '" + prefabName + "' not found");
                return null;
            }
            pp.despawned.RemoveAll(t => t == null);
            Transform inst;
            if (pp.despawned.Count > 0)
            {
                inst = pp.despawned[0];
                pp.despawned.RemoveAt(0);
                if (inst.parent != parent) inst.SetParent(parent, false);
            }
            else
            {
                inst = Instantiate(pp.prefab, parent, false);
                inst.name = prefabName + (++made).ToString("#000");
            }
            pp.spawned.Add(inst);
            inst.localPosition = pp.prefab.localPosition;
            inst.localRotation = pp.prefab.localRotation;
            inst.localScale = pp.prefab.localScale;
            inst.gameObject.SetActive(true);
            inst.gameObject.BroadcastMessage("OnSpawned", this);
            return inst;
        }
        /// <summary>
        /// A prefab never added through CreatePrefabPool gives an error log and null here, where
        /// PoolManager makes a new PrefabPool for it and spawns it.
        /// </summary>
        public Transform Spawn(Transform prefab) { return Spawn(prefab.name); }
        public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
        {
            Transform t = Spawn(prefabName);
            if (t != null) { t.position = pos; t.rotation = rot; }
            return t;
        }

        public bool IsSpawned(Transform instance) { return instance != null && prefabPools.Values.Any(p => p.spawned.Contains(instance)); }

        public void Despawn(Transform instance)
        {
            PrefabPool pp = prefabPools.Values.FirstOrDefault(p => p.spawned.Contains(instance));
            if (pp == null) { Debug.LogError("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " wasn't spawned from this pool"); return; }
            pp.spawned.Remove(instance);
            instance.gameObject.BroadcastMessage("OnDespawned", this);
            instance.gameObject.SetActive(false);
            if (instance.parent != transform) instance.SetParent(transform);
            pp.despawned.Add(instance);
        }
        public void Despawn(Transform instance, float seconds) { StartCoroutine(DespawnLater(instance, seconds)); }
        System.Collections.IEnumerator DespawnLater(Transform instance, float seconds) { yield return new WaitForSeconds(seconds); if (IsSpawned(instance)) Despawn(instance); }
        public void DespawnAll() { foreach (var p in prefabPools.Values) foreach (var t in p.spawned.ToArray()) Despawn(t); }
    }
}
