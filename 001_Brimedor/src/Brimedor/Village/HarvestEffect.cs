/*
 * Runs a pooled particle burst that flies harvested resources to their icon. After Initialize
 * sizes the buffers and activates it, each LateUpdate lets particles move on their own for the
 * delay, then pulls them along a curve from where they were to the icon's current position. Each
 * particle that dies counts as one gain: it plays the gain sound and reports to the village or
 * mojo effect manager. When the system is no longer alive, the effect deactivates and returns its
 * GameObject to the pool under the resource's prefab.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;

namespace Brimedor.Village
{
    public class HarvestEffect : BehaviourExt
    {
        [SerializeField]
        private ParticleSystem particleSystem;

        [SerializeField]
        private AnimationCurve position;

        [SerializeField]
        private float delay;

        [NonSerialized]
        private bool isActivated;

        [SerializeField, Audio] string gainSound;

        public HarvestResource HarvestResource { get; set; }

        public bool Village { get; set; }

        private Vector3 TargetPosition { get { return HarvestResource.Icon.position; } }

        // Particles
        private Vector3[] currentVelocities;
        private ParticleSystem.Particle[] particles;
        private int previousNumParticlesAlive;

        public bool IsActivated
        {
            get { return isActivated; }
            private set { isActivated = value; }
        }

        public string GainSound
        {
            get { return gainSound; }
            set { gainSound = value; }
        }

        /// <summary>
        /// Must run before LateUpdate does anything, since it sets IsActivated; count caps the
        /// system's particles and sizes both buffers.
        /// </summary>
        public void Initialize(int count)
        {
            particleSystem.maxParticles = count;
            particles = new ParticleSystem.Particle[count];
            particleSystem.GetParticles(particles);
            currentVelocities = new Vector3[count];
            IsActivated = true;
        }

        [UsedImplicitly]
        public void LateUpdate()
        {
            if (!IsActivated) return;

            int numParticlesAlive = particleSystem.GetParticles(particles);
            for (int i = 0; i < numParticlesAlive; i++)
            {
                float startTime = particles[i].startLifetime;
                // Lifetime counts down from startLifetime, so the difference is the particle's
                // age.
                float timeLived = Mathf.Abs(startTime - particles[i].lifetime);

                if (timeLived < delay)
                    continue;

                // currentVelocities stores the position where the pull begins, not a velocity;
                // Vector3.zero marks a slot whose start isn't recorded yet.
                if (currentVelocities[i] == Vector3.zero)
                {
                    currentVelocities[i] = particles[i].position;
                }

                particles[i].velocity = Vector3.zero;
                // The curve input runs from 0 when the delay ends to 1 at the end of life:
                // startLifetime 2, delay 0.5 and age 1.25 give 0.75 / 1.5 = 0.5.
                particles[i].position = Vector3.Lerp(
                    currentVelocities[i],
                    TargetPosition,
                    position.Evaluate((timeLived - delay) / (startTime - delay)));
            }
            particleSystem.SetParticles(particles, numParticlesAlive);

            // A drop in the alive count since the last frame is treated as that many particles
            // arriving, and each one plays the sound and ends one effect.
            if (numParticlesAlive < previousNumParticlesAlive)
            {
                for (int i = previousNumParticlesAlive - numParticlesAlive, j = 0; j < i; j++)
                {

                    Singleton<Sound>.Instance.Play(GainSound);
                    if (Village) {
                        Singleton<HarvestingEffectManager>.Instance.EndEffect(this);

                    }
                    else {
                        Singleton<MojoEffectManager>.Instance.EndEffect(this);
                    }
                    
                }
            }

            previousNumParticlesAlive = numParticlesAlive;

            if (!particleSystem.IsAlive())
            {
                previousNumParticlesAlive = 0;
                IsActivated = false;
                PoolService.Put(HarvestResource.Prefab, GameObject);
            }
        }
    }
}
