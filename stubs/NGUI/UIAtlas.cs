// Stands in for the UI kit's UIAtlas: a material and the sprites cut from it. The atlas layout data is
// not loaded, so a sprite asked for by name that the atlas lacks is added blank (no borders).
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    private Material mMaterial;
    private readonly List<UISpriteData> mSprites = new List<UISpriteData>();

    public Material spriteMaterial
    {
        get { return mMaterial; }
        set { mMaterial = value; }
    }

    public UISpriteData GetSprite(string name)
    {
        foreach (UISpriteData sp in mSprites)
        {
            if (sp.name == name)
            {
                return sp;
            }
        }
        UISpriteData blank = new UISpriteData();
        blank.name = name;
        mSprites.Add(blank);
        return blank;
    }
}
