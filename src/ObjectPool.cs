using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps recycled copies of prefabs inactive and hands them out again on Spawn.
/// </summary>
public class ObjectPool
{
    private static Dictionary<Component, List<Component>> pooled = new Dictionary<Component, List<Component>>();
    private static Dictionary<Component, Component> spawned = new Dictionary<Component, Component>();

    public static void CreatePool<T>(T prefab) where T : Component
    {
        if (prefab != null && !pooled.ContainsKey(prefab)) {
            pooled[prefab] = new List<Component>();
        }
    }

    /// <summary>
    /// Reuses an inactive copy from the prefab's pool, or makes a new one (kept track of only when the prefab has a pool), then places and activates it.
    /// </summary>
    public static T Spawn<T>(T prefab, Vector3 position, Quaternion rotation) where T : Component
    {
        List<Component> list;
        pooled.TryGetValue(prefab, out list);
        T obj = null;
        while (obj == null && list != null && list.Count > 0) {
            obj = list[list.Count - 1] as T;
            list.RemoveAt(list.Count - 1);
        }
        if (obj == null) {
            obj = (T)Object.Instantiate(prefab, position, rotation);
        }
        obj.transform.position = position;
        obj.transform.rotation = rotation;
        if (list != null) {
            spawned[obj] = prefab;
        }
        obj.gameObject.SetActive(true);
        return obj;
    }

    /// <summary>
    /// Deactivates a spawned copy back into its pool; a copy from no pool is destroyed.
    /// </summary>
    public static void Recycle<T>(T obj) where T : Component
    {
        Component prefab;
        if (spawned.TryGetValue(obj, out prefab)) {
            spawned.Remove(obj);
            pooled[prefab].Add(obj);
            obj.gameObject.SetActive(false);
        }
        else {
            Object.Destroy(obj.gameObject);
        }
    }

    /// <summary>
    /// The number of inactive copies waiting in the prefab's pool.
    /// </summary>
    public static int Count<T>(T prefab) where T : Component
    {
        List<Component> list;
        return pooled.TryGetValue(prefab, out list) ? list.Count : 0;
    }
}
