// Not part of the engine's API: the host's. The host (stubs/Player) sets here where the mouse is on the
// screen and whether its left button is held, as a player's finger or mouse would; Input reads it.
namespace UnityEngine.Internal
{
    public static class Pointer
    {
        internal static Vector3 Position { get; private set; }

        internal static bool Held { get; private set; }

        // The pointer is at that screen point (pixels, origin at the bottom left), pressed or not.
        public static void Set(Vector2 screenPosition, bool held)
        {
            Position = new Vector3(screenPosition.x, screenPosition.y, 0f);
            Held = held;
        }
    }
}
