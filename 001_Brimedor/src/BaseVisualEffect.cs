using UnityEngine;

/// <summary>
/// Base of pooled visual effects: Create gathers the particle systems and effect meshes below it
/// and restarts the meshes; Prefab is the prefab it is pooled under.
/// </summary>
public class BaseVisualEffect : BehaviourExt
{
    public bool Pooled = true;

    [SerializeField]
    protected GameObject prefab;

    protected ParticleSystem[] particleSystems;
    protected VisualEffectMesh[] effectMeshes;

    public GameObject Prefab
    {
        get { return prefab; }
        set { prefab = value; }
    }

    public virtual void Create()
    {
        particleSystems = GetComponentsInChildren<ParticleSystem>();
        effectMeshes = GetComponentsInChildren<VisualEffectMesh>();
        for (int i = 0; i < effectMeshes.Length; i++)
        {
            effectMeshes[i].Initialize();
        }
    }

    public virtual void Stop()
    {
    }
}
