/*
 * Spawns a pooled particle prefab as a child of this object, plays every particle system inside
 * it, and returns the instance to the pool once any of those systems has finished. Init fills the
 * shared systemRoot and systems fields. Awake and OnEnable call Init only while either field is
 * null. After a pool return, the next enable spawns a fresh instance; an enable while the instance
 * is still held just restarts playback.
 */
using UnityEngine;

public class AutoPlayParticlesPrefab : MonoBehaviour
{
    private GameObject systemRoot;
    private ParticleSystem[] systems;

    [SerializeField]
    private GameObject prefab;

    public void Init()
    {
        Log.ErrorIf("Common", prefab == null, ErrorCode.MissingPrefab, "No particle prefabs was initialised");
        // Nothing is spawned without a prefab, a live pool or a parent transform; the fields stay
        // null so a later Awake or OnEnable tries again.
        if (prefab == null || !PoolService.HasInstance() || transform == null || transform.parent == null)
        {
            return;
        }

        systemRoot = PoolService.Get(prefab, transform);
        systemRoot.transform.parent = this.transform;
        systems = systemRoot.GetComponentsInChildren<ParticleSystem>();
        PlaySystems();

        Log.ErrorIf("Common", systems == null || systems.Length == 0, ErrorCode.MissingParticleSystem, "Particle system prefab did not contain a particle system");
    }

    public void Awake()
    {
        if (systemRoot == null || systems == null)
        {
            Init();
        }
    }

    public void OnEnable()
    {
        if (systemRoot == null || systems == null)
        {
            Init();
        }
        else
        {
            PlaySystems();
        }
    }

    public void OnDisable()
    {
        if (systems != null && systems.Length > 0)
        {
            StopSystems();
        }
    }

    public void PlaySystems()
    {
        foreach (var system in systems)
        {
            system.Play();
        }
    }

    public void StopSystems(bool alsoPoolAndDisable = false)
    {
        if (systems == null || systemRoot == null)
            return;

        foreach (var system in systems)
        {
            system.Stop();
        }

        if (alsoPoolAndDisable)
        {
            PoolService.Put(prefab, systemRoot);
            systems = null;
            systemRoot = null;
        }
    }

    public void LateUpdate()
    {
        if (systems == null || systemRoot == null)
            return;

        var shouldDestroy = false;
        // An instance with no particle systems is treated the same as one whose systems have all
        // died.
        if (systems.Length == 0) 
            shouldDestroy = true;

        foreach (var system in systems)
        {
            if (!system.IsAlive()) 
                shouldDestroy = true;
        }

        // One dead system ends the whole effect: every system stops, the instance goes back to the
        // pool and both fields are cleared.
        if (shouldDestroy) StopSystems(true);
    }
}
