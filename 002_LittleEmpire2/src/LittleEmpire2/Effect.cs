/*
 * Wraps a spawned effect GameObject together with the particle systems found under it, so they can
 * be restarted, paused, resumed or stopped as one. IsActive gates freezing: Stop clears it and
 * ReStart sets it again.
 */
using System;
using UnityEngine;

namespace LittleEmpire2
{
    public class Effect
    {
        private GameObject m_Obj = null;
        private ParticleSystem[] m_ParticleSystems = null;

        public bool IsActive = true;

        public Effect(GameObject obj)
        {
            m_Obj = obj;
            // Children are gathered once here, so particle systems added under the object later
            // are not controlled.
            m_ParticleSystems = obj.GetComponentsInChildren<ParticleSystem>();
        }

        public void ReStart()
        {
            IsActive = true;
            foreach (ParticleSystem ps in m_ParticleSystems)
            {
                ps.Clear();
                // Clear followed by Simulate(0) rewinds each system to its start before Play, so a
                // reused object replays from the beginning.
                ps.Simulate(0);
                ps.Play();
            }
        }

        public void Stop()
        {
            IsActive = false;
            // IsActive is already cleared above, so the effect counts as stopped even when the
            // object is null.
            if (null == m_Obj)
            {
                return;
            }
            foreach (ParticleSystem ps in m_ParticleSystems)
            {
                ps.Clear();
                ps.Stop();
            }
            App.Instance.LogicSceneMgr.DespawnBattlePrefab(m_Obj.transform);
        }

        public void EnableFreezing(bool enable)
        {
            if (!IsActive)
            {
                return;
            }
            if (null == m_Obj)
            {
                return;
            }

            if (enable)
            {
                foreach (ParticleSystem ps in m_ParticleSystems)
                {
                    
                    // Only systems that are playing get paused, and the one named "lizituowei"
                    // keeps running. Pause(false) affects just this system, since the loop already
                    // visits each child itself.
                    if (ps.isPlaying && !ps.name.Equals("lizituowei"))
                    {
                        ps.Pause(false);
                    }
                }
            }
            else
            {
                foreach (ParticleSystem ps in m_ParticleSystems)
                {
                    // Only paused systems resume, so systems that had stopped or never started
                    // stay as they were.
                    if (ps.isPaused)
                    {
                        ps.Play(false);
                    }
                }
            }
        }
    }
}
