/*
 * Drives the particle systems of a fire breath. Each LateUpdate removes particles whose x lies
 * beyond a cut-off, and while the ability has targets the cut-off is reset to infinity and any hit
 * effect is sent OnStopEffect. OnStopEffect stops all systems and forwards the stop to the hit
 * effect. After stopping, the object is destroyed through PoolService once not every system
 * reports alive.
 */
using UnityEngine;

public class FirebreathParticlesAnimation : PausableBehaviour
{
    public ParticleSystem[] Systems;
    private Ability ability;
    public GameObject Hit;
    private GameObject hit;
    private bool terminated;
    private float x = float.PositiveInfinity;
    
    public override void Awake()
    {
        base.Awake();
    }

    protected override void PausableUpdate()
    {
        if (ability != null && ability.LastTargets != null && ability.LastTargets.HasTarget)
        {
            bool show = false;
            x = float.PositiveInfinity;
            Unit unit = ability.LastTargets.Units[ability.LastTargets.UnitCount - 1];
            if (show)
            {
                if (!hit)
                {
                    hit = PoolService.Instantiate(Hit) as GameObject;
                }
                Vector3 position = new Vector3(x, unit.Position.y);
                position.z = transform.position.z;
                hit.transform.position = position;
            }
            else if (hit)
            {
                hit.BroadcastMessage("OnStopEffect");
            }
        }
        if (terminated)
        {
            bool anyAlive = true;
            for (int i = 0; i < Systems.Length; i++)
            {
                anyAlive &= Systems[i].IsAlive();
            }
            if (!anyAlive)
            {
                PoolService.Destroy(gameObject);
            }
        }
    }

    private void LateUpdate()
    {
        for (int i = 0; i < Systems.Length; i++)
        {
            ParticleSystem system = Systems[i];
            // A fresh array sized to the current count is read, edited and written back; a
            // lifetime below zero ends that particle when it is written back.
            ParticleSystem.Particle[] particles = new ParticleSystem.Particle[system.particleCount]; 
            system.GetParticles(particles);
            for (int j = 0; j < particles.Length; j++)
            {
                ParticleSystem.Particle particle = particles[j];
                // While x is infinity, no particle is cut.
                if (particle.position.x > x)
                {
                    particle.lifetime = -1;
                }
                particles[j] = particle;
            }
            system.SetParticles(particles, particles.Length);
        }
    }
    
    private void OnStopEffect()
    {
        // The guard keeps repeated stop messages from re-stopping the systems or resending to the
        // hit effect.
        if (terminated)
        {
            return;
        }
        terminated = true;
        for (int i = 0; i < Systems.Length; i++)
        {
            Systems[i].Stop(false);
        }
        if (hit)
        {
            hit.BroadcastMessage("OnStopEffect");
        }
    }

    public void SetAbility(Ability ability)
    {
        this.ability = ability;
    }
}
