/*
 * Plays one pooled visual-effect instance from Prefab under Parent. Play does nothing without a
 * prefab or while an instance runs, and Stop stops the instance and forgets it so that Play can
 * start again.
 */
using System;
using UnityEngine;

/// <summary>
/// An inspector-configured effect played from its prefab under Parent until stopped.
/// </summary>
[Serializable]
public class Effect
{
    public GameObject Prefab;
    public Transform Parent;

    [NonSerialized]
    private BaseVisualEffect instance;

    public bool Playing
    {
        get { return instance != null; }
    }

    public void Play()
    {
        if (Prefab == null || Playing)
        {
            return;
        }

        instance = PoolService.GetVisualEffect(Prefab, Parent, Vector3.zero);
    }

    public void Stop()
    {
        if (!Playing)
        {
            return;
        }

        instance.Stop();
        instance = null;
    }
}
