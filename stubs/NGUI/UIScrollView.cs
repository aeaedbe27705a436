// Stands in for the UI kit's UIScrollView (with the project's modified member dragEffect): content
// put back by ResetPosition. There is no pointer to drag it, so dragEffect stays zero and
// onDragFinished is not called.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();

    /// <summary>Called when the pointer that dragged the content is released.</summary>
    public OnDragNotification onDragFinished;

    /// <summary>Movement of the last drag step; zero when the content is not being dragged.</summary>
    public Vector3 dragEffect;

    private Vector3 mStartPosition;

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
}
