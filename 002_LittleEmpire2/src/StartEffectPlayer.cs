/*
 * Plays a skill's start effect in two timed phases once Execute arms it. It first waits the
 * config's startDelay, then spawns the named battle prefab at an offset from the origin target.
 * After survivalTime it hands the effect back to the effect manager. Time is scaled by battle
 * speed and pauses while frozen, and every path ends by destroying this component.
 */
using System;
using UnityEngine;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2;

public class StartEffectPlayer : FreezableBehaviour
{
    enum EState
    {
        idle,
        waitToLaunch,
        waitToFinish,
    };

    LogicObj mLogicObj;
    GameObject mOriginTarget;
    PBSkillEffectDetailConf mConfig;
    GameObject mStartEffect;
    float mTimer = 0;
    float mDelay = 2;
    float mTargetHeight;
    EState mState = EState.idle;
    bool isFollowHit = true;

	/// <summary>
	/// Only arms the timer; nothing spawns until Update passes startDelay.
	/// </summary>
	public void Execute(LogicObj logicObj, com.zenmera.highlordserver.proto.config.PBSkillEffectDetailConf config, GameObject originTarget, bool isFollowHit,float targetHeight)
    {
        mLogicObj = logicObj;
        mConfig = config;
        mOriginTarget = originTarget;
        mDelay = mConfig.startDelay;
        mState = EState.waitToLaunch;
        this.isFollowHit = isFollowHit;
        mTargetHeight = targetHeight;
	}

	// Update is called once per frame
	void Update () {
        if (mState == EState.idle)
        {
            return;
        }
        if (IsFrozen)
        {
            return;
        }
        // Scaled time, so a battle speed-up of 2 halves both the launch delay and the effect's
        // lifetime.
        mTimer += Time.deltaTime * Battle3DState.battleSpeedUp;
        if (mTimer > mDelay)
        {
            if (mState == EState.waitToLaunch)
            {
                StartEffect();
                mState = EState.waitToFinish;
            }
            else if (mState == EState.waitToFinish)
            {
                DestoryEffect();
            }
            mTimer = 0;
        }
	}

    private void StartEffect()
    {
        // The config's Z and X values go into the vector's x and z, and TransformPoint applies the
        // offset in the target's local space.
        Vector3 offset = new Vector3(mConfig.startPositionZ, mConfig.startPositionY, mConfig.startPositionX);
        Vector3 targetPosition = mOriginTarget.transform.TransformPoint(offset);
        mStartEffect = App.Instance.LogicSceneMgr.SpawnBattlePrefab(mConfig.startEffectName, targetPosition);

        // For this prefab, two named particle systems are stopped, resized from the target height
        // and replayed: one at full height, the other at a tenth, e.g. height 3 gives 3 and 0.3.
        if (mStartEffect.name.Contains("tongyong_baoqi_xiao"))
        {
            ParticleSystem[] particles = mStartEffect.GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem ps in particles)
            {
                if (ps.name.Equals("diguang2"))
                {
                    ps.Stop();
                    ps.startSize = mTargetHeight;
                    ps.Play();
                }
                else if (ps.name.Equals("guangxian"))
                {
                    ps.Stop();
                    ps.startSize = mTargetHeight * 0.1f;
                    ps.Play();
                }
            }
        }
        
        if (Battle3DState.freezing)
        {
            App.Instance.LogicSceneMgr.AddToFreezingLayer(mLogicObj.gameObject, mStartEffect, false);
        }
        mStartEffect.transform.position = targetPosition;
        mStartEffect.transform.localRotation = transform.rotation;

        // With followPoint set, the effect becomes a child of the target when isFollowHit is true,
        // and otherwise tracks it through FollowParent without reparenting.
        if (mConfig.followPoint)
        {
            if (isFollowHit)
            {
                mStartEffect.transform.parent = mOriginTarget.transform;
            }
            else
            {
                mStartEffect.AddComponent<FollowParent>().SetParent(mOriginTarget.transform, Vector3.zero);
            }
        }
        
        // Switches to the lifetime phase; Update zeroes mTimer right after, so survivalTime counts
        // from launch.
        mDelay = mConfig.survivalTime;       
        mState = EState.waitToFinish;
    }

    public void StopLaunchStartEffect()
    {
        DestoryEffect();
    }

    /// <summary>
    /// Destory gameobject
    /// </summary>
    private void DestoryEffect()
    {
        // The effect is detached before removal because it may be parented to the target; this
        // component removes itself whether or not an effect was spawned.
        if (null != mStartEffect)
        {
            mStartEffect.transform.parent = null;
            App.Instance.efctMgr.RemoveEffect(mStartEffect);
        }
        Destroy(this);
    }
}
