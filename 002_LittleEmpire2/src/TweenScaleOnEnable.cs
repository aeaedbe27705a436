using UnityEngine;

/// <summary>
/// Plays the TweenScale curve over 0.2 s each time the object is enabled, and sets the scale
/// itself.
/// </summary>
public class TweenScaleOnEnable : MonoBehaviour
{
    TweenScale ts;

    float inverse;

    float elapsedTime;

    float tweenTime = 0.2f;

    bool bTween = false;

    void Start()
    {
        ts = GetComponent<TweenScale>();

        // Turns elapsed seconds into curve time from 0 to 1; for example, 0.1 s becomes 0.5.
        inverse = 1f / tweenTime;
    }

    void OnEnable()
    {
        // OnEnable runs before Start the first time, so ts is still null on that first frame until
        // Start has run.
        StartTween();
    }

    private void StartTween()
    {
        bTween = true;
        elapsedTime = 0;
    }

    void Update()
    {
        if (bTween)
        {
            // The tween stops on the frame after it passes 0.2 s, but the curve is still applied
            // once more at its end time on that frame.
            if (elapsedTime > tweenTime)
            {
                elapsedTime = tweenTime;
                bTween = false;
            }

            // The same value is used for x and y so the scale stays uniform; z stays at 1.
            float x = ts.animationCurve.Evaluate(elapsedTime * inverse);
            float y = ts.animationCurve.Evaluate(elapsedTime * inverse);

            transform.localScale = new Vector3(x, y, 1f);

            elapsedTime += Time.deltaTime;
        }
    }
}
