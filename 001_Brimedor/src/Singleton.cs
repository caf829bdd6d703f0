using UnityEngine;

/// <summary>
/// One shared instance of T. Instance is the registered one, else one found in the loaded scenes,
/// else a new GameObject named after T with the component added; test HasInstance() first to avoid
/// creating one. Awake registers the first instance and calls Initialize; OnDestroy calls Shutdown.
/// </summary>
public class Singleton<T> : BehaviourExt where T : class
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (!HasInstance())
            {
                instance = Object.FindObjectOfType(typeof(T)) as T;
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent(typeof(T)) as T;
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// True while a registered instance exists and has not been destroyed.
    /// </summary>
    public static bool HasInstance()
    {
        return instance as Object != null;
    }

    /// <summary>
    /// Registers the candidate unless a live instance is already registered.
    /// </summary>
    internal static void Register(T candidate)
    {
        if (!HasInstance())
        {
            instance = candidate;
        }
    }

    public override void Awake()
    {
        base.Awake();
        Register(this as T);
        Initialize();
    }

    protected virtual void Initialize()
    {
    }

    protected virtual void OnDestroy()
    {
        Shutdown();
    }

    protected virtual void Shutdown()
    {
    }
}
