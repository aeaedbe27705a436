/*
 * While not frozen, adds frame time until it passes the delay (2 seconds by default), then removes
 * this component and passes its GameObject to the effect manager.
 */
using UnityEngine;
using LittleEmpire2;

public class PoolDeleter : FreezableBehaviour 
{

    private float mTimer = 0;
    private float mDeleteDelay = 2f;

	void Update () 
    {
        if(IsFrozen)
        { return; }
        mTimer += Time.deltaTime;
        if (mTimer > mDeleteDelay)
        {
            mTimer = 0;
            Destroy(this);
            App.Instance.efctMgr.RemoveEffect(gameObject);
        }
	}

    public void SetDeleteDelay(float time)
    {
        mDeleteDelay = time;
        mTimer = 0;
    }
}
