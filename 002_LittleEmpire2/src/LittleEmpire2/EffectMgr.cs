/*
 * Tracks live effects by their GameObject's instance id, so each object has at most one Effect
 * wrapper. Calling AddEffect again for the same object restarts its existing wrapper instead of
 * adding a second one. RemoveEffect and DespawnAllEffect stop effects before dropping them from
 * the map.
 */
using System.Collections.Generic;
using UnityEngine;
namespace LittleEmpire2
{
    public class EffectMgr
    {
        private Dictionary<int, Effect> m_Effects = new Dictionary<int,Effect>();

        public EffectMgr()
        {
            
        }

        public void DespawnAllEffect()
        {
            foreach (Effect effect in m_Effects.Values)
            {
                effect.Stop();
            }
            m_Effects.Clear();
        }

        public void RemoveEffect(GameObject obj)
        {
            if (null == obj)
            {
                return;
            }
            int id = obj.GetInstanceID();
            if (m_Effects.ContainsKey(id))
            {
                Effect effect = m_Effects[id];
                effect.Stop();
                m_Effects.Remove(id);
            }
        }

        /// <summary>
        /// A new wrapper starts with IsActive true, and ReStart is not called on it.
        /// </summary>
        public void AddEffect(GameObject obj)
        {
            int id = obj.GetInstanceID();
            if (m_Effects.ContainsKey(id))
            {
                m_Effects[id].ReStart();
            }
            else
            {
                Effect eff = new Effect(obj);
                m_Effects.Add(id, eff);
            }
        }

        public void FreezingAll(bool enable)
        {
            foreach (Effect eff in m_Effects.Values)
            {
                // Inactive effects are skipped here, and EnableFreezing would skip them again
                // anyway.
                if (eff.IsActive)
                {
                    eff.EnableFreezing(enable);
                }
            }
        }
    }
}
