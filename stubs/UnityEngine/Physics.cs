// Stands in for the engine's physics queries: colliders as boxes (BoxCollider from its centre and size,
// other colliders a point), ray casts against them, Rigidbody state, RaycastHit and LayerMask (layer
// names get numbers as they are first asked for).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = default(RaycastHit);
            if (!enabled || !gameObject.activeInHierarchy)
            {
                return false;
            }
            if (bounds.IntersectRay(ray, out float hit) && hit <= distance)
            {
                hitInfo = new RaycastHit { m_collider = this, m_distance = hit };
                return true;
            }
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;

        public Vector3 size { get; set; } = Vector3.one;

        // The world box around the collider's eight corners.
        public override Bounds bounds
        {
            get
            {
                Vector3 half = size * 0.5f;
                Vector3 first = transform.TransformPoint(center - half);
                Bounds b = new Bounds(first, Vector3.zero);
                for (int i = 1; i < 8; i++)
                {
                    Vector3 corner = new Vector3((i & 1) != 0 ? half.x : -half.x, (i & 2) != 0 ? half.y : -half.y, (i & 4) != 0 ? half.z : -half.z);
                    b.Encapsulate(transform.TransformPoint(center + corner));
                }
                return b;
            }
        }
    }

    public class MeshCollider : Collider
    {
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }

        public bool useGravity { get; set; } = true;
    }

    public struct RaycastHit
    {
        internal Collider m_collider;
        internal float m_distance;

        public Collider collider
        {
            get { return m_collider; }
        }

        public float distance
        {
            get { return m_distance; }
        }
    }

    public class Physics
    {
        // The nearest enabled collider on an active object that the ray meets.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            bool any = false;
            foreach (Object o in Internal.PlayerLoop.FindLive(typeof(Collider)))
            {
                if (((Collider)o).Raycast(ray, out RaycastHit hit, float.PositiveInfinity) && (!any || hit.distance < hitInfo.distance))
                {
                    hitInfo = hit;
                    any = true;
                }
            }
            return any;
        }
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> s_layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
        };

        int m_mask;

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            return new LayerMask { m_mask = intVal };
        }

        // The project's own layers (set in the editor, which is not here) take the user slots 8..31 in
        // the order they are first named; -1 once they are all taken.
        public static int NameToLayer(string layerName)
        {
            lock (s_layers)
            {
                if (s_layers.TryGetValue(layerName, out int layer))
                {
                    return layer;
                }
                int next = 8;
                foreach (int used in s_layers.Values)
                {
                    next = Math.Max(next, used + 1);
                }
                if (next > 31)
                {
                    return -1;
                }
                s_layers[layerName] = next;
                return next;
            }
        }
    }
}
