using UnityEngine;

/// <summary>
/// Plays the particle systems below it when enabled and goes back to the pool, under Prefab, once
/// none of them is alive.
/// </summary>
public class AutoPoolParticleSystem : MonoBehaviour
{
    private ParticleSystem[] systems;

    public GameObject Prefab { get; set; }

    public void OnEnable()
    {
        systems = GetComponentsInChildren<ParticleSystem>();
        foreach (var system in systems)
        {
            system.Play();
        }
    }

    public void LateUpdate()
    {
        foreach (var system in systems)
        {
            if (system != null && system.IsAlive())
            {
                return;
            }
        }
        PoolService.Put(Prefab, gameObject);
    }
}
