// Stands in for the engine's UnityEngine.Input: there is no pointer or touch screen, so no finger
// touches, no mouse button is held and the mouse stays where it is (at first the screen's corner).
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
        static readonly bool[] s_mouseButtons = new bool[3];

        public static Vector3 mousePosition { get; }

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
            return button >= 0 && button < s_mouseButtons.Length && s_mouseButtons[button];
        }
    }
}
