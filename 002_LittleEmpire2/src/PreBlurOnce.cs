using UnityEngine;

/// <summary>
/// Blurs the image of the camera it sits on, so the scene behind a panel is out of focus: every
/// frame the image goes through the "PreBlurOnce" shader in one pass, which samples blurIterations
/// rings spaced blurSize pixels apart. Removing the component ends the blur.
/// </summary>
public class PreBlurOnce : ImageEffectBase
{
    public float blurSize = 1.0f;

    public int blurIterations = 2;

    protected override void Start()
    {
        shader = Shader.Find("PreBlurOnce");
        if (!SystemInfo.supportsImageEffects || !shader || !shader.isSupported)
        {
            enabled = false;
        }
    }

    void OnRenderImage(RenderTexture srcTex, RenderTexture destTex)
    {
        material.SetFloat("_BlurSize", blurSize);
        material.SetFloat("_BlurIterations", blurIterations);
        Graphics.Blit(srcTex, destTex, material);
    }
}
