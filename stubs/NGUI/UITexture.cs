// Stands in for the UI kit's UITexture: a widget showing the main texture of its material.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    /// <summary>
    /// Sizes the widget to its texture's pixels (and rounds its position).
    /// </summary>
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        Texture tex = material != null ? material.mainTexture : null;
        if (tex != null)
        {
            width = tex.width;
            height = tex.height;
        }
    }
}
