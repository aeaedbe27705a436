// Stands in for the UI kit's UISprite (with the project's modified members SpriteName, SpriteKey and
// ChangeUVRectOffset): a sprite of an atlas, known by name.
using UnityEngine;

public class UISprite : UIBasicSprite
{
    private UIAtlas mAtlas;
    [SerializeField] private string mSpriteName;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    /// <summary>The modified kit's other name for spriteName.</summary>
    public string SpriteName
    {
        get { return spriteName; }
        set { spriteName = value; }
    }

    /// <summary>The modified kit's other name for spriteName.</summary>
    public string SpriteKey
    {
        get { return spriteName; }
        set { spriteName = value; }
    }

    /// <summary>Borders of the current sprite of the atlas.</summary>
    public override Vector4 border
    {
        get
        {
            if (mAtlas == null || mSpriteName == null)
            {
                return base.border;
            }
            UISpriteData sp = mAtlas.GetSprite(mSpriteName);
            return new Vector4(sp.borderLeft, sp.borderBottom, sp.borderRight, sp.borderTop);
        }
    }

    /// <summary>
    /// Shows only part of the sprite (pixels cut from its left, bottom, right and top). Nothing is
    /// drawn, so there is no rectangle to cut.
    /// </summary>
    public void ChangeUVRectOffset(int left, int bottom, int right, int top)
    {
    }
}
