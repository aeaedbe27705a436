// Stands in for the engine's UnityEngine.Transform: the object tree (parent, children, Find/FindChild,
// GetChild, foreach over children) and local/world position, rotation and scale with real math.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }

    public class Transform : Component, IEnumerable
    {
        internal Vector3 m_localPosition = Vector3.zero;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;
        [NonSerialized] internal Transform m_parent;
        [NonSerialized] internal readonly List<Transform> m_children = new List<Transform>();

        public Vector3 localPosition
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_localRotation; }
            set { m_localRotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_localScale; }
            set { m_localScale = value; }
        }

        public Vector3 position
        {
            get { return (object)m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = (object)m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return (object)m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = (object)m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        /// <summary>
        /// This stub gives localEulerAngles no setter, and right and up below have none either;
        /// Unity's Transform lets all three be set.
        /// </summary>
        public Vector3 localEulerAngles
        {
            get { return m_localRotation.eulerAngles; }
        }

        public Vector3 lossyScale
        {
            get { return (object)m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        // Setting the parent keeps the world position, rotation and scale, as in the engine.
        public Transform parent
        {
            get { return m_parent; }
            set
            {
                if (ReferenceEquals(value, m_parent))
                {
                    return;
                }
                for (Transform t = value; (object)t != null; t = t.m_parent)
                {
                    if (ReferenceEquals(t, this))
                    {
                        Debug.LogError("Cannot make '" + name + "' a child of itself or of its own child.");
                        return;
                    }
                }
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                Vector3 worldScale = lossyScale;
                bool wasActive = gameObject.activeInHierarchy;
                AttachTo(value);
                position = worldPosition;
                rotation = worldRotation;
                m_localScale = (object)value == null ? worldScale : Vector3.Divide(worldScale, value.lossyScale);
                bool isActive = gameObject.activeInHierarchy;
                if (wasActive != isActive)
                {
                    gameObject.PropagateActive(isActive);
                }
            }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while ((object)t.m_parent != null)
                {
                    t = t.m_parent;
                }
                return t;
            }
        }

        public int childCount
        {
            get { return m_children.Count; }
        }

        internal void AttachTo(Transform parent)
        {
            if ((object)m_parent != null)
            {
                m_parent.m_children.Remove(this);
            }
            m_parent = parent;
            if ((object)parent != null)
            {
                parent.m_children.Add(this);
            }
        }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_children.Count)
            {
                throw new UnityException("Transform child out of bounds");
            }
            return m_children[index];
        }

        // A name or a path of names ("a/b/c") below this transform, inactive children included.
        public Transform Find(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                if (part.Length == 0)
                {
                    continue;
                }
                Transform next = null;
                foreach (Transform child in current.m_children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if ((object)next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        /// <summary>
        /// Enumerates a copy of the child list taken when enumeration starts, so children added or
        /// removed inside a foreach don't change what it visits; Unity's Transform enumerator reads
        /// childCount and GetChild live at each step instead.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return m_children.ToArray().GetEnumerator();
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = m_localRotation * Vector3.Scale(m_localScale, point) + m_localPosition;
            return (object)m_parent == null ? p : m_parent.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = (object)m_parent == null ? point : m_parent.InverseTransformPoint(point);
            return Vector3.Divide(Quaternion.Inverse(m_localRotation) * (p - m_localPosition), m_localScale);
        }

        public void LookAt(Vector3 worldPosition)
        {
            LookAt(worldPosition, Vector3.up);
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 direction = worldPosition - position;
            if (direction.sqrMagnitude > 0f)
            {
                rotation = Quaternion.LookRotation(direction, worldUp);
            }
        }

        public void Rotate(Vector3 axis, float angle)
        {
            Rotate(axis, angle, Space.Self);
        }

        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            if (relativeTo == Space.Self)
            {
                m_localRotation = m_localRotation * Quaternion.AngleAxis(angle, axis);
            }
            else
            {
                rotation = Quaternion.AngleAxis(angle, axis) * rotation;
            }
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }
}
