/*
 * Pooled one-shot heal effect. Each time the object is enabled it plays an optional sound and all
 * its particle systems, and after timer seconds it hands itself back to the pool under its Prefab
 * key.
 */
using System.Collections.Generic;
using UnityEngine;

public class HealParticle : BehaviourExt
{
    [AudioAttribute()]
    [SerializeField]
    private string sound;

    [SerializeField]
    private List<ParticleSystem> systems;

    [SerializeField]
    private float timer;

    [System.NonSerialized]
    private GameObject prefab;

    public GameObject Prefab { get { return prefab; } set { prefab = value; } }
    private float playTime;

    public void OnEnable()
    {
        Play();
    }

    public void Play()
    {
        // The sound is skipped when no Sound service exists or no sound name is set.
        if(Brimedor.Sound.HasInstance() && !string.IsNullOrEmpty(sound))
            Brimedor.Sound.Instance.Play(sound);
        PlayParticles();
        playTime = Time.time;
    }

    /// <summary>
    /// The effect ends once timer seconds have passed since it played.
    /// </summary>
    public void LateUpdate()
    {
        if(Time.time >= playTime + timer)
        {
            Done();
        }
    }

    private void Done()
    {
        playTime = 0;
        // Prefab is the pool key, so it has to be assigned before the effect finishes.
        PoolService.Put(prefab, GameObject);
    }

    public void PlayParticles()
    {
        for(int i=0; i < systems.Count; i++)
        {
            ParticleSystem system = systems[i];

            if(system != null)
            {
                // Play(true) also starts child particle systems; null entries in the list are
                // ignored.
                system.Play(true);
            }
        }
    }
}
