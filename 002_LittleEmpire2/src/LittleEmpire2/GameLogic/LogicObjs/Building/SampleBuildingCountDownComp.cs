/*
 * Shows a countdown widget above a building: a time label, a progress bar and, while producing, an
 * icon of the item being made. OnResLoaded creates the CountDownUI prefab over the model and finds
 * its three children. OnEnableInternal reads the building's data component, chooses production or
 * upgrade mode from isCreating, stores the full duration in the data component's mMaxTime and
 * shows the widget. Update turns the widget toward the game camera every frame and refreshes the
 * text and bar from either the recruitment data or the building's own timeLeft. The widget is
 * hidden on disable and destroyed with the component.
 */
using System;
using System.Linq;
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    public class SampleBuildingCountDownComp : LogicObjComp
    {
        /// <summary>
        /// The caller sets this before enabling. True shows production of the first product, and
        /// false shows an upgrade timer.
        /// </summary>
        public bool isCreating = false;

        private GameObject CountDown;
        private UISprite mProgress;
        private UILabel Time;
        private UISprite Icon;

        private SampleBuildingDataComp dataComp;

        private DataSysSoldierRecruitment mSoldierRecruitmentData;

        private GlobalType mGlobalType;
        /// <summary>
        /// Key into the recruitment data's per-building table, copied from the view in
        /// OnEnableInternal.
        /// </summary>
        private long mBulidingKey;

        private DataSysSoldierUpgrade mSoldierUpgrade;

        protected override void OnEnableInternal()
        {
            base.OnEnableInternal();
            dataComp = Owner.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
            mBulidingKey = dataComp.viewData.key;
            // Any exception while reading the type is swallowed, and mGlobalType keeps its
            // previous value.
            try
            {
                mGlobalType = (GlobalType)dataComp.viewData.type;
            }
            catch (Exception)
            {
                
            }

            if (isCreating)
            {
                mSoldierRecruitmentData = App.Instance.DataSysMgr.GetDataSys(DataSysID.SoldierRecruitment) as DataSysSoldierRecruitment;

                DataSysWarrior dataSysWarrior = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;

                // Needs at least one entry in productions. The duration comes from the production
                // config for this building type, this product level and the id of productions[0].
                int level = dataSysWarrior.GetSoldierProductLevel(dataComp.viewData.productions[0].production);

                if (level == -1)
                {
                    level = 0; // 没有产物则用1级的
                }

                var conf = App.Instance.configMgr.GetBuildingProductionConf(dataComp.viewData.type, level, dataComp.viewData.productions[0].production);

                // The production branch of Update takes its bar ratio from the recruitment data,
                // not from this value.
                dataComp.mMaxTime = conf.useTime;

                Icon.gameObject.SetActive(true);
            }
            else
            {
                var conf = App.Instance.configMgr.GetBuildingUpgradeConf(dataComp.viewData.type, dataComp.viewData.level + 1); // 注意使用的是下一等级的时间

                // Update divides timeLeft by this for the bar. With 600 s in total and 150 s left,
                // the bar is scaled to 0.25.
                dataComp.mMaxTime = conf.useTime;

                Icon.gameObject.SetActive(false);
            }

            NGUITools.SetActive(CountDown, true);
        }

        protected override void OnDisableInternal()
        {
            base.OnDisableInternal();
            if (CountDown != null)
            {
                NGUITools.SetActive(CountDown, false);
            }
        }

        protected override void OnDestoryInternal()
        {
            if (CountDown != null)
            {
                GameObject.Destroy(CountDown);
                CountDown = null;
            }
        }

        private void Update()
        {
            // Copying the camera's forward vector keeps the widget parallel to the screen every
            // frame.
            CountDown.transform.forward = App.Instance.LogicSceneMgr.GameCamera.UnityCamera.transform.forward;

            if (isCreating)
            {
                switch (mGlobalType)
                {
                    case GlobalType.Barracks://兵营
                    case GlobalType.ElfTreeHouse: //花仙小屋
                        {
                            // Nothing is drawn while this building has no queued product. The
                            // lookup needs an entry for mBulidingKey in mDefaultDic.
                            if (mSoldierRecruitmentData.mDefaultDic[mBulidingKey].mProductInfoList.Count <= 0)
                            {
                                return;
                            }

                            SoldierRecruitmentUnit soldierRecruitmentUnits = mSoldierRecruitmentData.mDefaultDic[mBulidingKey];

                            Time.text = SysUtil.SecToStr((int)soldierRecruitmentUnits.mProductInfoList[0].mHarvestTime);
                            Icon.spriteName = App.Instance.configMgr.GetWarriorConf(soldierRecruitmentUnits.mProductInfoList[0].mSoldierId, 0).icon;

                            float percent;
                            // Ratio of time to harvest over the billed training time. With 30 s
                            // left of 120 s the bar is 0.25 wide, and it shrinks toward 0.
                            percent = (float)soldierRecruitmentUnits.mProductInfoList[0].mHarvestTime / (float)soldierRecruitmentUnits.mProductInfoList[0].mTrainBillingSeconds;

                            mProgress.gameObject.transform.localScale = new Vector3(percent, 1, 1);
                            break;
                        }
                    // These types update only the label and icon, so the bar keeps its last scale.
                    case GlobalType.TrainingInstitute: // 训练所
                    case GlobalType.Knowledgetrees: // 知识树
                        {
                            Icon.spriteName = App.Instance.configMgr.GetWarriorConf(dataComp.viewData.productions[0].production, 0).icon;

                            Time.text = SysUtil.SecToStr(dataComp.viewData.timeLeft);         
                        }
                        break;
                }
            }
            else
            {
                Time.text = SysUtil.SecToStr(dataComp.viewData.timeLeft);

                // The bar shrinks from 1 to 0 as timeLeft drops. For example, 150 of 600 s gives
                // 0.25.
                float percent = (float)dataComp.viewData.timeLeft / dataComp.mMaxTime;

                mProgress.gameObject.transform.localScale = new Vector3(percent, 1, 1);
            }
        }

        protected override void OnResLoaded(GameObject obj)
        {
            base.OnResLoaded(obj);
            // Resources.Load returns the prefab asset. The next line replaces it with an instance
            // in the scene, parented under the model.
            CountDown = Resources.Load("CountDownUI") as GameObject;
            CountDown = GameObject.Instantiate(CountDown) as GameObject;
            CountDown.transform.parent = Owner.DisplayObject.transform;

            BoxCollider oldCollider = Owner.DisplayObject.GetComponent<BoxCollider>();
            float buildingScale = Owner.DisplayObject.transform.localScale.y;
            // Needs a BoxCollider on the display object. The widget sits 1 unit above the
            // collider's top, with the collider height multiplied by the model's y scale. A
            // collider 3 high at scale 2 puts the widget 7 units above the model origin.
            CountDown.transform.position = Owner.DisplayObject.transform.position
                                            + new Vector3(0,
                                                            oldCollider.size.y * buildingScale + 1);
            CountDown.transform.forward = App.Instance.LogicSceneMgr.GameCamera.UnityCamera.transform.forward;

            Transform tform;
            // Children are found by name, and a missing child leaves its field null.
            tform = CountDown.transform.FindChild("TimeLabel");
            if (tform != null)
            {
                if (tform.gameObject != null)
                {
                    Time = tform.gameObject.GetComponent<UILabel>(); // 倒计时数字
                }
            }

            tform = CountDown.transform.FindChild("Progress");
            if (tform != null)
            {
                mProgress = tform.gameObject.GetComponent<UISprite>(); // 倒计时百分比
            }
            tform = CountDown.transform.FindChild("Icon");
            if (tform != null)
            {
                Icon = tform.GetComponent<UISprite>(); // 图标
            }
        }
    }
}
