// Stands in for the engine's UnityEngine.GameObject: its components, active state (driving OnEnable and
// OnDisable), the finders, and SendMessage / SendMessageUpwards / BroadcastMessage.
using System;
using System.Collections.Generic;
using UnityEngine.Internal;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        // A loaded asset (a prefab): outside the scene, its scripts never run.
        internal bool m_isAsset;
        Transform m_transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_isAsset = asset;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            PlayerLoop.Register(this);
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Any int is stored here, while Unity accepts only layers 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public string tag { get; set; } = "Untagged";

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (m_isAsset || !m_activeSelf || m_destroyed)
                {
                    return false;
                }
                Transform parent = m_transform.m_parent;
                return (object)parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_destroyed || m_activeSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            m_activeSelf = value;
            bool now = activeInHierarchy;
            if (was != now)
            {
                PropagateActive(now);
            }
        }

        // Called when this object's activeInHierarchy turned to `active`: the scripts of this object and
        // of its active children get Awake/OnEnable, or OnDisable.
        internal void PropagateActive(bool active)
        {
            foreach (Component c in m_components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_destroyed)
                {
                    if (active)
                    {
                        mb.Activate();
                    }
                    else
                    {
                        mb.Deactivate();
                    }
                }
            }
            foreach (Transform child in m_transform.m_children.ToArray())
            {
                GameObject go = child.gameObject;
                if (go.m_activeSelf && go.activeInHierarchy == active)
                {
                    go.PropagateActive(active);
                }
            }
        }

        public Animation animation
        {
            get { return GetComponent<Animation>(); }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public Camera camera
        {
            get { return GetComponent<Camera>(); }
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
            {
                if (c is T found && !c.m_destroyed)
                {
                    return found;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
            {
                if (type.IsInstanceOfType(c) && !c.m_destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in m_components)
            {
                if (c is T t && !c.m_destroyed)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            Component c = GetComponentInChildren(typeof(T));
            return c is T t ? t : default(T);
        }

        public Component GetComponentInChildren(Type type)
        {
            if (!activeInHierarchy)
            {
                return null;
            }
            Component own = GetComponent(type);
            if ((object)own != null)
            {
                return own;
            }
            foreach (Transform child in m_transform.m_children)
            {
                Component c = child.gameObject.GetComponentInChildren(type);
                if ((object)c != null)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            CollectInChildren(found, includeInactive);
            return found.ToArray();
        }

        void CollectInChildren<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            foreach (Component c in m_components)
            {
                if (c is T t && !c.m_destroyed)
                {
                    found.Add(t);
                }
            }
            foreach (Transform child in m_transform.m_children)
            {
                child.gameObject.CollectInChildren(found, includeInactive);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform))
            {
                return m_transform;
            }
            // Only the first type (m_Type0) of each RequireComponent is added here, while Unity
            // also adds the second and third types the attribute can name.
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if ((object)GetComponent(require.m_Type0) == null)
                {
                    AddComponent(require.m_Type0);
                }
            }
            Component c = AttachNew(componentType);
            if (c is MonoBehaviour mb && activeInHierarchy)
            {
                mb.Activate();
            }
            return c;
        }

        // Creates and attaches a component without running its life cycle (used by AddComponent and
        // Instantiate).
        internal Component AttachNew(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_gameObject = this;
            m_components.Add(c);
            if (c is MonoBehaviour mb)
            {
                PlayerLoop.Register(mb);
            }
            else if (c is Animation animation)
            {
                PlayerLoop.Register(animation);
            }
            return c;
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = Messages.Send(this, methodName, value);
            Messages.CheckReceiver(received, methodName, options);
        }

        public void SendMessageUpwards(string methodName, object value)
        {
            SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessageUpwards(string methodName, SendMessageOptions options)
        {
            SendMessageUpwards(methodName, null, options);
        }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            for (Transform t = m_transform; (object)t != null; t = t.m_parent)
            {
                received |= Messages.Send(t.gameObject, methodName, value);
            }
            Messages.CheckReceiver(received, methodName, options);
        }

        public void BroadcastMessage(string methodName, object value)
        {
            BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
        {
            Messages.CheckReceiver(Broadcast(methodName, value), methodName, options);
        }

        bool Broadcast(string methodName, object value)
        {
            bool received = Messages.Send(this, methodName, value);
            foreach (Transform child in m_transform.m_children.ToArray())
            {
                received |= child.gameObject.Broadcast(methodName, value);
            }
            return received;
        }

        // Finds an active object by name, or by path ("a/b/c", "/root/child").
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                bool rooted = name.StartsWith("/");
                string[] parts = name.Trim('/').Split('/');
                foreach (GameObject go in PlayerLoop.SceneObjects())
                {
                    if (rooted && (object)go.transform.m_parent != null)
                    {
                        continue;
                    }
                    if (go.name != parts[0])
                    {
                        continue;
                    }
                    Transform found = go.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
                    if ((object)found != null && found.gameObject.activeInHierarchy)
                    {
                        return found.gameObject;
                    }
                }
                return null;
            }
            foreach (GameObject go in PlayerLoop.SceneObjects())
            {
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        /// <summary>
        /// An undefined tag gives null here, because it goes through FindGameObjectsWithTag, while
        /// Unity's FindWithTag throws a UnityException for it.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws
        /// a UnityException; any string is simply compared with each object's tag.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in PlayerLoop.SceneObjects())
            {
                if (go.tag == tag && go.activeInHierarchy)
                {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }
    }
}
