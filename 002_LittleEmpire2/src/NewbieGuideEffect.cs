/*
 * Full-screen image effect for the newbie guide: the base class builds a material from the
 * NewbieGuideEffect shader on first use, and the subclass passes CenterX/CenterY to it while
 * blitting each frame.
 */
using UnityEngine;


[RequireComponent(typeof(Camera))]
public class ImageEffectBase : MonoBehaviour
{

    public Shader shader;

    Material currentMaterial;

    protected Material material
    {
        get
        {
            if (currentMaterial == null)
            {
                // HideAndDontSave keeps the material out of the scene and unsaved, and OnDisable
                // destroys it.
                currentMaterial = new Material(shader);
                currentMaterial.hideFlags = HideFlags.HideAndDontSave;
            }
            return currentMaterial;
        }
    }

    protected virtual void Start()
    {
        if (!SystemInfo.supportsImageEffects)
        {
            enabled = false;
            return;
        }

        // The shader found by name replaces one set in the inspector; an unsupported or missing
        // shader disables the component.
        shader = Shader.Find("NewbieGuideEffect");

        if (!shader || !shader.isSupported)
        {
            enabled = false;
        }
    }

    protected virtual void OnDisable()
    {

        if (currentMaterial)
        {
            DestroyImmediate(currentMaterial);
        }
    }
}
public class NewbieGuideEffect : ImageEffectBase
{

    public float CenterX;

    public float CenterY;

    void OnRenderImage(RenderTexture srcTex, RenderTexture destTex)
    {

        material.SetFloat("_CenterX", CenterX);
        material.SetFloat("_CenterY", CenterY);
        Graphics.Blit(srcTex, destTex, material);
    }

}
