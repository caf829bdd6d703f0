/*
 * After each frame's update, copies the live particles of every listed system and gives those
 * whose x lies past Block's x a lifetime of -1 so they end. It then writes the whole array back.
 */
using JetBrains.Annotations;
using UnityEngine;
public class ParticleSystemDebug : MonoBehaviour
{
    public ParticleSystem[] Systems;
    public Transform Block;

    private void LateUpdate()
    {
        foreach (var ps in Systems)
        {
            var particles = new ParticleSystem.Particle[ps.particleCount];
            ps.GetParticles(particles);

            for (int i = 0; i < particles.Length; i++)
            {
                var particle = particles[i];
                if (particle.position.x > Block.position.x)
                {
                    particle.lifetime = -1f;
                }

                particles[i] = particle;
            }

            ps.SetParticles(particles, particles.Length);
        }
    }

    /// <summary>
    /// Unity calls this when the component is added or reset in the editor; it fills Systems from
    /// this object and its children.
    /// </summary>
    private void Reset()
    {
        Systems = GetComponentsInChildren<ParticleSystem>();
    }
}
