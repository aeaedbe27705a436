// Stands in for the UI kit's UIPanel: the root of a group of widgets, with its own alpha.
using UnityEngine;

public class UIPanel : UIRect
{
    private float mAlpha = 1f;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    /// <summary>
    /// Nothing is drawn, so the panel has no draw calls to rebuild.
    /// </summary>
    public void SetDirty()
    {
    }

    /// <summary>
    /// Whether the widget is shown: enabled, active in the hierarchy and not faded out. (Clip
    /// regions are not kept, so a widget is never clipped away.)
    /// </summary>
    public bool IsVisible(UIWidget w)
    {
        return w != null && w.enabled && w.gameObject.activeInHierarchy && w.finalAlpha > 0.001f;
    }
}
