// Stands in for the UI kit's UIScrollView (with the project's modified member dragEffect): content
// moved by drags, put back by ResetPosition, telling onDragFinished when a drag ends.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();

    /// <summary>Called when the pointer that dragged the content is released.</summary>
    public OnDragNotification onDragFinished;

    /// <summary>Movement of the last drag step; zero when the content is not being dragged.</summary>
    public Vector3 dragEffect;

    private Vector3 mStartPosition;
    private bool mPressed;

    private void Awake()
    {
        mStartPosition = transform.localPosition;
    }

    /// <summary>
    /// Puts the content back where it started, stopping any spring moving it.
    /// </summary>
    public void ResetPosition()
    {
        SpringPanel spring = GetComponent<SpringPanel>();
        if (spring != null)
        {
            spring.enabled = false;
        }
        transform.localPosition = mStartPosition;
        dragEffect = Vector3.zero;
    }

    /// <summary>
    /// The pointer over the content went down or up.
    /// </summary>
    public void Press(bool pressed)
    {
        mPressed = pressed;
        if (!pressed)
        {
            dragEffect = Vector3.zero;
            if (onDragFinished != null)
            {
                onDragFinished();
            }
        }
    }

    /// <summary>
    /// Moves the content by the pointer's movement while it is pressed.
    /// </summary>
    public void Drag(Vector2 delta)
    {
        if (!mPressed)
        {
            return;
        }
        dragEffect = new Vector3(delta.x, delta.y, 0f);
        transform.localPosition = transform.localPosition + dragEffect;
    }
}
