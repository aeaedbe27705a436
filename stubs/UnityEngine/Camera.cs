// Stands in for the engine's UnityEngine.Camera: its settings as state, and the point conversions
// (world, viewport, screen, rays, matrices) done with a plain perspective or orthographic projection.
// Nothing is drawn.
using System;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        Depth = 3
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// -1 marks the aspect as unset, so it follows the viewport. This stub has no ResetAspect,
        /// unlike Unity, so once set the aspect can only be replaced by another value.
        /// </summary>
        float m_aspect = -1f;

        public float fieldOfView { get; set; } = 60f;

        public float nearClipPlane { get; set; } = 0.3f;

        public float farClipPlane { get; set; } = 1000f;

        public float near
        {
            get { return nearClipPlane; }
            set { nearClipPlane = value; }
        }

        public float far
        {
            get { return farClipPlane; }
            set { farClipPlane = value; }
        }

        public bool orthographic { get; set; }

        public float orthographicSize { get; set; } = 5f;

        public float depth { get; set; }

        public int cullingMask { get; set; } = -1;

        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;

        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);

        // The viewport in 0..1 screen units.
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public Rect pixelRect
        {
            get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
            set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
        }

        public int pixelWidth
        {
            get { return (int)pixelRect.width; }
        }

        public int pixelHeight
        {
            get { return (int)pixelRect.height; }
        }

        // Width over height of the viewport unless set.
        public float aspect
        {
            get { return m_aspect > 0f ? m_aspect : (pixelRect.height > 0f ? pixelRect.width / pixelRect.height : 1f); }
            set { m_aspect = value; }
        }

        // The first enabled camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Object o in Internal.PlayerLoop.FindLive(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (c.enabled && c.tag == "MainCamera")
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public void CopyFrom(Camera other)
        {
            fieldOfView = other.fieldOfView;
            nearClipPlane = other.nearClipPlane;
            farClipPlane = other.farClipPlane;
            orthographic = other.orthographic;
            orthographicSize = other.orthographicSize;
            depth = other.depth;
            cullingMask = other.cullingMask;
            clearFlags = other.clearFlags;
            backgroundColor = other.backgroundColor;
            rect = other.rect;
            m_aspect = other.m_aspect;
            transform.position = other.transform.position;
            transform.rotation = other.transform.rotation;
        }

        // Half the view's height and width at distance z in front of the camera.
        void HalfExtents(float z, out float halfWidth, out float halfHeight)
        {
            halfHeight = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f) * z;
            halfWidth = halfHeight * aspect;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 c = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            HalfExtents(c.z, out float hw, out float hh);
            if (hw == 0f || hh == 0f)
            {
                return new Vector3(0.5f, 0.5f, c.z);
            }
            return new Vector3((c.x / hw + 1f) / 2f, (c.y / hh + 1f) / 2f, c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            HalfExtents(position.z, out float hw, out float hh);
            Vector3 c = new Vector3((position.x * 2f - 1f) * hw, (position.y * 2f - 1f) * hh, position.z);
            return transform.position + transform.rotation * c;
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return ViewportToScreenPoint(WorldToViewportPoint(position));
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(position));
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 onNear = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 direction = orthographic ? transform.forward : onNear - transform.position;
            return new Ray(onNear, direction);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return ViewportPointToRay(ScreenToViewportPoint(position));
        }

        // World to camera space; the camera looks down its -z here, as in the engine.
        public Matrix4x4 worldToCameraMatrix
        {
            get { return Matrix4x4.InverseRigidFlipZ(transform.rotation, transform.position); }
        }

        public Matrix4x4 cameraToWorldMatrix
        {
            get { return Matrix4x4.Rigid(transform.rotation, transform.position, -1f); }
        }

        public Matrix4x4 projectionMatrix
        {
            get
            {
                float n = nearClipPlane;
                float f = farClipPlane;
                if (orthographic)
                {
                    return new Matrix4x4
                    {
                        m00 = 1f / (orthographicSize * aspect),
                        m11 = 1f / orthographicSize,
                        m22 = -2f / (f - n),
                        m23 = -(f + n) / (f - n),
                        m33 = 1f
                    };
                }
                float cot = 1f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
                return new Matrix4x4
                {
                    m00 = cot / aspect,
                    m11 = cot,
                    m22 = (f + n) / (n - f),
                    m23 = 2f * f * n / (n - f),
                    m32 = -1f
                };
            }
        }
    }
}
