// Stands in for the UI kit's NGUITools: helpers to add children and sprites, to show or hide
// objects, and the kit's sound volume.
using UnityEngine;

public static class NGUITools
{
    /// <summary>Volume of the kit's interface sounds (0..1).</summary>
    public static float soundVolume { get; set; } = 1f;

    public static void SetActive(GameObject go, bool state)
    {
        if (go != null)
        {
            go.SetActive(state);
        }
    }

    /// <summary>
    /// An instance of prefab placed under parent at its origin, unrotated and unscaled, on its layer.
    /// </summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)Object.Instantiate(prefab);
        if (parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    /// <summary>
    /// A new child of go holding a sprite of the atlas, drawn in front of go's other widgets (sliced
    /// when the sprite has borders).
    /// </summary>
    public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
    {
        int depth = 0;
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
        {
            depth = Mathf.Max(depth, w.depth + 1);
        }
        GameObject child = new GameObject("Sprite");
        child.layer = go.layer;
        Transform t = child.transform;
        t.parent = go.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        UISprite sprite = child.AddComponent<UISprite>();
        sprite.depth = depth;
        sprite.atlas = atlas;
        sprite.spriteName = spriteName;
        Vector4 border = sprite.border;
        sprite.type = (border.x != 0f || border.y != 0f || border.z != 0f || border.w != 0f) ? UIBasicSprite.Type.Sliced : UIBasicSprite.Type.Simple;
        return sprite;
    }
}
