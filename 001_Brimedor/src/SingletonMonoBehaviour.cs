using UnityEngine;

/// <summary>
/// A plain MonoBehaviour reached through the same registry as Singleton: Awake registers it.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : class
{
    public static T Instance { get { return Singleton<T>.Instance; } }

    public static bool HasInstance()
    {
        return Singleton<T>.HasInstance();
    }

    protected virtual void Awake()
    {
        Singleton<T>.Register(this as T);
    }
}
