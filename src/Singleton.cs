/*
 * Keeps one component of type T in a static field shared by all callers. The field is filled on
 * demand from SceneUtils.FindObjectOfType and, only when the caller asks, by creating a new
 * GameObject that carries T.
 */
using UnityEngine;

[AddComponentMenu("Core/Singleton")]
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T GetSingleton(bool createIfNotExist = false)
    {
        // Unity's bool conversion treats destroyed objects as false, so a destroyed cached
        // instance also triggers a fresh lookup.
        if (!Singleton<T>._instance)
        {
            Singleton<T>._instance = SceneUtils.FindObjectOfType<T>();
        }
        if (!Singleton<T>._instance && createIfNotExist)
        {
            System.Type type = typeof(T);
            // The component is added through the GameObject constructor and then read back into
            // the cache.
            GameObject gameObject = new GameObject("Singleton" + type.Name, new System.Type[]
            {
                typeof(T)
            });
            Singleton<T>._instance = gameObject.GetComponent<T>();
        }
        return Singleton<T>._instance;
    }

    /// <summary>
    /// The live instance, or null when there is none; the same as GetSingleton(false).
    /// </summary>
    public static T Instance
    {
        get { return GetSingleton(false); }
    }
}
