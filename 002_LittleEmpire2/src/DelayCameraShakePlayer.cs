using System.Collections;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.GameState;

/// <summary>
/// Shakes the scene camera once a skill takes effect: after the attack time plus the shake delay
/// (battle time, paused while frozen), the camera shakes for the given duration with the given
/// amount, and this component removes itself.
/// </summary>
public class DelayCameraShakePlayer : FreezableBehaviour
{
    float mTimer = 0;
    float mDelay = 0;
    float mDuration = 0;
    Vector3 mAmount;
    bool mWaiting = false;

    public void Execute(float attackDoTime, float duration, float delay, Vector3 amount)
    {
        mDelay = attackDoTime + delay;
        mDuration = duration;
        mAmount = amount;
        mTimer = 0;
        mWaiting = true;
    }

    void Update()
    {
        if (!mWaiting || IsFrozen)
        {
            return;
        }
        mTimer += Time.deltaTime * Battle3DState.battleSpeedUp;
        if (mTimer < mDelay)
        {
            return;
        }
        mWaiting = false;

        UnityEngine.Camera camera = App.Instance.LogicSceneMgr.GameCamera.UnityCamera;
        if (null != camera && mDuration > 0)
        {
            Hashtable hashlist = new Hashtable();
            hashlist["time"] = mDuration;
            hashlist["amount"] = mAmount;
            iTween.ShakePosition(camera.gameObject, hashlist);
        }
        Destroy(this);
    }
}
