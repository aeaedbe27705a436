/*
 * Holds a building's config and server view and advances its timers on the client. Setting
 * viewData resets the timing clock and the one-time harvest flag, and for mines it loads the mine
 * config for that level. Update then runs each frame. A normal mine counts timeLeft up until it
 * passes the minimum harvest amount and then switches to the produce-complete state. Statuses 1, 2
 * and 4 count timeLeft down, and at zero they send their harvest request once and return to the
 * normal state. The component also toggles the ground effect, loops the model's "Take 001"
 * animation and adds a shadow under the model when its resource loads.
 */
using System;
using UnityEngine;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;


namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    public class SampleBuildingDataComp : LogicObjComp
    {
        PBViewBuilding _mErl;

        public PBBuildingConf mCongifErl;
        public int mLevel = 0; // 等级

        public DataSysUser mUserData;

        public SampleBuildingGroundEffectComp mGroundEffect;

        private UnityEngine.Animation mAnimation;

        private bool mAnimationPlaying = false;

        /// <summary>
        /// This is rebuilt whenever viewData is set, because mine settings depend on the building's
        /// level. A new view's timeLeft holds as of now, so the count restarts from now.
        /// </summary>
        private PBGoldenMineConf _mGoldenMineConf = null; // 等级改变时重新初始化
        public PBViewBuilding viewData
        {
            get
            {
                return _mErl;
            }
            set
            {
                _mErl = value;
                mSyncTime = 0;
                mHarvestSent = false;
                _mGoldenMineConf = null;
                if (_mErl != null && _mErl.type == (int)GlobalType.Mine)
                {
                    _mGoldenMineConf = App.Instance.configMgr.GetGoldenMineConf(_mErl.type, _mErl.level);
                }
            }
        }
        /// <summary>
        /// True when a mine has gathered past its minimum harvest amount, the point at which
        /// Update moves it to the produce-complete state.
        /// </summary>
        public bool HasResourceToCollect
        {
            get
            {
                return _mErl != null && _mGoldenMineConf != null && _mErl.timeLeft > _mGoldenMineConf.minHarvestScale;
            }
        }
        public int id
        {
            get
            {
                return mCongifErl.gId;
            }
        }
        public int bWidth
        {
            get
            {
                return mCongifErl.width;
            }
        }
        public int bHeight
        {
            get
            {
                return mCongifErl.height;
            }
        }
        /// <summary>
        /// Full duration of the current timer. The countdown component writes it and divides by it
        /// for its bar. It starts at 1 so that a division before it is set is not by zero.
        /// </summary>
        public float mMaxTime = 1;

        public Vector3 originalPos = Vector3.zero;

        public bool mMovable = true;
        public bool mSelectable = true;

        public bool flashing;
        public bool showFinishParticle;

        /// <summary>
        /// ShowGround sets this and IsShowingGround reads it. HideGround disables the effect but
        /// leaves this true.
        /// </summary>
        private bool _isShowingGround = false;
        public bool IsShowingGround()
        {
            return _isShowingGround;
        }
        /// <summary>
        /// The flag goes to the ground effect's SetTexFlag: 0 restores its plain material, 1 shows
        /// the change texture and any other value shows the forbidden texture.
        /// </summary>
        public void ShowGround(int flag)
        {
            _isShowingGround = true;
            if (mGroundEffect != null)
            {
                mGroundEffect.SetTexFlag(flag);
                mGroundEffect.enabled = true;
            }
        }
        public void HideGround()
        {
            if (mGroundEffect != null)
            {
                mGroundEffect.enabled = false;
            }
        }

        /// <summary>
        /// Must run before id, bWidth or bHeight are read, because they all come from mCongifErl.
        /// </summary>
        public void Initiate(int type, int initLevel)
        {
            mCongifErl = App.Instance.configMgr.GetBuildingConf(type);
            mLevel = initLevel;
        }

        private float mSyncTime;
        private bool mHarvestSent;
        /// <summary>
        /// Returns whole seconds passed since the mark and moves the mark forward by only that
        /// whole amount, so fractions carry over to later calls. The first call after a reset only
        /// records Time.time and returns 0. For example, with the mark at 10.0 and the time now
        /// 12.7, it returns 2 and the mark becomes 12.0.
        /// </summary>
        private int Sync()
        {
            int msec = 0;
            if (mSyncTime == 0)
            {
                mSyncTime = Time.time;
            }
            else
            {
                msec = (int)(Time.time - mSyncTime);
                if (msec > 0)
                {
                    mSyncTime += msec;
                }
            }
            return msec;
        }

        private void Update()
        {
            // Once a harvest request has gone out, the timers stay still until a new view is set
            // through viewData.
            if (_mErl == null || mHarvestSent)
            {
                return;
            }

            switch (_mErl.status)
            {
                case 0x00: // NORMAL
                    // Only mines have a mine config, and they count only while in the normal
                    // state.
                    if (_mGoldenMineConf != null && Owner.StateMgr.CurState is SampleBuildingNormalState)
                    {
                        if (_mErl.timeLeft > _mGoldenMineConf.minHarvestScale)
                        { // 显示金币
                            Owner.StateMgr.ChangeToState(LogicObjStateID.BuildingProduceComplete);
                        }
                        else
                        {
                            // For a mine, timeLeft grows by whole elapsed seconds and is compared
                            // with minHarvestScale.
                            _mErl.timeLeft += Sync();
                        }
                    }
                    break;

                case 0x01:
                    // The status is kept for the harvest response to branch on; the request goes
                    // out once, until the next view is set.
                    if (_mErl.timeLeft <= 0)
                    {
                        _mErl.timeLeft = 0;
                        mHarvestSent = true;
                        Http_Building_Sender.BuildingConstructHarvestRequest(Owner.DataID);
                        // The switch to normal happens right after sending, without waiting for
                        // the response.
                        Owner.StateMgr.ChangeToState(LogicObjStateID.BuildingNormal);
                    }
                    else
                    {
                        _mErl.timeLeft -= Sync();
                    }
                    break;

                // Status 2 differs from status 1 only in the request it sends.
                case 0x02:
                    if (_mErl.timeLeft <= 0)
                    {
                        _mErl.timeLeft = 0;
                        mHarvestSent = true;
                        Http_Building_Sender.BuildingHarvestRequest(Owner.DataID);
                        Owner.StateMgr.ChangeToState(LogicObjStateID.BuildingNormal);
                    }
                    else
                    {
                        _mErl.timeLeft -= Sync();
                    }
                    break;

                case 0x04: // 升级倒计时结束, 提交升级收获结果
                    if (_mErl.timeLeft <= 0)
                    {
                        _mErl.timeLeft = 0;
                        mHarvestSent = true;

                        Http_Building_Sender.BuildingUpgradeHarvestRequest(Owner.DataID);

                        Owner.StateMgr.ChangeToState(LogicObjStateID.BuildingNormal);
                    }
                    else
                    {
                        _mErl.timeLeft -= Sync();
                    }
                    break;

                default:
                    break;
            }
        }

        public void PlayAnimation(bool bPlaying)
        {
            mAnimationPlaying = bPlaying;
            if (mAnimation != null)
            {
                if (bPlaying)
                {
                    mAnimation.Play("Take 001");
                    // The clip keeps looping until PlayAnimation(false) stops it.
                    mAnimation.wrapMode = WrapMode.Loop;
                }
                else
                {
                    mAnimation.Stop();
                }
            }
        }

        override protected void OnResLoaded(GameObject obj)
        {
            base.OnResLoaded(obj);
            if (obj.animation != null)
            {
                if (obj.animation["Take 001"] != null)
                {
                    mAnimation = obj.animation;
                    // A play request made before the model loaded is carried out here, because
                    // mAnimationPlaying remembers it.
                    if (mAnimationPlaying)
                    {
                        PlayAnimation(true);
                    }
                }
                else
                {
                    // Models without a "Take 001" clip lose their Animation component.
                    GameObject.Destroy(obj.animation);
                }
            }

            originalPos = obj.transform.position;

            LoadShadow(obj);
        }


        private void LoadShadow(GameObject theOb)
        {
            string modelName;
            // With a view, the model name comes from the level in mLevel. Without one, the level-0
            // model is used.
            if (viewData != null)
            {
                PBBuildingUpgradeConf upgradeConf = App.Instance.configMgr.GetBuildingUpgradeConf(id, mLevel);
                modelName = upgradeConf.model;
            }
            else
            {
                PBBuildingUpgradeConf upgradeConf = App.Instance.configMgr.GetBuildingUpgradeConf(id, 0);
                modelName = upgradeConf.model;
            }
            GameObject shadow = null;
            UnityEngine.Object reSource = Resources.Load("BuildingShadow/" + modelName + "_s");
            if (reSource == null)
            {
                // Fallback to a generic shadow scaled to the footprint at 0.1 per cell. A
                // footprint 3 wide and 4 high gives x 0.3 and z 0.4.
                reSource = Resources.Load("BuildingShadowPrefab");
                shadow = GameObject.Instantiate(reSource) as GameObject;
                float shadowV = bHeight * 0.1f;
                float shadowH = bWidth * 0.1f;
                shadow.transform.localScale = new Vector3(shadowH, 1, shadowV);
                Logger.LogWarning("No shadow for " + modelName);
            }
            else
            {
                shadow = GameObject.Instantiate(reSource) as GameObject;
            }
            shadow.transform.parent = Owner.DisplayObject.transform;
            // The shadow sits 0.05 below the model origin, beneath the ground effect, which sits
            // 0.05 above it.
            shadow.transform.position = Owner.DisplayObject.transform.position + new Vector3(0, -0.05f, 0);
        }
    }
}
