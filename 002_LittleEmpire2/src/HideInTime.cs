using UnityEngine;
using LittleEmpire2.GameLogic.GameState;

/// <summary>
/// Hides its GameObject once the time given to SetHideTime has passed in battle time; the
/// countdown pauses while frozen. Disabling or destroying the component cancels the hiding.
/// </summary>
public class HideInTime : FreezableBehaviour
{
    float mTimer = 0;
    float mHideTime = 0;
    bool mCounting = false;

    /// <summary>
    /// Restarts the countdown from this call.
    /// </summary>
    public void SetHideTime(float time)
    {
        mHideTime = time;
        mTimer = 0;
        mCounting = true;
    }

    void Update()
    {
        if (!mCounting || IsFrozen)
        {
            return;
        }
        mTimer += Time.deltaTime * Battle3DState.battleSpeedUp;
        if (mTimer >= mHideTime)
        {
            mCounting = false;
            Destroy(this);
            gameObject.SetActive(false);
        }
    }
}
