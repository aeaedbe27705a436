// Stands in for the UI kit's UITweener: the base of the tweens. A tween plays while enabled (from
// when it is added), after its delay, over its duration, forwards or in reverse; its factor goes
// through animationCurve; when it reaches the end it disables itself and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));

    /// <summary>Seconds to wait before the tween starts moving.</summary>
    public float delay;

    /// <summary>Seconds from one end to the other.</summary>
    public float duration = 1f;

    /// <summary>Group number, to pick the tweens to play together.</summary>
    public int tweenGroup;

    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private bool mStarted;
    private float mStartTime;
    private float mFactor;
    private bool mForward = true;

    private void Update()
    {
        float time = Time.time;
        if (!mStarted)
        {
            mStarted = true;
            mStartTime = time + delay;
        }
        if (time < mStartTime)
        {
            return;
        }
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        mFactor += mForward ? step : -step;
        if (mFactor >= 1f || mFactor <= 0f)
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor);
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
        else
        {
            Sample(mFactor);
        }
    }

    private void Sample(float factor)
    {
        OnUpdate(animationCurve != null ? animationCurve.Evaluate(factor) : factor);
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    private void Play(bool forward)
    {
        mForward = forward;
        enabled = true;
        Update();
    }

    /// <summary>
    /// Puts the tween back at its start (the "from" end when playing forwards) and restarts its delay.
    /// </summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mForward ? 0f : 1f;
        Sample(mFactor);
    }

    /// <summary>
    /// Applies the tweened value for factor (0 at "from", 1 at "to").
    /// </summary>
    protected abstract void OnUpdate(float factor);
}
