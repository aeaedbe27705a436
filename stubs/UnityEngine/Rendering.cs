// Stands in for the engine's rendering types as plain state holders (nothing is drawn): Renderer and its
// kinds, Material, Shader, Texture/Texture2D/RenderTexture, Light, RenderSettings, lightmaps, Font, and
// the immediate drawing calls of Graphics, Gizmos and GUI.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] m_materials = new Material[0];
        bool m_instanced;

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get { return m_materials.Length > 0 ? m_materials[0] : null; }
            set
            {
                if (m_materials.Length == 0)
                {
                    m_materials = new Material[1];
                }
                m_materials[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_materials.Clone(); }
        }

        // The first use makes this renderer its own copies of the shared materials, as in the engine.
        public Material material
        {
            get
            {
                Instance();
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                m_instanced = true;
            }
        }

        public Material[] materials
        {
            get
            {
                Instance();
                return sharedMaterials;
            }
        }

        void Instance()
        {
            if (m_instanced)
            {
                return;
            }
            m_instanced = true;
            for (int i = 0; i < m_materials.Length; i++)
            {
                if (!IsNull(m_materials[i]))
                {
                    // Each copy is named with "(Clone)" by Instantiate, while the engine names a
                    // renderer's instanced material with " (Instance)".
                    m_materials[i] = (Material)Instantiate(m_materials[i]);
                }
            }
        }

        // No mesh is kept: the bounds are the point where the object is.
        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        [NonSerialized] List<Vector3> m_positions = new List<Vector3>();

        public void SetPosition(int index, Vector3 position)
        {
            // An index past the end grows the list with zero points here, while the engine's
            // LineRenderer logs an error unless positionCount was raised first.
            while (m_positions.Count <= index)
            {
                m_positions.Add(Vector3.zero);
            }
            m_positions[index] = position;
        }

        internal override void CopyStateFrom(Component source)
        {
            m_positions = new List<Vector3>(((LineRenderer)source).m_positions);
        }

        public override Bounds bounds
        {
            get
            {
                if (m_positions.Count == 0)
                {
                    return base.bounds;
                }
                Bounds b = new Bounds(m_positions[0], Vector3.zero);
                foreach (Vector3 p in m_positions)
                {
                    b.Encapsulate(p);
                }
                return b;
            }
        }
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

        Shader()
        {
        }

        // Shaders are named, not compiled: every name gives the one shader object of that name.
        public static Shader Find(string name)
        {
            lock (s_shaders)
            {
                // An unknown name makes a new shader here, while the engine's Shader.Find returns
                // null when no shader has that name.
                if (!s_shaders.TryGetValue(name, out Shader shader))
                {
                    shader = new Shader { name = name };
                    s_shaders[name] = shader;
                }
                return shader;
            }
        }

        public bool isSupported
        {
            // Always true here; in the engine it is false for a shader the hardware can't run.
            get { return true; }
        }
    }

    public class Material : Object
    {
        Dictionary<string, object> m_properties = new Dictionary<string, object>();
        int m_renderQueue = -1;

        internal Material()
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
            name = "";
        }

        public Shader shader { get; set; }

        public Color color
        {
            get { return GetValue("_Color", Color.white); }
            set { m_properties["_Color"] = value; }
        }

        public Texture mainTexture
        {
            get { return GetValue<Texture>("_MainTex", null); }
            set { m_properties["_MainTex"] = value; }
        }

        public Vector2 mainTextureOffset
        {
            get { return GetValue("_MainTex_Offset", Vector2.zero); }
            set { m_properties["_MainTex_Offset"] = value; }
        }

        // -1 means "the shader's queue", which is the geometry queue (2000).
        public int renderQueue
        {
            get { return m_renderQueue < 0 ? 2000 : m_renderQueue; }
            set { m_renderQueue = value; }
        }

        public void SetColor(string propertyName, Color color)
        {
            m_properties[propertyName] = color;
        }

        public void SetFloat(string propertyName, float value)
        {
            m_properties[propertyName] = value;
        }

        public void SetTexture(string propertyName, Texture texture)
        {
            m_properties[propertyName] = texture;
        }

        public void SetTextureScale(string propertyName, Vector2 scale)
        {
            m_properties[propertyName + "_Scale"] = scale;
        }

        T GetValue<T>(string propertyName, T fallback)
        {
            return m_properties.TryGetValue(propertyName, out object v) && v is T t ? t : fallback;
        }

        internal override Object CloneAsset()
        {
            Material copy = (Material)base.CloneAsset();
            copy.m_properties = new Dictionary<string, object>(m_properties);
            return copy;
        }
    }

    public class Texture : Object
    {
        internal int m_width;
        internal int m_height;

        public virtual int width
        {
            get { return m_width; }
        }

        public virtual int height
        {
            get { return m_height; }
        }
    }

    public class Texture2D : Texture
    {
        internal Texture2D()
        {
        }

        // A texture with the size read from a PNG or JPEG header (pixels are not decoded).
        internal static Texture2D FromImage(byte[] data)
        {
            Texture2D tex = new Texture2D();
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
            {
                tex.m_width = BigEndian(data, 16);
                tex.m_height = BigEndian(data, 20);
            }
            else if (data.Length >= 4 && data[0] == 0xFF && data[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < data.Length && data[i] == 0xFF)
                {
                    byte marker = data[i + 1];
                    int length = (data[i + 2] << 8) | data[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        tex.m_height = (data[i + 5] << 8) | data[i + 6];
                        tex.m_width = (data[i + 7] << 8) | data[i + 8];
                        break;
                    }
                    i += 2 + length;
                }
            }
            return tex;
        }

        static int BigEndian(byte[] d, int i)
        {
            return (d[i] << 24) | (d[i + 1] << 16) | (d[i + 2] << 8) | d[i + 3];
        }
    }

    public class RenderTexture : Texture
    {
    }

    public sealed class Font : Object
    {
    }

    public enum LightRenderMode
    {
        ForceVertex = 2
    }

    public enum LightShadows
    {
        None = 0
    }

    public sealed class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;

        public Color color { get; set; } = Color.white;

        public LightShadows shadows { get; set; }

        public LightRenderMode renderMode { get; set; }
    }

    public sealed class RenderSettings
    {
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);

        public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);

        public static float fogStartDistance { get; set; } = 0f;

        public static float fogEndDistance { get; set; } = 300f;
    }

    public sealed class LightmapData
    {
    }

    public sealed class LightmapSettings
    {
        public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
    }

    // Drawing calls: nothing is drawn; a drawn texture's name and rectangle are kept for the host's show.
    public sealed class Graphics
    {
        public static void DrawTexture(Rect screenRect, Texture texture)
        {
            Internal.PlayerLoop.Drawn.Add(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} at ({1:F0}, {2:F0}) size ({3:F1}, {4:F1})", texture.name, screenRect.x, screenRect.y, screenRect.width, screenRect.height));
        }

        /// <summary>
        /// Empty here: the engine renders source through mat into dest.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
        }
    }

    public sealed class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }

    public sealed class GUISkin : ScriptableObject
    {
    }

    public class GUI
    {
        public static GUISkin skin { get; set; }

        /// <summary>
        /// Draws nothing and keeps nothing, unlike Graphics.DrawTexture above; the engine draws the
        /// box during OnGUI.
        /// </summary>
        public static void Box(Rect position, string text)
        {
        }
    }
}
