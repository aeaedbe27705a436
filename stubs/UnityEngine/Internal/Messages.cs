// Not part of the engine's API: how the engine stand-in finds and calls a script's methods by name
// (life-cycle methods, Invoke, SendMessage), public or private, on the script's class or a base class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Internal
{
    static class Messages
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string), MethodInfo[]> s_methods = new Dictionary<(Type, string), MethodInfo[]>();

        // The methods of that name taking 0 or 1 argument, most derived first (engine classes excluded).
        static MethodInfo[] Named(Type type, string name)
        {
            lock (s_methods)
            {
                if (s_methods.TryGetValue((type, name), out MethodInfo[] cached))
                {
                    return cached;
                }
                List<MethodInfo> found = new List<MethodInfo>();
                HashSet<MethodInfo> overridden = new HashSet<MethodInfo>();
                for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(Declared))
                    {
                        if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length > 1)
                        {
                            continue;
                        }
                        MethodInfo definition = m.GetBaseDefinition();
                        if (overridden.Contains(definition))
                        {
                            continue;
                        }
                        overridden.Add(definition);
                        found.Add(m);
                    }
                }
                MethodInfo[] result = found.ToArray();
                s_methods[(type, name)] = result;
                return result;
            }
        }

        // The parameterless method of that name, or null.
        internal static MethodInfo Find(Type type, string name)
        {
            foreach (MethodInfo m in Named(type, name))
            {
                if (m.GetParameters().Length == 0)
                {
                    return m;
                }
            }
            return null;
        }

        // Calls the parameterless method of that name if the script has one.
        internal static bool Call(MonoBehaviour target, string name)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null)
            {
                return false;
            }
            Invoke(target, m, Array.Empty<object>());
            return true;
        }

        // SendMessage to one object: every script on it that has the method gets the call. Inactive
        // objects get no messages.
        internal static bool Send(GameObject go, string name, object value)
        {
            if (!go.activeInHierarchy)
            {
                return false;
            }
            bool received = false;
            foreach (Component c in go.m_components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.m_destroyed)
                {
                    continue;
                }
                MethodInfo[] methods = Named(mb.GetType(), name);
                if (methods.Length == 0)
                {
                    continue;
                }
                received = true;
                MethodInfo chosen = null;
                object[] args = null;
                foreach (MethodInfo m in methods)
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                    {
                        chosen = m;
                        args = new object[] { value };
                        break;
                    }
                }
                if (chosen == null)
                {
                    foreach (MethodInfo m in methods)
                    {
                        if (m.GetParameters().Length == 0)
                        {
                            chosen = m;
                            args = Array.Empty<object>();
                            break;
                        }
                    }
                }
                if (chosen == null)
                {
                    Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + ": the argument "
                        + (value == null ? "null" : value.GetType().Name) + " does not fit its parameter.");
                    continue;
                }
                Invoke(mb, chosen, args);
            }
            return received;
        }

        internal static void CheckReceiver(bool received, string name, SendMessageOptions options)
        {
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + name + " has no receiver!");
            }
        }

        // An exception in a script is logged and the frame goes on, as in the engine. A method that
        // returns an IEnumerator runs as a coroutine.
        static void Invoke(MonoBehaviour target, MethodInfo m, object[] args)
        {
            object result;
            try
            {
                result = m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return;
            }
            if (result is IEnumerator routine)
            {
                target.StartCoroutine(routine);
            }
        }
    }
}
