// Stands in for the engine's geometry value types: Rect, Bounds, Ray, Plane and Matrix4x4.
using System;

namespace UnityEngine
{
    public struct Rect
    {
        float m_x;
        float m_y;
        float m_width;
        float m_height;

        public Rect(float x, float y, float width, float height)
        {
            m_x = x;
            m_y = y;
            m_width = width;
            m_height = height;
        }

        public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax)
        {
            return new Rect(xmin, ymin, xmax - xmin, ymax - ymin);
        }

        public void Set(float x, float y, float width, float height)
        {
            m_x = x;
            m_y = y;
            m_width = width;
            m_height = height;
        }

        public float x
        {
            get { return m_x; }
            set { m_x = value; }
        }

        public float y
        {
            get { return m_y; }
            set { m_y = value; }
        }

        /// <summary>
        /// width and height, like xMin, yMin, xMax and yMax, have no setter in this stub, while
        /// Unity's Rect lets all of them be set; only x, y and Set change a Rect here.
        /// </summary>
        public float width
        {
            get { return m_width; }
        }

        public float height
        {
            get { return m_height; }
        }

        public float xMin
        {
            get { return m_x; }
        }

        public float yMin
        {
            get { return m_y; }
        }

        public float xMax
        {
            get { return m_x + m_width; }
        }

        public float yMax
        {
            get { return m_y + m_height; }
        }

        public Vector2 center
        {
            get { return new Vector2(m_x + m_width / 2f, m_y + m_height / 2f); }
        }

        public bool Contains(Vector2 point)
        {
            return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
        }
    }

    public struct Bounds
    {
        Vector3 m_center;
        Vector3 m_extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            m_center = center;
            m_extents = size * 0.5f;
        }

        public Vector3 size
        {
            get { return m_extents * 2f; }
        }

        public Vector3 min
        {
            get { return m_center - m_extents; }
        }

        public Vector3 max
        {
            get { return m_center + m_extents; }
        }

        public void Encapsulate(Vector3 point)
        {
            SetMinMax(Min(min, point), Max(max, point));
        }

        public void Encapsulate(Bounds bounds)
        {
            Encapsulate(bounds.min);
            Encapsulate(bounds.max);
        }

        internal void SetMinMax(Vector3 min, Vector3 max)
        {
            m_extents = (max - min) * 0.5f;
            m_center = min + m_extents;
        }

        internal static Vector3 Min(Vector3 a, Vector3 b)
        {
            return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
        }

        internal static Vector3 Max(Vector3 a, Vector3 b)
        {
            return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));
        }

        // The distance along the ray to where it enters the box, or false (slab test).
        internal bool IntersectRay(Ray ray, out float distance)
        {
            float tMin = 0f;
            float tMax = float.MaxValue;
            Vector3 lo = min;
            Vector3 hi = max;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = axis == 0 ? ray.origin.x : axis == 1 ? ray.origin.y : ray.origin.z;
                float d = axis == 0 ? ray.direction.x : axis == 1 ? ray.direction.y : ray.direction.z;
                float l = axis == 0 ? lo.x : axis == 1 ? lo.y : lo.z;
                float h = axis == 0 ? hi.x : axis == 1 ? hi.y : hi.z;
                if (Math.Abs(d) < 1e-9f)
                {
                    if (o < l || o > h)
                    {
                        distance = 0f;
                        return false;
                    }
                    continue;
                }
                float t1 = (l - o) / d;
                float t2 = (h - o) / d;
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
                if (tMin > tMax)
                {
                    distance = 0f;
                    return false;
                }
            }
            distance = tMin;
            return true;
        }
    }

    public struct Ray
    {
        Vector3 m_origin;
        Vector3 m_direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            m_origin = origin;
            m_direction = direction.normalized;
        }

        public Vector3 origin
        {
            get { return m_origin; }
            set { m_origin = value; }
        }

        public Vector3 direction
        {
            get { return m_direction; }
            set { m_direction = value.normalized; }
        }

        public Vector3 GetPoint(float distance)
        {
            return m_origin + m_direction * distance;
        }
    }

    public struct Plane
    {
        Vector3 m_normal;
        float m_distance;

        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            m_normal = inNormal.normalized;
            m_distance = -Vector3.Dot(m_normal, inPoint);
        }

        // Where the ray meets the plane: enter is the distance along it (false when parallel or behind).
        public bool Raycast(Ray ray, out float enter)
        {
            float vdot = Vector3.Dot(ray.direction, m_normal);
            float ndot = -Vector3.Dot(ray.origin, m_normal) - m_distance;
            if (Math.Abs(vdot) < 1e-6f)
            {
                enter = 0f;
                return false;
            }
            enter = ndot / vdot;
            return enter > 0f;
        }
    }

    public struct Matrix4x4
    {
        /// <summary>
        /// Unity's Matrix4x4 also has m30 and m31; here the bottom row has only m32 and m33, so
        /// code that needs a full fourth row can't be written against this stub.
        /// </summary>
        public float m00, m01, m02, m03;
        public float m10, m11, m12, m13;
        public float m20, m21, m22, m23;
        public float m32, m33;

        // A rigid move: rotation r then translation t, the z axis scaled by zScale first.
        internal static Matrix4x4 Rigid(Quaternion r, Vector3 t, float zScale)
        {
            Vector3 x = r * Vector3.right;
            Vector3 y = r * Vector3.up;
            Vector3 z = r * Vector3.forward * zScale;
            return new Matrix4x4
            {
                m00 = x.x, m01 = y.x, m02 = z.x, m03 = t.x,
                m10 = x.y, m11 = y.y, m12 = z.y, m13 = t.y,
                m20 = x.z, m21 = y.z, m22 = z.z, m23 = t.z,
                m33 = 1f
            };
        }

        // The inverse of Rigid(r, t, 1) followed by flipping z.
        internal static Matrix4x4 InverseRigidFlipZ(Quaternion r, Vector3 t)
        {
            Quaternion inv = Quaternion.Inverse(r);
            Vector3 x = inv * Vector3.right;
            Vector3 y = inv * Vector3.up;
            Vector3 z = inv * Vector3.forward;
            Vector3 p = inv * -t;
            return new Matrix4x4
            {
                m00 = x.x, m01 = y.x, m02 = z.x, m03 = p.x,
                m10 = x.y, m11 = y.y, m12 = z.y, m13 = p.y,
                m20 = -x.z, m21 = -y.z, m22 = -z.z, m23 = -p.z,
                m33 = 1f
            };
        }
    }
}
