// Not part of the engine's API: the engine's own frame loop, which the host (stubs/Player) calls. It keeps
// the scene's objects and scripts, and each Step runs one frame: Start for new scripts, Update, Invoke
// calls and coroutines, LateUpdate, OnGUI (keeping what it drew), then the destroys and level load asked
// for during the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.Internal
{
    public static class PlayerLoop
    {
        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static readonly List<Animation> s_animations = new List<Animation>();
        static readonly List<Invocation> s_invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();
        static string s_levelToLoad;
        internal static bool LoadingLevel
        {
            get { return s_levelToLoad != null; }
        }

        // The textures the last OnGUI pass drew (Graphics.DrawTexture), for the host's show.
        public static readonly List<string> Drawn = new List<string>();

        // Application.Quit was called; the host stops after this frame.
        public static bool QuitRequested { get; private set; }

        // Runs one frame that lasted `deltaTime` seconds of real time.
        public static void Step(float deltaTime)
        {
            // No FixedUpdate is ever sent here, while the engine also calls FixedUpdate on fixed
            // time steps within its frame.
            Time.Advance(deltaTime);
            MonoBehaviour[] scripts = s_behaviours.ToArray();
            foreach (MonoBehaviour mb in scripts)
            {
                if (!mb.m_destroyed && mb.m_onEnabled && !mb.m_started)
                {
                    mb.m_started = true;
                    Messages.Call(mb, "Start");
                }
            }
            CallEach(scripts, "Update");
            RunInvokes();
            RunCoroutines(scripts);
            foreach (Animation a in s_animations.ToArray())
            {
                if (!a.m_destroyed && a.enabled && a.gameObject.activeInHierarchy)
                {
                    a.Advance(Time.deltaTime);
                }
            }
            CallEach(scripts, "LateUpdate");
            Drawn.Clear();
            // OnGUI is called once per frame here, while Unity calls it several times per frame,
            // once for each GUI event (layout, repaint and input events).
            CallEach(scripts, "OnGUI");
            RunDestroys();
            if (s_levelToLoad != null)
            {
                LoadLevelNow();
            }
            s_behaviours.RemoveAll(mb => mb.m_destroyed);
            s_objects.RemoveAll(go => go.m_destroyed);
            s_animations.RemoveAll(a => a.m_destroyed);
        }

        // The program ends: OnApplicationQuit to every script, then every object is destroyed
        // (OnDisable, OnDestroy).
        public static void Shutdown()
        {
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
            {
                if (!mb.m_destroyed)
                {
                    Messages.Call(mb, "OnApplicationQuit");
                }
            }
            foreach (GameObject go in s_objects.ToArray())
            {
                if (!go.m_destroyed && (object)go.transform.m_parent == null)
                {
                    DestroyNow(go);
                }
            }
            s_behaviours.RemoveAll(mb => mb.m_destroyed);
            s_objects.RemoveAll(go => go.m_destroyed);
        }

        static void CallEach(MonoBehaviour[] scripts, string message)
        {
            foreach (MonoBehaviour mb in scripts)
            {
                if (!mb.m_destroyed && mb.m_started && mb.m_onEnabled)
                {
                    Messages.Call(mb, message);
                }
            }
        }

        internal static void Register(GameObject go)
        {
            if (!go.m_isAsset)
            {
                s_objects.Add(go);
            }
        }

        internal static void Register(MonoBehaviour mb)
        {
            s_behaviours.Add(mb);
        }

        internal static void Register(Animation animation)
        {
            s_animations.Add(animation);
        }

        internal static List<GameObject> SceneObjects()
        {
            return s_objects.FindAll(go => !go.m_destroyed);
        }

        // The live objects of a type on active objects, as FindObjectsOfType sees them.
        internal static List<Object> FindLive(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in SceneObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                foreach (Component c in go.m_components)
                {
                    if (!c.m_destroyed && type.IsInstanceOfType(c))
                    {
                        found.Add(c);
                    }
                }
            }
            return found;
        }

        internal static void RequestQuit()
        {
            QuitRequested = true;
        }

        internal static void RequestLoadLevel(string name)
        {
            s_levelToLoad = name;
        }

        static void LoadLevelNow()
        {
            string name = s_levelToLoad;
            s_levelToLoad = null;
            foreach (GameObject go in SceneObjects())
            {
                if ((object)go.transform.m_parent == null && !go.m_dontDestroyOnLoad)
                {
                    DestroyNow(go);
                }
            }
            Debug.Log("Loaded level '" + name + "' (" + AssetFiles.LoadLevel(name) + " objects of its placeholder).");
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, delay)));
        }

        static void RunDestroys()
        {
            KeyValuePair<Object, float>[] pending = s_destroys.ToArray();
            s_destroys.RemoveAll(p => p.Value <= Time.time);
            foreach (KeyValuePair<Object, float> p in pending)
            {
                if (p.Value <= Time.time)
                {
                    DestroyNow(p.Key);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj))
            {
                return;
            }
            switch (obj)
            {
                case GameObject go:
                    DestroyTree(go);
                    go.transform.AttachTo(null);
                    break;
                case Transform t:
                    Debug.LogError("Can't destroy Transform component of '" + t.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
                    break;
                case Component c:
                    DestroyComponent(c);
                    break;
                default:
                    obj.m_destroyed = true;
                    break;
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.m_children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
            foreach (Component c in go.m_components.ToArray())
            {
                DestroyComponent(c);
            }
            go.m_destroyed = true;
        }

        // A script gets OnDisable (if enabled) and OnDestroy (if it was awoken).
        static void DestroyComponent(Component c)
        {
            if (c.m_destroyed)
            {
                return;
            }
            if (c is MonoBehaviour mb)
            {
                mb.SetEnabledState(false);
                if (mb.m_awoken)
                {
                    Messages.Call(mb, "OnDestroy");
                }
                mb.StopCoroutines();
                mb.CancelInvoke();
            }
            if (!(c is Transform))
            {
                c.m_gameObject.m_components.Remove(c);
            }
            c.m_destroyed = true;
        }

        internal sealed class Invocation
        {
            internal MonoBehaviour m_target;
            internal string m_method;
            internal float m_due;
            internal float m_rate;
            internal bool m_cancelled;
        }

        internal static void AddInvoke(MonoBehaviour target, string methodName, float delay, float rate)
        {
            if (Messages.Find(target.GetType(), methodName) == null)
            {
                Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            Invocation i = new Invocation { m_target = target, m_method = methodName, m_due = Time.time + delay, m_rate = rate };
            target.m_invokes.Add(i);
            s_invokes.Add(i);
        }

        static void RunInvokes()
        {
            foreach (Invocation i in s_invokes.ToArray())
            {
                if (i.m_cancelled || i.m_target.m_destroyed || i.m_due > Time.time)
                {
                    continue;
                }
                if (i.m_rate > 0f)
                {
                    i.m_due += i.m_rate;
                }
                else
                {
                    i.m_cancelled = true;
                    i.m_target.m_invokes.Remove(i);
                }
                Messages.Call(i.m_target, i.m_method);
            }
            s_invokes.RemoveAll(i => i.m_cancelled || i.m_target.m_destroyed);
        }

        static void RunCoroutines(MonoBehaviour[] scripts)
        {
            foreach (MonoBehaviour mb in scripts)
            {
                if (mb.m_destroyed || mb.m_coroutines.Count == 0)
                {
                    continue;
                }
                foreach (Coroutine c in mb.m_coroutines.ToArray())
                {
                    if (c.Ready)
                    {
                        c.Run();
                    }
                }
            }
        }
    }
}
