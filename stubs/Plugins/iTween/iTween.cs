// Stands in for the iTween animation plugin: each tween is an iTween component on the animated
// GameObject that moves the value, position, scale or rotation over frames (after an optional delay,
// with easing), sends "onupdate"/"oncomplete" messages by name, and removes itself when done. Also
// the Catmull-Rom path helpers (PointOnPath, PutOnPath) and DrawPath (nothing is drawn).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Holds only seven of iTween's easing curves; its other curve names do not exist in this stub.
    /// </summary>
    public enum EaseType
    {
        linear,
        easeOutExpo,
        easeInOutCubic,
        easeInOutExpo,
        easeInBack,
        easeOutBack,
        easeOutBounce
    }

    /// <summary>
    /// Only none is defined: iTween's loop and pingPong are missing, so no tween repeats in this
    /// stub.
    /// </summary>
    public enum LoopType
    {
        none
    }

    private enum Kind
    {
        Value,
        Move,
        MovePath,
        Scale,
        Shake,
        Rotate
    }

    private Kind kind;
    private Hashtable args;
    private float time = 1f;
    private float delay;
    private float elapsed;
    private bool started;
    private EaseType easeType = EaseType.easeOutExpo;
    private bool isLocal;

    private float fromValue;
    private float toValue;
    private Vector3 fromVector;
    private Vector3 toVector;
    private Quaternion fromRotation;
    private Quaternion toRotation;
    private Vector3[] path;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        // An odd count drops the last key silently in this stub, while iTween logs an error and
        // gives null.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    /// <summary>
    /// Tweens a number from "from" to "to" and sends it to the "onupdate" method each frame.
    /// </summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Value, args);
    }

    /// <summary>
    /// Moves to "position" (local with "islocal"), or along the points of "path".
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args.Contains("path") ? Kind.MovePath : Kind.Move, args);
    }

    /// <summary>
    /// Sets the scale given by "x", "y", "z" at once and tweens back to the current scale.
    /// </summary>
    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, Kind.Scale, args);
        tween.toVector = target.transform.localScale;
        tween.fromVector = new Vector3(Number(args, "x", tween.toVector.x), Number(args, "y", tween.toVector.y), Number(args, "z", tween.toVector.z));
        target.transform.localScale = tween.fromVector;
    }

    /// <summary>
    /// Shakes the position by up to "amount" on each axis, fading out, then puts it back.
    /// </summary>
    public static void ShakePosition(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Shake, args);
    }

    public static void RotateTo(GameObject target, Vector3 rotation, float time)
    {
        Launch(target, Kind.Rotate, Hash("rotation", rotation, "time", time));
    }

    private static iTween Launch(GameObject target, Kind kind, Hashtable args)
    {
        // Each call adds another component and never stops an earlier tween of the same kind on
        // the object, unlike iTween, which removes the conflicting one.
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        // Only "time" sets the length in this stub; iTween can also derive it from a "speed" key,
        // which is ignored here.
        tween.time = Number(args, "time", 1f);
        tween.delay = Number(args, "delay", 0f);
        tween.isLocal = args.Contains("islocal") && (bool)args["islocal"];
        if (args.Contains("easetype"))
        {
            // A string ease name throws on this cast in this stub, while iTween also accepts the
            // name as a string.
            tween.easeType = (EaseType)args["easetype"];
        }
        return tween;
    }

    // Whole and double numbers in the table are read as floats.
    private static float Number(Hashtable args, string key, float fallback)
    {
        return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback;
    }

    private Vector3 Position
    {
        get { return isLocal ? transform.localPosition : transform.position; }
        set
        {
            if (isLocal)
            {
                transform.localPosition = value;
            }
            else
            {
                transform.position = value;
            }
        }
    }

    private void Begin()
    {
        switch (kind)
        {
            case Kind.Value:
                fromValue = Number(args, "from", 0f);
                toValue = Number(args, "to", 0f);
                break;
            case Kind.Move:
                fromVector = Position;
                toVector = (Vector3)args["position"];
                break;
            case Kind.MovePath:
                Vector3[] points = (Vector3[])args["path"];
                // The object first travels from where it is to the start of the path.
                if (points.Length > 0 && points[0] == Position)
                {
                    path = points;
                }
                else
                {
                    path = new Vector3[points.Length + 1];
                    path[0] = Position;
                    Array.Copy(points, 0, path, 1, points.Length);
                }
                break;
            case Kind.Shake:
                fromVector = Position;
                toVector = (Vector3)args["amount"];
                break;
            case Kind.Rotate:
                fromRotation = transform.rotation;
                toRotation = Quaternion.Euler((Vector3)args["rotation"]);
                break;
        }
    }

    private void Apply(float t)
    {
        float e = Ease(easeType, t);
        switch (kind)
        {
            case Kind.Value:
                float value = fromValue + (toValue - fromValue) * e;
                if (args.Contains("onupdate"))
                {
                    Target("onupdatetarget").SendMessage((string)args["onupdate"], value, SendMessageOptions.DontRequireReceiver);
                }
                break;
            case Kind.Move:
                Position = fromVector + (toVector - fromVector) * e;
                break;
            case Kind.MovePath:
                Position = PointOnPath(path, e);
                if (args.Contains("orienttopath") && (bool)args["orienttopath"] && e < 1f)
                {
                    Vector3 ahead = PointOnPath(path, Mathf.Min(1f, e + 0.05f));
                    transform.LookAt(isLocal && transform.parent != null ? transform.parent.TransformPoint(ahead) : ahead);
                }
                break;
            case Kind.Scale:
                transform.localScale = fromVector + (toVector - fromVector) * e;
                break;
            case Kind.Shake:
                if (t < 1f)
                {
                    float fade = 1f - t;
                    Position = fromVector + new Vector3(UnityEngine.Random.Range(-toVector.x, toVector.x), UnityEngine.Random.Range(-toVector.y, toVector.y), UnityEngine.Random.Range(-toVector.z, toVector.z)) * fade;
                }
                else
                {
                    Position = fromVector;
                }
                break;
            case Kind.Rotate:
                transform.rotation = Quaternion.Lerp(fromRotation, toRotation, e);
                break;
        }
    }

    private GameObject Target(string key)
    {
        GameObject target = args.Contains(key) ? args[key] as GameObject : null;
        return target != null ? target : gameObject;
    }

    private void Update()
    {
        if (delay > 0f)
        {
            delay -= Time.deltaTime;
            if (delay > 0f)
            {
                return;
            }
        }
        if (!started)
        {
            started = true;
            Begin();
        }
        elapsed += Time.deltaTime;
        float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        Apply(t);
        if (t >= 1f)
        {
            Destroy(this);
            if (args.Contains("oncomplete"))
            {
                // "oncompleteparams" is ignored in this stub, so the method gets no argument,
                // unlike iTween, which passes it.
                Target("oncompletetarget").SendMessage((string)args["oncomplete"], SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    // Easing curves: t in 0..1 to progress (0 at the start, 1 at the end; "back" curves overshoot).
    private static float Ease(EaseType type, float t)
    {
        const float back = 1.70158f;
        switch (type)
        {
            case EaseType.easeOutExpo:
                return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
            case EaseType.easeInOutCubic:
                return t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 3f) / 2f;
            case EaseType.easeInOutExpo:
                if (t <= 0f || t >= 1f)
                {
                    return t <= 0f ? 0f : 1f;
                }
                return t < 0.5f ? Mathf.Pow(2f, 20f * t - 10f) / 2f : (2f - Mathf.Pow(2f, -20f * t + 10f)) / 2f;
            case EaseType.easeInBack:
                return t * t * ((back + 1f) * t - back);
            case EaseType.easeOutBack:
                float u = t - 1f;
                return u * u * ((back + 1f) * u + back) + 1f;
            case EaseType.easeOutBounce:
                return Bounce(t);
            default:
                return t;
        }
    }

    private static float Bounce(float t)
    {
        const float n = 7.5625f;
        const float d = 2.75f;
        if (t < 1f / d)
        {
            return n * t * t;
        }
        if (t < 2f / d)
        {
            t -= 1.5f / d;
            return n * t * t + 0.75f;
        }
        if (t < 2.5f / d)
        {
            t -= 2.25f / d;
            return n * t * t + 0.9375f;
        }
        t -= 2.625f / d;
        return n * t * t + 0.984375f;
    }

    /// <summary>
    /// The point at percent (0..1) along a Catmull-Rom curve through the points; each span between
    /// two points takes an equal share of percent.
    /// </summary>
    public static Vector3 PointOnPath(Vector3[] path, float percent)
    {
        if (path.Length == 1)
        {
            return path[0];
        }
        // The curve is extended past both ends by mirroring the neighbouring point.
        Vector3[] pts = new Vector3[path.Length + 2];
        Array.Copy(path, 0, pts, 1, path.Length);
        pts[0] = path[0] + (path[0] - path[1]);
        pts[pts.Length - 1] = path[path.Length - 1] + (path[path.Length - 1] - path[path.Length - 2]);

        percent = Mathf.Clamp01(percent);
        int sections = pts.Length - 3;
        int i = Mathf.Min(Mathf.FloorToInt(percent * sections), sections - 1);
        float u = percent * sections - i;
        Vector3 a = pts[i];
        Vector3 b = pts[i + 1];
        Vector3 c = pts[i + 2];
        Vector3 d = pts[i + 3];
        return ((b * 3f - a - c * 3f + d) * (u * u * u) + (a * 2f - b * 5f + c * 4f - d) * (u * u) + (c - a) * u + b * 2f) * 0.5f;
    }

    public static Vector3 PointOnPath(Transform[] path, float percent)
    {
        return PointOnPath(Positions(path), percent);
    }

    public static void PutOnPath(GameObject target, Transform[] path, float percent)
    {
        target.transform.position = PointOnPath(path, percent);
    }

    // Editor drawing: nothing is drawn.
    public static void DrawPath(Vector3[] path)
    {
    }

    public static void DrawPath(Transform[] path, Color color)
    {
        // Only the colour is set in this stub; iTween draws the curve with Gizmos lines.
        Gizmos.color = color;
    }

    private static Vector3[] Positions(Transform[] path)
    {
        Vector3[] points = new Vector3[path.Length];
        for (int i = 0; i < path.Length; i++)
        {
            points[i] = path[i].position;
        }
        return points;
    }
}
