// Stands in for the engine's asset loading: Resources (files under LE2_RESOURCES_DIR, else a blank
// placeholder of the asked type), TextAsset, AssetBundle (its bytes read as a zip archive of assets),
// AssetBundleRequest, AsyncOperation, ScriptableObject; a missing prefab or model is a blank one (a
// MeshRenderer with a blank material, an Animation of blank clips, and a child "Skin" with a
// SkinnedMeshRenderer of a blank material, as a character model holds). Levels (LoadLevel) are .prefab files too. A prefab is a .prefab text file: JSON of a
// GameObject tree, {"name", "position": {x, y, z}, "rotation": {x, y, z} (Euler angles), "active": false
// (an inactive object, such as a list item's template), "components": [...], "children": [...]}; a component is its type name, or
// {"type": name, "fields": {field: value}} with the values its inspector would hold: a reference to an
// object (or to a component of the field's type) is the path of that object from the root ("" is the
// root), a list is an array, a plain class (such as an EventDelegate) an object of its fields.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        // Loads and unloads here finish when they are asked for.
        public bool isDone
        {
            get { return true; }
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class TextAsset : Object
    {
        internal byte[] m_bytes = Array.Empty<byte>();

        public string text
        {
            get { return AssetFiles.DecodeText(m_bytes); }
        }

        // As the engine's: a text asset's string is its text.
        public override string ToString()
        {
            return text;
        }
    }

    public sealed class Resources
    {
        static readonly Dictionary<(string, Type), Object> s_loaded = new Dictionary<(string, Type), Object>();

        // LE2_RESOURCES_DIR, else the Resources folder in the data folder.
        internal static string Root
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("LE2_RESOURCES_DIR");
                return string.IsNullOrEmpty(dir) ? Path.Combine(Application.DataDir, "Resources") : dir;
            }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        // The same path and type give the same object until it is unloaded.
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (s_loaded.TryGetValue((path, systemTypeInstance), out Object cached) && !Object.IsNull(cached))
            {
                return cached;
            }
            Object asset = null;
            string file = AssetFiles.FindFile(Root, path);
            if (file != null)
            {
                asset = AssetFiles.FromBytes(Path.GetFileNameWithoutExtension(file), Path.GetExtension(file), File.ReadAllBytes(file), systemTypeInstance);
            }
            if (asset == null)
            {
                asset = AssetFiles.Placeholder(AssetFiles.LastName(path), systemTypeInstance);
            }
            s_loaded[(path, systemTypeInstance)] = asset;
            return asset;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            List<(string, Type)> keys = new List<(string, Type)>();
            foreach (KeyValuePair<(string, Type), Object> pair in s_loaded)
            {
                if (ReferenceEquals(pair.Value, assetToUnload))
                {
                    keys.Add(pair.Key);
                }
            }
            foreach ((string, Type) key in keys)
            {
                s_loaded.Remove(key);
            }
        }

        // Nothing is held but the load cache, which callers still reference through their own fields.
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        internal Object m_asset;

        public Object asset
        {
            get { return m_asset; }
        }
    }

    public class AssetBundle : Object
    {
        readonly Dictionary<string, ZipArchiveEntry> m_entries = new Dictionary<string, ZipArchiveEntry>(StringComparer.OrdinalIgnoreCase);
        readonly List<Object> m_loaded = new List<Object>();
        ZipArchive m_archive;

        // A bundle here is a zip archive whose entries are the assets ("name.ext"); other bytes make an
        // empty bundle whose loads give placeholders.
        internal AssetBundle(byte[] bytes)
        {
            try
            {
                m_archive = new ZipArchive(new MemoryStream(bytes), ZipArchiveMode.Read);
                foreach (ZipArchiveEntry entry in m_archive.Entries)
                {
                    if (entry.Name.Length > 0)
                    {
                        m_entries[Path.GetFileNameWithoutExtension(entry.Name)] = entry;
                        m_entries[entry.FullName] = entry;
                    }
                }
            }
            catch (InvalidDataException)
            {
                m_archive = null;
            }
        }

        public Object Load(string name)
        {
            return Load(name, typeof(Object));
        }

        public Object Load(string name, Type type)
        {
            Object asset = null;
            if (m_entries.TryGetValue(name, out ZipArchiveEntry entry))
            {
                using (Stream s = entry.Open())
                {
                    MemoryStream ms = new MemoryStream();
                    s.CopyTo(ms);
                    asset = AssetFiles.FromBytes(Path.GetFileNameWithoutExtension(entry.Name), Path.GetExtension(entry.Name), ms.ToArray(), type);
                }
            }
            if (asset == null)
            {
                asset = AssetFiles.Placeholder(AssetFiles.LastName(name), type);
            }
            m_loaded.Add(asset);
            return asset;
        }

        public AssetBundleRequest LoadAsync(string name, Type type)
        {
            return new AssetBundleRequest { m_asset = Load(name, type) };
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object o in m_loaded)
                {
                    Object.DestroyImmediate(o);
                }
            }
            m_loaded.Clear();
            m_entries.Clear();
            m_archive?.Dispose();
            m_archive = null;
            m_destroyed = true;
        }
    }

    // Turning files into assets: the asset type follows the file extension.
    static class AssetFiles
    {
        static readonly string[] TextExtensions = { ".txt", ".bytes", ".json", ".xml", ".csv", ".htm", ".html", ".yaml", ".fnt" };
        static readonly string[] ImageExtensions = { ".png", ".jpg", ".jpeg" };
        static readonly string[] AudioExtensions = { ".ogg", ".wav", ".mp3" };

        internal static string LastName(string path)
        {
            int slash = path.LastIndexOf('/');
            return slash >= 0 ? path.Substring(slash + 1) : path;
        }

        // root/path.<any extension>, or null.
        internal static string FindFile(string root, string path)
        {
            string full = Path.Combine(root, path.Replace('/', Path.DirectorySeparatorChar));
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            string[] files = Directory.GetFiles(dir, Path.GetFileName(full) + ".*");
            Array.Sort(files, StringComparer.Ordinal);
            return files.Length > 0 ? files[0] : null;
        }

        // The asset the bytes make, if it is of the asked type; else null.
        internal static Object FromBytes(string name, string extension, byte[] bytes, Type type)
        {
            extension = extension.ToLowerInvariant();
            Object asset;
            if (Array.IndexOf(TextExtensions, extension) >= 0)
            {
                asset = new TextAsset { m_bytes = bytes };
            }
            else if (Array.IndexOf(ImageExtensions, extension) >= 0)
            {
                asset = Texture2D.FromImage(bytes);
            }
            else if (Array.IndexOf(AudioExtensions, extension) >= 0)
            {
                asset = AudioClip.FromFile(bytes, extension);
            }
            else if (extension == ".prefab")
            {
                using (JsonDocument doc = JsonDocument.Parse(bytes))
                {
                    List<KeyValuePair<Component, JsonElement>> fields = new List<KeyValuePair<Component, JsonElement>>();
                    GameObject root = BuildPrefab(doc.RootElement, null, fields);
                    foreach (KeyValuePair<Component, JsonElement> pair in fields)
                    {
                        SetFields(pair.Key, pair.Value, root.transform);
                    }
                    asset = root;
                }
            }
            else
            {
                return null;
            }
            if (!type.IsInstanceOfType(asset))
            {
                return null;
            }
            asset.name = name;
            return asset;
        }

        // A blank asset of the asked type: a new (asset) GameObject for a prefab (a blank model: a renderer
        // with a blank material, an Animation that plays any clip, a skinned renderer below), otherwise an empty
        // object of that type.
        internal static Object Placeholder(string name, Type type)
        {
            if (type == typeof(Object) || type == typeof(GameObject))
            {
                GameObject model = new GameObject(name, true);
                ((Animation)model.AttachNew(typeof(Animation))).m_blank = true;
                ((MeshRenderer)model.AttachNew(typeof(MeshRenderer))).sharedMaterial = new Material();
                GameObject skin = new GameObject("Skin", true);
                skin.transform.parent = model.transform;
                ((SkinnedMeshRenderer)skin.AttachNew(typeof(SkinnedMeshRenderer))).sharedMaterial = new Material();
                return model;
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject holder = new GameObject(name, true);
                return type == typeof(Transform) ? holder.transform : holder.AttachNew(type);
            }
            if (type.IsAbstract)
            {
                return null;
            }
            Object asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        // One node of a prefab file and its children, as a (not running) asset GameObject tree; the
        // components' field values are set once the whole tree is there (they may point anywhere in it).
        static GameObject BuildPrefab(JsonElement node, Transform parent, List<KeyValuePair<Component, JsonElement>> fields)
        {
            JsonElement value;
            GameObject go = new GameObject(node.TryGetProperty("name", out value) ? value.GetString() : "GameObject", true);
            if (parent != null)
            {
                go.transform.parent = parent;
            }
            if (node.TryGetProperty("position", out value))
            {
                go.transform.localPosition = JsonSerializer.Deserialize<Vector3>(value.GetRawText(), s_fieldsJson);
            }
            if (node.TryGetProperty("rotation", out value))
            {
                go.transform.localRotation = Quaternion.Euler(JsonSerializer.Deserialize<Vector3>(value.GetRawText(), s_fieldsJson));
            }
            if (node.TryGetProperty("components", out value))
            {
                foreach (JsonElement component in value.EnumerateArray())
                {
                    if (component.ValueKind == JsonValueKind.String)
                    {
                        go.AttachNew(FindComponentType(component.GetString()));
                        continue;
                    }
                    Component c = go.AttachNew(FindComponentType(component.GetProperty("type").GetString()));
                    if (component.TryGetProperty("fields", out JsonElement values))
                    {
                        fields.Add(new KeyValuePair<Component, JsonElement>(c, values));
                    }
                }
            }
            if (node.TryGetProperty("children", out value))
            {
                foreach (JsonElement child in value.EnumerateArray())
                {
                    BuildPrefab(child, go.transform, fields);
                }
            }
            if (node.TryGetProperty("active", out value) && !value.GetBoolean())
            {
                go.SetActive(false);
            }
            return go;
        }

        static void SetFields(object target, JsonElement values, Transform root)
        {
            foreach (JsonProperty property in values.EnumerateObject())
            {
                System.Reflection.FieldInfo field = null;
                for (Type t = target.GetType(); field == null && t != null; t = t.BaseType)
                {
                    field = t.GetField(property.Name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
                }
                if (field == null)
                {
                    throw new ArgumentException(target.GetType().Name + " has no field " + property.Name);
                }
                field.SetValue(target, FieldValue(property.Value, field.FieldType, root));
            }
        }

        static object FieldValue(JsonElement value, Type type, Transform root)
        {
            if (value.ValueKind == JsonValueKind.Null)
            {
                return null;
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                Transform found = root.Find(value.GetString());
                if ((object)found == null)
                {
                    throw new ArgumentException("No object " + value.GetString() + " in prefab " + root.name);
                }
                return type == typeof(GameObject) ? found.gameObject : found.gameObject.GetComponent(type);
            }
            if (value.ValueKind == JsonValueKind.Array)
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                System.Collections.IList items = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                foreach (JsonElement item in value.EnumerateArray())
                {
                    items.Add(FieldValue(item, element, root));
                }
                if (!type.IsArray)
                {
                    return items;
                }
                Array array = Array.CreateInstance(element, items.Count);
                items.CopyTo(array, 0);
                return array;
            }
            if (value.ValueKind == JsonValueKind.Object)
            {
                object instance = typeof(Object).IsAssignableFrom(type) ? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                SetFields(instance, value, root);
                return instance;
            }
            if (type.IsEnum)
            {
                return value.ValueKind == JsonValueKind.String ? Enum.Parse(type, value.GetString()) : Enum.ToObject(type, value.GetInt64());
            }
            return JsonSerializer.Deserialize(value.GetRawText(), type, s_fieldsJson);
        }

        static readonly JsonSerializerOptions s_fieldsJson = new JsonSerializerOptions { IncludeFields = true };

        // A component type of the loaded assemblies, else of the assemblies they reference (loaded then),
        // as the engine knows every script of the build.
        static Type FindComponentType(string name)
        {
            for (int pass = 0; pass < 2; pass++)
            {
                foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    foreach (Type type in assembly.GetTypes())
                    {
                        if ((type.FullName == name || type.Name == name) && typeof(Component).IsAssignableFrom(type))
                        {
                            return type;
                        }
                    }
                    if (pass == 1)
                    {
                        continue;
                    }
                    foreach (System.Reflection.AssemblyName reference in assembly.GetReferencedAssemblies())
                    {
                        try
                        {
                            System.Reflection.Assembly.Load(reference);
                        }
                        catch (IOException)
                        {
                        }
                    }
                }
            }
            throw new ArgumentException("No component type " + name);
        }

        // A level is a .prefab file of its name in the Levels folder beside the Resources folder: its
        // root's children become the scene's root objects. Gives how many there are (0: no such file).
        internal static int LoadLevel(string name)
        {
            string file = FindFile(Path.Combine(Resources.Root, "..", "Levels"), name);
            GameObject level = file == null ? null : FromBytes(name, ".prefab", File.ReadAllBytes(file), typeof(GameObject)) as GameObject;
            if (level == null)
            {
                return 0;
            }
            foreach (Transform child in level.transform.m_children.ToArray())
            {
                Object.Instantiate(child.gameObject).name = child.name;
            }
            return level.transform.m_children.Count;
        }

        internal static string DecodeText(byte[] bytes)
        {
            return new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF');
        }
    }
}
