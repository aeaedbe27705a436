// The host's part, playing the engine's role: it loads the game assembly, starts the component named
// Main on a new GameObject (found by name, as the engine finds a script), runs frames at about 30 per
// second through UnityEngine.Internal.PlayerLoop, and takes typed commands from standard input:
//   click <functionName> [int] [long] [float] [string]   a QuickParamButton with these inspector values
//                                                         gets OnClick, as a button of a screen would
//   type <objectPath> <text>   the text typed into the field at that path (its UIInput's label, or its
//                              UILabel), as the player types into a shown screen
//   press <objectPath>         the object at that path gets OnClick, as the UI camera sends it to the
//                              object under the pointer, nothing to a disabled button (in a path, name#n
//                              is the n-th shown object of that name, as `show` writes it)
//   show [objectPath]          the shown objects under that path (every shown screen without one) as
//                              an indented tree of names, each with its label text, sprite, input
//                              value, toggle, button functionName / onClick methods, a model's place
//                              (without a path, then the textures the last frame drew over them)
//   tap <x> <z>                the finger on the city's ground point (x, 0, z), as the scene's Main
//                              Camera shows it, for one frame and lifted on the next (a click there)
//   drag <x1> <z1> <x2> <z2>   the finger down on the first ground point, moved to the second over
//                              10 frames, lifted on the next
//   frames N      run N frames before the next command
//   wait S        run S seconds before the next command
//   quit          stop (OnApplicationQuit, OnDestroy) and exit
// Option --frames N stops after N frames. The log (Debug) goes to standard output.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.Internal;

namespace Player
{
    static class Program
    {
        const float FrameSeconds = 1f / 30f;
        const string ButtonObjectName = "PlayerClickButton";
        const int DragSteps = 10;

        static readonly BlockingCollection<string> s_commands = new BlockingCollection<string>();
        static Assembly s_game;
        static int s_holdFrames;
        static float s_holdUntil = -1f;
        // The pointer's states still to come, one set before each frame (screen point, held).
        static readonly Queue<(Vector2, bool)> s_pointerSteps = new Queue<(Vector2, bool)>();

        static int Main(string[] args)
        {
            int frameLimit = -1;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--frames" && i + 1 < args.Length && int.TryParse(args[i + 1], out int n))
                {
                    frameLimit = n;
                    i++;
                }
                else
                {
                    Console.Error.WriteLine("usage: Player [--frames N]");
                    return 2;
                }
            }

            s_game = Assembly.Load("LittleEmpire2");
            Type mainType = FindScript("Main");
            if (mainType == null)
            {
                Console.Error.WriteLine("error: the game assembly has no component class named Main.");
                return 1;
            }
            new GameObject("Main").AddComponent(mainType);

            Thread reader = new Thread(ReadCommands) { IsBackground = true, Name = "stdin" };
            reader.Start();

            Stopwatch clock = Stopwatch.StartNew();
            double last = 0;
            int frames = 0;
            while (frameLimit < 0 || frames < frameLimit)
            {
                if (!RunCommands())
                {
                    break;
                }
                if (s_pointerSteps.Count > 0)
                {
                    (Vector2 position, bool held) = s_pointerSteps.Dequeue();
                    UnityEngine.Internal.Pointer.Set(position, held);
                }
                double now = clock.Elapsed.TotalSeconds;
                PlayerLoop.Step((float)(now - last));
                last = now;
                frames++;
                if (s_holdFrames > 0)
                {
                    s_holdFrames--;
                }
                if (PlayerLoop.QuitRequested)
                {
                    break;
                }
                double spare = FrameSeconds - (clock.Elapsed.TotalSeconds - now);
                if (spare > 0)
                {
                    Thread.Sleep(TimeSpan.FromSeconds(spare));
                }
            }
            PlayerLoop.Shutdown();
            return 0;
        }

        // A class deriving from MonoBehaviour with that name, in the global namespace first.
        static Type FindScript(string name)
        {
            Type found = null;
            foreach (Type t in s_game.GetTypes())
            {
                if (t.Name == name && typeof(MonoBehaviour).IsAssignableFrom(t) && (found == null || t.Namespace == null))
                {
                    found = t;
                }
            }
            return found;
        }

