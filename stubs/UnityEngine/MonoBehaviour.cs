// Stands in for the engine's UnityEngine.MonoBehaviour: the script life cycle (Awake, OnEnable, Start,
// Update, LateUpdate, OnGUI, OnDisable, OnDestroy: private methods found by name, as the engine does),
// coroutines and Invoke, all driven by UnityEngine.Internal.PlayerLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Internal;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_awoken;
        [NonSerialized] internal bool m_started;
        // OnEnable has run with no OnDisable after it.
        [NonSerialized] internal bool m_onEnabled;
        [NonSerialized] internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();
        [NonSerialized] internal readonly List<PlayerLoop.Invocation> m_invokes = new List<PlayerLoop.Invocation>();

        // The object became active in the hierarchy (or the script was added to an active object).
        internal void Activate()
        {
            if (!m_awoken)
            {
                m_awoken = true;
                Messages.Call(this, "Awake");
            }
            if (enabled && !m_destroyed && m_gameObject.activeInHierarchy)
            {
                SetEnabledState(true);
            }
        }

        internal void Deactivate()
        {
            SetEnabledState(false);
            StopCoroutines();
        }

        internal void SetEnabledState(bool on)
        {
            if (m_onEnabled == on)
            {
                return;
            }
            m_onEnabled = on;
            Messages.Call(this, on ? "OnEnable" : "OnDisable");
        }

        internal void StopCoroutines()
        {
            foreach (Coroutine c in m_coroutines)
            {
                c.m_done = true;
            }
            m_coroutines.Clear();
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // A null routine gives null here, unlike Unity, which throws a NullReferenceException.
            if (routine == null)
            {
                return null;
            }
            if (m_destroyed || !m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            m_coroutines.Add(c);
            c.Run();
            return c;
        }

        public void Invoke(string methodName, float time)
        {
            PlayerLoop.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            PlayerLoop.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            foreach (PlayerLoop.Invocation i in m_invokes)
            {
                i.m_cancelled = true;
            }
            m_invokes.Clear();
        }

        public void CancelInvoke(string methodName)
        {
            m_invokes.RemoveAll(i =>
            {
                if (i.m_method == methodName)
                {
                    i.m_cancelled = true;
                }
                return i.m_cancelled;
            });
        }
    }
}
