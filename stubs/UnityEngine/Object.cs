// Stands in for the engine's UnityEngine.Object: identity and name, "destroyed equals null",
// Instantiate (a deep copy of a GameObject tree with its components), Destroy and the object finders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine.Internal;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId;

        [NonSerialized] internal int m_instanceId = Interlocked.Increment(ref s_nextId);
        [NonSerialized] internal bool m_destroyed;
        [NonSerialized] internal bool m_dontDestroyOnLoad;
        string m_name = "";

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public HideFlags hideFlags { get; set; }

        public int GetInstanceID()
        {
            return m_instanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            if (other is Object o)
            {
                return this == o;
            }
            return other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return m_instanceId;
        }

        internal static bool IsNull(Object o)
        {
            return (object)o == null || o.m_destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, true, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, false, Vector3.zero, Quaternion.identity);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        // Happens at the end of the frame (or t seconds later), as in the engine.
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj))
            {
                return;
            }
            PlayerLoop.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            PlayerLoop.DestroyNow(obj);
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            if (IsNull(target))
            {
                return;
            }
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if ((object)go != null)
            {
                // A component or child object marks its root as kept here, while the engine keeps
                // a DontDestroyOnLoad call only for root objects and their components and warns
                // for any other.
                go.transform.root.gameObject.m_dontDestroyOnLoad = true;
            }
            else
            {
                target.m_dontDestroyOnLoad = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Object o in PlayerLoop.FindLive(typeof(T)))
            {
                return (T)o;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (Object o in PlayerLoop.FindLive(typeof(T)))
            {
                found.Add((T)o);
            }
            return found.ToArray();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return new List<Object>(PlayerLoop.FindLive(type)).ToArray();
        }

        // The copy of an object that is not part of a GameObject (materials, textures, ...).
        internal virtual Object CloneAsset()
        {
            // MemberwiseClone copies fields shallowly, so reference fields of the copy point at
            // the same objects as the original's, while the engine's Instantiate gives an asset a
            // full serialized copy; only overrides such as Material's copy more.
            Object copy = (Object)MemberwiseClone();
            copy.m_instanceId = Interlocked.Increment(ref s_nextId);
            copy.m_destroyed = false;
            copy.m_dontDestroyOnLoad = false;
            return copy;
        }
    }

    public enum HideFlags
    {
        HideAndDontSave = 13
    }

    // Instantiate: copies a GameObject tree, then copies each component's serialized fields the way the
    // engine's serializer does (public or [SerializeField], not [NonSerialized]; engine types: all their
    // state), pointing references into the copied tree at their copies.
    static class Cloner
    {
        const int MaxDepth = 7;

        internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            if (Object.IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if ((object)source == null)
            {
                Object asset = original.CloneAsset();
                asset.name = original.name + "(Clone)";
                return asset;
            }
            Dictionary<object, Object> map = new Dictionary<object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, null, map);
            foreach (KeyValuePair<object, Object> pair in map)
            {
                if (pair.Key is Component from)
                {
                    CopyFields(from, pair.Value, from.GetType(), map, 0);
                    ((Component)pair.Value).CopyStateFrom(from);
                }
            }
            copy.name = source.name + "(Clone)";
            Transform t = copy.transform;
            if (place)
            {
                t.m_localPosition = position;
                t.m_localRotation = rotation;
            }
            else
            {
                t.m_localPosition = source.transform.position;
                t.m_localRotation = source.transform.rotation;
            }
            if (copy.activeInHierarchy)
            {
                copy.PropagateActive(true);
            }
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false);
            map[source] = copy;
            copy.layer = source.layer;
            copy.tag = source.tag;
            copy.m_activeSelf = source.m_activeSelf;
            copy.transform.AttachTo(parent);
            foreach (Component c in source.m_components)
            {
                if (Object.IsNull(c))
                {
                    continue;
                }
                map[c] = c is Transform ? copy.transform : copy.AttachNew(c.GetType());
            }
            foreach (Transform child in source.transform.m_children.ToArray())
            {
                CopyTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        static void CopyFields(object from, object to, Type type, Dictionary<object, Object> map, int depth)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        continue;
                    }
                    if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
                    {
                        continue;
                    }
                    if (!IsSerializable(f.FieldType))
                    {
                        continue;
                    }
                    f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
                }
            }
        }

        static bool IsSerializable(Type type)
        {
            // Any struct counts here, while the engine's serializer takes only engine structs and
            // custom structs marked [Serializable]; a struct is then copied whole by assignment,
            // private fields included.
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type.IsValueType)
            {
                return true;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                return true;
            }
            // An array or list whose elements are themselves arrays or lists passes here and is
            // copied, unlike the engine's serializer, which skips nested collections.
            if (type.IsArray)
            {
                return type.GetArrayRank() == 1 && IsSerializable(type.GetElementType());
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializable(type.GetGenericArguments()[0]);
            }
            return IsPlainSerializableClass(type);
        }

        static bool IsPlainSerializableClass(Type type)
        {
            return type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false)
                && !typeof(Delegate).IsAssignableFrom(type)
                && type.Assembly != typeof(object).Assembly;
        }

        static object CopyValue(object value, Dictionary<object, Object> map, int depth)
        {
            // A null field stays null in the copy, while the engine's serializer gives a null
            // [Serializable] class field a new default instance.
            if (value == null)
            {
                return null;
            }
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
            }
            Type type = value.GetType();
            if (type.IsValueType || value is string)
            {
                return value;
            }
            // Values nested deeper than MaxDepth become null here; the engine's serializer stops
            // at ten levels.
            if (depth >= MaxDepth)
            {
                return null;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            if (value is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map, depth + 1));
                }
                return copy;
            }
            if (IsPlainSerializableClass(type))
            {
                object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(type, true)
                    : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, copy, type, map, depth + 1);
                return copy;
            }
            return value;
        }
    }
}
