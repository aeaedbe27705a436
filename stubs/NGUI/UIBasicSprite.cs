// Stands in for the UI kit's UIBasicSprite: a widget showing an image, how it is laid out and how
// much of it is filled.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    public enum Type
    {
        Simple,
        Sliced
    }

    private Type mType = Type.Simple;
    private float mFillAmount = 1f;

    public Type type
    {
        get { return mType; }
        set { mType = value; }
    }

    /// <summary>Part of the image shown (0..1).</summary>
    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }

    /// <summary>Slice borders in pixels: x left, y bottom, z right, w top.</summary>
    public virtual Vector4 border
    {
        get { return new Vector4(0f, 0f, 0f, 0f); }
    }
}
