// Stands in for the UI kit's UIWidget: a rectangle with a colour, a size, a depth and a pivot.
// Nothing is drawn, so there is no geometry to rebuild when it changes.
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot
    {
        Left,
        Center,
        Right
    }

    private Color mColor = Color.white;
    private int mWidth = 100;
    private int mHeight = 100;
    private int mDepth;
    private Pivot mPivot = Pivot.Center;
    private Material mMat;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = Mathf.Max(value, 0); }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = Mathf.Max(value, 0); }
    }

    /// <summary>Drawing order within the panel: higher is in front.</summary>
    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public Pivot pivot
    {
        get { return mPivot; }
        set { mPivot = value; }
    }

    public virtual Material material
    {
        get { return mMat; }
        set { mMat = value; }
    }

    /// <summary>
    /// Nothing is drawn, so a changed widget has no geometry to rebuild.
    /// </summary>
    public void MarkAsChanged()
    {
    }

    /// <summary>
    /// The widget was moved under another parent. Its alpha and visibility are read from the
    /// hierarchy each time, so nothing cached needs refreshing.
    /// </summary>
    public void ParentHasChanged()
    {
    }

    /// <summary>
    /// Rounds the position to whole units.
    /// </summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
    }
}
