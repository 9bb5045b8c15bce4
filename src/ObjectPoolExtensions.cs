/*
 * Lets prefab components call ObjectPool directly, as in prefab.Spawn(). The shorter overloads
 * fill in Vector3.zero for a missing position and Quaternion.identity for a missing rotation.
 */
using UnityEngine;

public static class ObjectPoolExtensions
{
	public static void CreatePool<T>(this T prefab) where T : Component
	{
		ObjectPool.CreatePool<T>(prefab);
	}
	public static T Spawn<T>(this T prefab, Vector3 position, Quaternion rotation) where T : Component
	{
		return ObjectPool.Spawn<T>(prefab, position, rotation);
	}
	public static T Spawn<T>(this T prefab, Vector3 position) where T : Component
	{
		return ObjectPool.Spawn<T>(prefab, position, Quaternion.identity);
	}
    public static T Spawn<T>(this T prefab) where T : Component
	{
		return ObjectPool.Spawn<T>(prefab, Vector3.zero, Quaternion.identity);
	}

    public static void Recycle<T>(this T obj) where T : Component
    {
        ObjectPool.Recycle<T>(obj);
    }

    /// <summary>
    /// Not an extension method, since the parameter lacks this; call it as
    /// ObjectPoolExtensions.Count(prefab).
    /// </summary>
    public static int Count<T>(T prefab) where T : Component
    {
        return ObjectPool.Count(prefab);
    }
}