        static void ReadCommands()
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length > 0)
                {
                    s_commands.Add(line);
                }
            }
        }

        // Runs the typed commands due before this frame; false when the program should stop.
        static bool RunCommands()
        {
            while (s_holdFrames == 0 && Time.time >= s_holdUntil && s_pointerSteps.Count == 0 && s_commands.TryTake(out string line))
            {
                Console.Out.WriteLine("> " + line);
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                switch (words[0])
                {
                    case "click":
                        Click(words, line);
                        break;
                    case "type":
                        TypeText(words, line);
                        break;
                    case "press":
                        Press(words);
                        break;
                    case "show":
                        Show(words);
                        break;
                    case "tap":
                    case "drag":
                        Finger(words);
                        break;
                    case "frames":
                        if (words.Length > 1 && int.TryParse(words[1], out int n))
                        {
                            s_holdFrames = Math.Max(0, n);
                        }
                        break;
                    case "wait":
                        if (words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                        {
                            s_holdUntil = Time.time + seconds;
                        }
                        break;
                    case "quit":
                        return false;
                    default:
                        Console.Out.WriteLine("unknown command: " + words[0] + " (click, type, press, show, tap, drag, frames, wait, quit)");
                        break;
                }
            }
            return true;
        }

        // click <functionName> [int] [long] [float] [string]: the player's button (made once) gets the
        // values in its inspector fields and OnClick, as a button of a screen's layout would.
        static void Click(string[] words, string line)
        {
            if (words.Length < 2)
            {
                Console.Out.WriteLine("usage: click <functionName> [int] [long] [float] [string]");
                return;
            }
            Type buttonType = FindScript("QuickParamButton");
            if (buttonType == null)
            {
                Console.Out.WriteLine("error: the game assembly has no component class named QuickParamButton.");
                return;
            }
            int intValue = 0;
            long longValue = 0;
            float floatValue = 0f;
            if ((words.Length > 2 && !int.TryParse(words[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out intValue))
                || (words.Length > 3 && !long.TryParse(words[3], NumberStyles.Integer, CultureInfo.InvariantCulture, out longValue))
                || (words.Length > 4 && !float.TryParse(words[4], NumberStyles.Float, CultureInfo.InvariantCulture, out floatValue)))
            {
                Console.Out.WriteLine("usage: click <functionName> [int] [long] [float] [string]");
                return;
            }
            GameObject holder = GameObject.Find(ButtonObjectName) ?? new GameObject(ButtonObjectName);
            Component button = holder.GetComponent(buttonType) ?? holder.AddComponent(buttonType);
            SetField(button, "functionName", words[1]);
            SetField(button, "_int", intValue);
            SetField(button, "_long", longValue);
            SetField(button, "_float", floatValue);
            SetField(button, "_string", words.Length > 5 ? RestOfLine(line, 5) : null);
            button.SendMessage("OnClick", null, SendMessageOptions.RequireReceiver);
        }

        // type <objectPath> <text>: the shown object at that path gets the text in its field.
        static void TypeText(string[] words, string line)
        {
            GameObject target = words.Length > 1 ? Find(words[1]) : null;
            if (target == null)
            {
                Console.Out.WriteLine(words.Length > 1 ? "error: no shown object " + words[1] + "." : "usage: type <objectPath> <text>");
                return;
            }
            UIInput input = target.GetComponent<UIInput>();
            UILabel label = input != null ? input.label : target.GetComponent<UILabel>();
            if (label == null)
            {
                Console.Out.WriteLine("error: " + words[1] + " has no text field.");
                return;
            }
            label.text = RestOfLine(line, 2);
        }

        // press <objectPath>: OnClick to the shown object at that path.
        static void Press(string[] words)
        {
            GameObject target = words.Length > 1 ? Find(words[1]) : null;
            if (target == null)
            {
                Console.Out.WriteLine(words.Length > 1 ? "error: no shown object " + words[1] + "." : "usage: press <objectPath>");
                return;
            }
            // A disabled button's collider is off, so the UI camera sends it nothing.
            UIButton button = target.GetComponent<UIButton>();
            if (button != null && !button.isEnabled)
            {
                Console.Out.WriteLine("error: " + words[1] + " is disabled.");
                return;
            }
            target.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        }

        // tap <x> <z> / drag <x1> <z1> <x2> <z2>: the pointer's states for the next frames, at the screen
        // points where the Main Camera shows those ground points: down; moved (drag); up.
        static void Finger(string[] words)
        {
            int count = words[0] == "tap" ? 2 : 4;
            float[] v = new float[count];
            for (int i = 0; i < count; i++)
            {
                if (words.Length != count + 1 || !float.TryParse(words[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out v[i]))
                {
                    Console.Out.WriteLine(count == 2 ? "usage: tap <x> <z>" : "usage: drag <x1> <z1> <x2> <z2>");
                    return;
                }
            }
            Camera camera = GameObject.Find("Main Camera")?.GetComponent<Camera>();
            if (camera == null)
            {
                Console.Out.WriteLine("error: no Main Camera in the scene.");
                return;
            }
            Vector2 from = camera.WorldToScreenPoint(new Vector3(v[0], 0f, v[1]));
            Vector2 to = count == 2 ? from : (Vector2)camera.WorldToScreenPoint(new Vector3(v[2], 0f, v[3]));
            s_pointerSteps.Enqueue((from, true));
            for (int step = 1; count == 4 && step <= DragSteps; step++)
            {
                s_pointerSteps.Enqueue((from + (to - from) * ((float)step / DragSteps), true));
            }
            s_pointerSteps.Enqueue((to, false));
        }

        // show [objectPath]: the shown object at that path, or every shown root but the player's button,
        // with the descendants that show something; the names of a line's ancestors make its path.
        static void Show(string[] words)
        {
            if (words.Length > 1)
            {
                GameObject target = Find(words[1]);
                Console.Out.Write(target == null ? "error: no shown object " + words[1] + ".\n" : ShowTree(target.transform, words[1], 0, true));
                return;
            }
            foreach (Transform root in UnityEngine.Object.FindObjectsOfType<Transform>())
            {
                if (root.parent == null && root.name != ButtonObjectName)
                {
                    Console.Out.Write(ShowTree(root, root.name, 0, false));
                }
            }
            foreach (string drawn in PlayerLoop.Drawn)
            {
                Console.Out.WriteLine("drawn " + drawn);
            }
        }

        // The object's line and its shown children's, indented; empty when none shows anything (unless always).
        static string ShowTree(Transform t, string name, int depth, bool always)
        {
            string below = "";
            Dictionary<string, int> seen = new Dictionary<string, int>();
            foreach (Transform child in t)
            {
                if (child.gameObject.activeInHierarchy)
                {
                    // The n-th shown child of a name is written name#n, as `press` and `type` take it.
                    seen[child.name] = seen.TryGetValue(child.name, out int n) ? n + 1 : 1;
                    below += ShowTree(child, seen[child.name] > 1 ? child.name + "#" + seen[child.name] : child.name, depth + 1, false);
                }
            }
            string shows = Shows(t.gameObject);
            return shows.Length > 0 || below.Length > 0 || always ? new string(' ', 2 * depth) + name + shows + "\n" + below : "";
        }

        // What the object's enabled components show: label text, sprite, input, toggle, a model's place,
        // button function.
        static string Shows(GameObject go)
        {
            string shows = "";
            foreach (Component c in go.GetComponents<Component>())
            {
                FieldInfo function = c.GetType().GetField("functionName", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (c is Behaviour b && !b.enabled)
                {
                    continue;
                }
                if (c is UILabel label)
                {
                    shows += " text \"" + (label.text ?? "").Replace("\n", "\\n") + "\"";
                }
                else if (c is UISprite sprite)
                {
                    shows += " sprite " + sprite.spriteName;
                }
                else if (c is UIInput input)
                {
                    shows += " input \"" + (input.label != null ? input.label.text : "") + "\"";
                }
                else if (c is UIToggle toggle)
                {
                    shows += " toggle " + (toggle.value ? "on" : "off");
                }
                else if (c is UIButton button && button.onClick.Count > 0)
                {
                    // The delegates' methods, from the kit's private fields (as its inspector shows them).
                    shows += " onClick";
                    foreach (EventDelegate del in button.onClick)
                    {
                        Delegate call = typeof(EventDelegate).GetField("mCallback", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(del) as Delegate;
                        shows += " " + (call?.Method.Name ?? typeof(EventDelegate).GetField("mMethodName", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(del));
                    }
                }
                else if (c is Renderer)
                {
                    shows += " model at " + go.transform.position;
                }
                else if (function != null && function.FieldType == typeof(string))
                {
                    shows += " button " + function.GetValue(c);
                }
            }
            return shows;
        }

        // The shown object at a path of names from a root, as GameObject.Find takes it; a name written
        // name#n is the n-th shown object of that name there.
        static GameObject Find(string path)
        {
            if (path.IndexOf('#') < 0)
            {
                return GameObject.Find(path);
            }
            Transform at = null;
            foreach (string part in path.Split('/'))
            {
                string name = part;
                int n = 1;
                int hash = part.LastIndexOf('#');
                if (hash > 0 && int.TryParse(part.Substring(hash + 1), out int index))
                {
                    name = part.Substring(0, hash);
                    n = index;
                }
                Transform found = null;
                foreach (Transform t in at == null ? UnityEngine.Object.FindObjectsOfType<Transform>() : at.Cast<Transform>())
                {
                    if ((at != null || t.parent == null) && t.name == name && t.gameObject.activeInHierarchy && --n == 0)
                    {
                        found = t;
                        break;
                    }
                }
                if (found == null)
                {
                    return null;
                }
                at = found;
            }
            return at.gameObject;
        }

        // The line from its n-th word on (so the string value may hold spaces).
        static string RestOfLine(string line, int n)
        {
            int i = 0;
            for (int word = 0; word < n; word++)
            {
                while (i < line.Length && line[i] == ' ')
                {
                    i++;
                }
                while (i < line.Length && line[i] != ' ')
                {
                    i++;
                }
            }
            return line.Substring(i).Trim();
        }

        static void SetField(object target, string name, object value)
        {
            FieldInfo f = target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f == null)
            {
                Console.Out.WriteLine("error: " + target.GetType().Name + " has no field " + name + ".");
                return;
            }
            f.SetValue(target, value);
        }
    }
}
