// Stands in for the UI kit's TweenPosition: tweens its object's local position.
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from;

    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = from * (1f - factor) + to * factor;
    }
}
