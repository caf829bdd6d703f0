/*
 * Plays its particle systems on Create. If it has any particle systems or effect meshes, it waits
 * until all are dead, then returns to the pool or destroys its GameObject. Stop halts both
 * particles and meshes; StopAnimation calls it with no arguments.
 */
using System.Collections;
using JetBrains.Annotations;
using UnityEngine;

public class VisualEffect : BaseVisualEffect
{
  private const float PollDelay = 1f;

  public override void Create()
  {
    base.Create();
    Play();
    if (particleSystems != null && particleSystems.Length > 0 || effectMeshes != null && effectMeshes.Length > 0)
    {
      StartCoroutine(WaitUntilAllEffectsDead());
    }
  }

  public void Play()
  {
    for (int i = 0; i < particleSystems.Length; i++)
    {
      ParticleSystem particleSystem = particleSystems[i];
      if (particleSystem != null)
      {
        particleSystem.Play(true);
      }
    }
  }

  [UsedImplicitly]
  private void StopAnimation()
  {
    Stop();
  }

  public override void Stop()
  {
    base.Stop();
    for (int i = 0; i < particleSystems.Length; i++)
    {
      ParticleSystem particleSystem = particleSystems[i];
      if (particleSystem != null)
      {
        particleSystem.Stop(true);
      }
    }

    for (int i = 0; i < effectMeshes.Length; i++)
    {
      VisualEffectMesh effectMesh = effectMeshes[i];
      if (effectMesh != null)
      {
        effectMesh.Stop();
      }
    }
  }

  private IEnumerator WaitUntilAllEffectsDead()
  {
    // One frame passes first, then the check runs every PollDelay seconds, so cleanup happens at
    // least about a second after Create.
    yield return null;

    bool alive = true;
    while (alive)
    {
      yield return new WaitForSeconds(PollDelay);
      // The non-short-circuit | evaluates both checks on each poll; the loop ends only when no
      // particle system and no mesh reports alive.
      alive = ParticleSystemsAlive() | MeshesAlive();
    }

    // A pooled effect goes back to the pool only when its prefab is set; otherwise an error is
    // logged.
    if (Pooled)
    {
      if (prefab == null)
      {
        Log.ErrorNullRef("VisualEffect", "prefab in " + this, this);
      }
      else
      {
        PoolService.PutVisual(this);
      }
    }
    else
    {
      Object.Destroy(gameObject);
    }
  }

  private bool ParticleSystemsAlive()
  {
    for (int i = 0; i < particleSystems.Length; i++)
    {
      if (particleSystems[i] && particleSystems[i].IsAlive())
      {
        return true;
      }
    }

    return false;
  }

  private bool MeshesAlive()
  {
    for (int i = 0; i < effectMeshes.Length; i++)
    {
      VisualEffectMesh effectMesh = effectMeshes[i];
      if (effectMesh && effectMesh.IsAlive)
      {
        return true;
      }
    }

    return false;
  }
}
