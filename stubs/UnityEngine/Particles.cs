// Stands in for the engine's UnityEngine.ParticleSystem as state (playing, paused, time, start size);
// no particles are made. Calls "with children" reach the particle systems below it.
using System;

namespace UnityEngine
{
    public enum ParticleSystemSimulationSpace
    {
        Local = 0
    }

    public sealed class ParticleSystem : Component
    {
        bool m_playing;
        bool m_paused;
        float m_time;

        public float startSize { get; set; } = 1f;

        public ParticleSystemSimulationSpace simulationSpace { get; set; }

        public bool isPlaying
        {
            get { return m_playing && !m_paused; }
        }

        public bool isPaused
        {
            get { return m_paused; }
        }

        public void Play()
        {
            Play(true);
        }

        public void Play(bool withChildren)
        {
            Each(withChildren, p =>
            {
                p.m_playing = true;
                p.m_paused = false;
            });
        }

        public void Stop()
        {
            Stop(true);
        }

        public void Stop(bool withChildren)
        {
            Each(withChildren, p =>
            {
                p.m_playing = false;
                p.m_paused = false;
            });
        }

        public void Pause(bool withChildren)
        {
            Each(withChildren, p =>
            {
                if (p.m_playing)
                {
                    p.m_paused = true;
                }
            });
        }

        public void Clear()
        {
            Clear(true);
        }

        public void Clear(bool withChildren)
        {
            Each(withChildren, p => p.m_time = 0f);
        }

        // Fast-forwards by t seconds and leaves the system paused, as in the engine.
        public void Simulate(float t)
        {
            Each(true, p =>
            {
                // Time adds up across calls here, while the engine's Simulate restarts the system
                // by default before fast-forwarding t seconds.
                p.m_time += t;
                p.m_playing = true;
                p.m_paused = true;
            });
        }

        void Each(bool withChildren, Action<ParticleSystem> action)
        {
            if (!withChildren)
            {
                action(this);
                return;
            }
            foreach (ParticleSystem p in gameObject.GetComponentsInChildren<ParticleSystem>(true))
            {
                action(p);
            }
        }
    }
}
