// Stands in for the engine's UnityEngine.Input: no touch screen, so no finger touches; the mouse (its
// position and left button) is the one the host sets through UnityEngine.Internal.Pointer (at first at
// the screen's corner, not held); the other buttons are never held.
using UnityEngine.Internal;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public Vector2 position { get; }

        public TouchPhase phase { get; }
    }

    public sealed class Input
    {
        static readonly Touch[] s_touches = new Touch[0];

        public static Vector3 mousePosition
        {
            get { return Pointer.Position; }
        }

        public static int touchCount
        {
            get { return s_touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= s_touches.Length)
            {
                throw new UnityException("Index out of bounds.");
            }
            return s_touches[index];
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && Pointer.Held;
        }
    }
}
