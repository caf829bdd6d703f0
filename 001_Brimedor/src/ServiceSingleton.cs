/*
 * Singleton base whose Start coroutine orders a service's startup. If an enabled ServiceSelector
 * exists, the service registers with it and waits until something sets IsReady; it then waits
 * until GameProgress exists and reports Loaded, and only then runs the overridable
 * InitializeService and sets Initialized.
 */
using System.Collections;
using JetBrains.Annotations;

public class ServiceSingleton<T> : Singleton<T>, IService
	where T : class
{
	[System.NonSerialized] private bool isReady;
	[System.NonSerialized] private bool initialized;

	public bool IsReady { get { return isReady; } set { isReady = value; } }

	public bool Initialized
	{
		set
		{
			initialized = value;
		}
		get
		{
			return initialized;
		}
	}

	[UsedImplicitly]
	public virtual IEnumerator Start()
	{
		if (Singleton<ServiceSelector>.HasInstance() && Singleton<ServiceSelector>.Instance.enabled)
		{
			Singleton<ServiceSelector>.Instance.AddService(this);
			while (!IsReady)
			{
				yield return null;
			}
		}

		while (!Singleton<GameProgress>.HasInstance() || !Singleton<GameProgress>.Instance.Loaded)
		{
			yield return null;
		}

		InitializeService();
		Initialized = true;
	}

	protected virtual void InitializeService()
	{
	}

	string IService.Name
	{
		get { return Name; }
	}
}
