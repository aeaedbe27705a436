using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.GameState;

/// <summary>
/// Waits the given delay, spawns the effect at a fixed position, lets it live EffectLifeTime, then
/// removes it and this component. Timing uses the battle's time scale and pauses while frozen.
/// </summary>
public class DelayEffectPlayer : FreezableBehaviour
{
    enum EState
    {
        idle,
        waitToLaunch,
        waitToFinish,
    };

    /// <summary>
    /// Seconds a launched effect stays, as for the other one-shot battle effects.
    /// </summary>
    const float EffectLifeTime = 2f;

    Vector3 mPosition;
    string mEffectName;
    GameObject mEffect;
    float mTimer = 0;
    float mDelay = 0;
    EState mState = EState.idle;

    public void Execute(Vector3 position, float delay, string effectName)
    {
        mPosition = position;
        mDelay = delay;
        mEffectName = effectName;
        mTimer = 0;
        mState = EState.waitToLaunch;
    }

    void Update()
    {
        if (mState == EState.idle || IsFrozen)
        {
            return;
        }
        mTimer += Time.deltaTime * Battle3DState.battleSpeedUp;
        if (mTimer < mDelay)
        {
            return;
        }
        mTimer = 0;
        if (mState == EState.waitToLaunch)
        {
            mEffect = App.Instance.LogicSceneMgr.SpawnBattlePrefab(mEffectName, mPosition);
            mDelay = EffectLifeTime;
            mState = EState.waitToFinish;
        }
        else
        {
            StopDelayEffect();
        }
    }

    /// <summary>
    /// Cancels an effect not launched yet, or removes the launched one early.
    /// </summary>
    public void StopDelayEffect()
    {
        if (null != mEffect)
        {
            App.Instance.efctMgr.RemoveEffect(mEffect);
            mEffect = null;
        }
        mState = EState.idle;
        Destroy(this);
    }
}
