/// <summary>
/// Pausable behaviour with one shared instance, found and created as Singleton does.
/// </summary>
public class PausableSingleton<T> : PausableBehaviour where T : class
{
    public static T Instance { get { return Singleton<T>.Instance; } }

    public static bool HasInstance()
    {
        return Singleton<T>.HasInstance();
    }

    public override void Awake()
    {
        base.Awake();
        Singleton<T>.Register(this as T);
        Initialize();
    }

    protected virtual void Initialize()
    {
    }
}
