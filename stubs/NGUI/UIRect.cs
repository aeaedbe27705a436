// Stands in for the UI kit's UIRect: the base of widgets and panels, with an alpha and the start hook.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    /// <summary>Opacity of this rectangle (0..1), before its parents' alpha is applied.</summary>
    public abstract float alpha { get; set; }

    /// <summary>
    /// Opacity with the alpha of every UIRect above this one multiplied in.
    /// </summary>
    internal float finalAlpha
    {
        get
        {
            float a = alpha;
            for (Transform t = transform.parent; t != null; t = t.parent)
            {
                UIRect r = t.GetComponent<UIRect>();
                if (r != null)
                {
                    a *= r.alpha;
                }
            }
            return a;
        }
    }

    protected void Start()
    {
        OnStart();
    }

    protected virtual void OnStart()
    {
    }
}
