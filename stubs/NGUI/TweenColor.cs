// Stands in for the UI kit's TweenColor: tweens the colour of the widget on its object.
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;

    public Color to = Color.white;

    protected override void OnUpdate(float factor)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null)
        {
            w.color = new Color(
                Mathf.Lerp(from.r, to.r, factor),
                Mathf.Lerp(from.g, to.g, factor),
                Mathf.Lerp(from.b, to.b, factor),
                Mathf.Lerp(from.a, to.a, factor));
        }
    }
}
