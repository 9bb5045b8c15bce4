/*
 * Gives each type T one shared instance that is created on demand. The first read of Instance
 * builds it with new T(), and later reads return the same object.
 */
using UnityEngine;
public class SingletonClass<T> where T : class, new()
{
    private static T instance;

    /// <summary>
    /// Static for each T. Once OnDestroy is called on any SingletonClass&lt;T&gt; object, Instance
    /// returns null for that T from then on, even if an instance exists.
    /// </summary>
    private static bool applicationIsQuitting = false;
    public static T Instance
    {
        get
        {
            if (applicationIsQuitting)
            {
                return null;
            }

            if (instance == null)
            {
                instance = new T();
                if (instance == null)
                {
                    Debug.LogError("create T error");
                }
            }
            return instance;
        }
    }

    public void OnDestroy()
    {
        applicationIsQuitting = true;
    }
}
