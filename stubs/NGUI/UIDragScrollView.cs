// Stands in for the UI kit's UIDragScrollView: passes the presses and drags its object receives on
// to the scroll view above it.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    private void Start()
    {
        if (scrollView == null)
        {
            scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        }
    }

    private void OnPress(bool pressed)
    {
        if (!enabled || scrollView == null)
        {
            return;
        }
        if (pressed)
        {
            UICamera.currentTouch.dragged = null;
        }
        scrollView.Press(pressed);
        if (!pressed)
        {
            UICamera.currentTouch.dragged = null;
        }
    }

    private void OnDrag(Vector2 delta)
    {
        if (!enabled || scrollView == null)
        {
            return;
        }
        UICamera.currentTouch.dragged = gameObject;
        scrollView.Drag(delta);
    }
}
