// Stands in for the engine's UnityEngine.Component and UnityEngine.Behaviour: a part of a GameObject,
// forwarding to it (gameObject, transform, GetComponent..., SendMessage...), and the enabled switch.
using System;
using UnityEngine.Internal;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.transform; }
        }

        public override string name
        {
            get { return m_gameObject.name; }
            set { m_gameObject.name = value; }
        }

        public string tag
        {
            get { return m_gameObject.tag; }
            set { m_gameObject.tag = value; }
        }

        public Animation animation
        {
            get { return m_gameObject.animation; }
        }

        public Camera camera
        {
            get { return m_gameObject.camera; }
        }

        public Collider collider
        {
            get { return m_gameObject.collider; }
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return m_gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_gameObject.GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return m_gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            m_gameObject.SendMessage(methodName, value, options);
        }

        public void SendMessageUpwards(string methodName, object value)
        {
            m_gameObject.SendMessageUpwards(methodName, value);
        }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            m_gameObject.SendMessageUpwards(methodName, value, options);
        }

        // Instantiate copies the serialized fields; an engine component whose state is not in plain
        // fields copies the rest here.
        internal virtual void CopyStateFrom(Component source)
        {
        }
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                {
                    return;
                }
                m_enabled = value;
                if (this is MonoBehaviour mb && !m_destroyed && (object)m_gameObject != null && m_gameObject.activeInHierarchy)
                {
                    mb.SetEnabledState(value);
                }
            }
        }
    }
}
