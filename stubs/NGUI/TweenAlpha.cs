// Stands in for the UI kit's TweenAlpha: tweens the alpha of the widget or panel on its object.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;

    public float to = 1f;

    private UIRect mRect;

    private UIRect Rect
    {
        get
        {
            if (mRect == null)
            {
                mRect = GetComponent<UIRect>();
                if (mRect == null)
                {
                    mRect = GetComponentInChildren<UIRect>();
                }
            }
            return mRect;
        }
    }

    /// <summary>The current alpha of the tweened widget or panel.</summary>
    public float value
    {
        get { return Rect != null ? Rect.alpha : 1f; }
        set
        {
            if (Rect != null)
            {
                Rect.alpha = value;
            }
        }
    }

    protected override void OnUpdate(float factor)
    {
        value = Mathf.Lerp(from, to, factor);
    }
}
