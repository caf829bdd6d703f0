// Stand-in for UnityEngine.ParticleSystem (Unity engine): simulated, not drawn. While playing it emits emissionRate
// particles a second (up to maxParticles) for duration seconds (again and again when loop); each moves at
// startSpeed along the system's up and lives startLifetime seconds. The simulation catches up with Time.time
// whenever the system is used.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public float lifetime { get; set; }
            public float startLifetime { get; set; }
        }

        readonly List<Particle> m_Particles = new List<Particle>();
        float m_Clock = -1f;
        float m_Time;
        float m_Emitted;
        bool m_Emitting;

        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public float startLifetime { get; set; } = 5f;
        public float startSpeed { get; set; } = 5f;
        public float emissionRate { get; set; } = 10f;
        public int maxParticles { get; set; } = 1000;

        public bool isPlaying { get { Simulate(); return m_Emitting; } }
        public int particleCount { get { Simulate(); return m_Particles.Count; } }

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            foreach (var ps in Family(withChildren))
            {
                ps.Simulate();
                if (ps.m_Emitting) continue;
                ps.m_Emitting = true;
                ps.m_Time = 0f;
                ps.m_Emitted = 0f;
            }
        }

        public void Stop() { Stop(true); }

        // Stops emitting; the particles already out live on.
        public void Stop(bool withChildren)
        {
            foreach (var ps in Family(withChildren)) { ps.Simulate(); ps.m_Emitting = false; }
        }

        /// <summary>
        /// Clears only this system, whereas Unity's Clear() also clears the child systems by
        /// default.
        /// </summary>
        public void Clear() { m_Particles.Clear(); }

        public bool IsAlive() { return IsAlive(true); }

        public bool IsAlive(bool withChildren)
        {
            foreach (var ps in Family(withChildren))
                if (ps.isPlaying || ps.particleCount > 0) return true;
            return false;
        }

        public int GetParticles(Particle[] particles)
        {
            Simulate();
            var n = Math.Min(particles.Length, m_Particles.Count);
            m_Particles.CopyTo(0, particles, 0, n);
            return n;
        }

        public void SetParticles(Particle[] particles, int size)
        {
            Simulate();
            m_Particles.Clear();
            for (var i = 0; i < size && i < particles.Length; i++) m_Particles.Add(particles[i]);
        }

        IEnumerable<ParticleSystem> Family(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }

        void Simulate()
        {
            var now = Time.time;
            if (m_Clock < 0f) m_Clock = now;
            var dt = now - m_Clock;
            m_Clock = now;
            if (dt <= 0f) return;
            for (var i = m_Particles.Count - 1; i >= 0; i--)
            {
                var p = m_Particles[i];
                p.lifetime -= dt;
                p.position += p.velocity * dt;
                if (p.lifetime <= 0f) m_Particles.RemoveAt(i);
                else m_Particles[i] = p;
            }
            if (!m_Emitting) return;
            var emitTime = dt;
            m_Time += dt;
            if (!loop && m_Time >= duration)
            {
                emitTime -= m_Time - duration;
                m_Emitting = false;
            }
            m_Emitted += emissionRate * emitTime;
            for (; m_Emitted >= 1f; m_Emitted -= 1f)
                if (m_Particles.Count < maxParticles)
                    m_Particles.Add(new Particle { position = transform.position, velocity = transform.up * startSpeed, lifetime = startLifetime, startLifetime = startLifetime });
        }
    }
}
