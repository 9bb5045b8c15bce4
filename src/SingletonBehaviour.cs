using UnityEngine;

/// <summary>
/// MonoBehaviour base for the scene's single managers. Instance keeps the one found in the scene,
/// or makes one on a new GameObject, like the other Instance getters.
/// </summary>
public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(T)) as T;
                if (instance == null) { instance = new GameObject(typeof(T).Name).AddComponent<T>(); }
            }
            return instance;
        }
    }
}
