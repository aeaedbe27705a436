// Stands in for the UI kit's UICamera: the event camera's settings and the shared pointer state
// (hovered object, current touch).
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// <summary>A pointer: what it is dragging.</summary>
    public class MouseOrTouch
    {
        public GameObject dragged;
    }

    /// <summary>The pointer whose events are being handled.</summary>
    public static readonly MouseOrTouch currentTouch = new MouseOrTouch();

    /// <summary>The object under the pointer.</summary>
    public static GameObject hoveredObject;

    /// <summary>Layers whose objects receive this camera's events.</summary>
    public LayerMask eventReceiverMask = -1;

    public static bool IsHighlighted(GameObject go)
    {
        return go != null && hoveredObject == go;
    }
}
