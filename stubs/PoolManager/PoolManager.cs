// Stand-in for PathologicalGames' PoolManager: named spawn pools that clone or reuse prefab instances.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
    }

    public class PrefabsDict
    {
        readonly Dictionary<string, Transform> byName = new Dictionary<string, Transform>();

        public Transform this[string prefabName]
        {
            get
            {
                Transform prefab;
                return byName.TryGetValue(prefabName, out prefab) ? prefab : null;
            }
        }

        public bool TryGetValue(string prefabName, out Transform prefab)
        {
            return byName.TryGetValue(prefabName, out prefab);
        }

        public void Add(Transform prefab)
        {
            byName[prefab.name] = prefab;
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = string.Empty;
        public PrefabsDict prefabs = new PrefabsDict();

        readonly List<KeyValuePair<Transform, Transform>> instances = new List<KeyValuePair<Transform, Transform>>();

        void Awake()
        {
            PoolManager.Pools[poolName] = this;
        }

        void OnDestroy()
        {
            SpawnPool registered;
            if (PoolManager.Pools.TryGetValue(poolName, out registered) && ReferenceEquals(registered, this))
            {
                PoolManager.Pools.Remove(poolName);
            }
        }

        public Transform Spawn(Transform prefab)
        {
            return Spawn(prefab, prefab.localPosition, prefab.localRotation);
        }

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            Transform instance = null;
            foreach (KeyValuePair<Transform, Transform> pair in instances)
            {
                // Any inactive instance of this prefab is reused, even one deactivated by other
                // code rather than by Despawn; PoolManager keeps its own spawned and despawned
                // lists and reuses only despawned instances.
                if (pair.Key == prefab && pair.Value != null && !pair.Value.gameObject.activeSelf)
                {
                    instance = pair.Value;
                    break;
                }
            }
            if (instance == null)
            {
                GameObject copy = (GameObject)Instantiate(prefab.gameObject);
                instance = copy.transform;
                instance.name = prefab.name;
                instance.parent = transform;
                instances.Add(new KeyValuePair<Transform, Transform>(prefab, instance));
            }
            instance.position = pos;
            instance.rotation = rot;
            instance.gameObject.SetActive(true);
            instance.gameObject.BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
            return instance;
        }

        public void Despawn(Transform instance)
        {
            instance.gameObject.BroadcastMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
            instance.gameObject.SetActive(false);
        }
    }
}
