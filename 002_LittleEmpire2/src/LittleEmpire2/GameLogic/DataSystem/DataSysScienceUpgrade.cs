/*
 * Builds, for one building, the list of techs the research screen shows. InitScienceUpgradeInfo
 * looks up the building by server id and reads its production entries from config. It keeps only
 * the entries that match the user's current level for that tech, turning each into a
 * ScienceUpgradeInfo with name, description, time and whether the building is high enough to
 * research it. Each call replaces the previous contents of mList.
 */
using UnityEngine;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.Base.ResMgr;
using com.zenmera.highlordserver.proto.config;
using System.Collections.Generic;
namespace LittleEmpire2.GameLogic.DataSystem
{
    /// <summary>
    /// 研究院升级信息
    /// </summary>
    public class ScienceUpgradeInfo
    {
        public int mID;
        /// <summary>
        /// 等级：-1 - 无法研究
        /// </summary>
        public int mLevel;
        public string mDetail = string.Empty;
        public float mTime;
        public string mName = string.Empty;
        public bool mCanResearch = true;
        public long mUUID;
    }

    /// <summary>
    /// 研究数据系统
    /// </summary>
    public class DataSysScienceUpgrade : DataSys
    {
        public ScienceUpgradeInfo mCurScienceUpgradeInfo;
        public bool mActive;
        public List<ScienceUpgradeInfo> mList = new List<ScienceUpgradeInfo>();
        public DataSysScienceUpgrade(int pInID)
            : base(pInID)
        {
        }


        /// <summary>
        /// 初始化升级信息
        /// </summary>
        /// <param name="pInServerId"></param>
        public void InitScienceUpgradeInfo(long pInServerId)
        {
            // Cleared first, so the list only ever reflects the last building passed in.
            mList.Clear();
            // Expects the server id to name an object carrying a BuildingData component; its type
            // selects the building config, and its level is compared below.
            LogicObj tObj = App.Instance.LogicSceneMgr.GetObjByServerId(pInServerId);
            var tDataComp = tObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
            PBBuildingConf tBuildInfo = App.Instance.configMgr.GetBuildingConf(tDataComp.viewData.type);
            DataSysWarrior tSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
            DataSysUser tUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            foreach (PBBuildingProductionConf tTemp in tBuildInfo.productionConf)
            {
                //玩家当前等级只能研究比当前等级低一级的
                if (tUser.GetTechProductLevel(tTemp.productionId) == tTemp.productionLevel)
                {
                    PBTechConf tConf = App.Instance.configMgr.GetTechConf(tTemp.productionId);
                    ScienceUpgradeInfo tInfo = new ScienceUpgradeInfo();
                    tInfo.mID = tTemp.productionId;

                    // A tech the user has learned shows the entry's level; an unlearned one gets
                    // -1, even though it passed the level match above.
                    if (tUser.HasLearnedTech(tTemp.productionId))
                    {
                        tInfo.mLevel = tTemp.productionLevel;
                    }
                    else
                    {
                        tInfo.mLevel = -1;
                    }
                    tInfo.mDetail = tConf.desc;
                    // The entry's useTime is copied as it is, with no unit conversion here.
                    tInfo.mTime = tTemp.useTime;
                    tInfo.mName = tConf.name;
             
                    // mCanResearch is false while the building level is below the entry's
                    // buildingLevel.
                    if (tDataComp.viewData.level >= tTemp.buildingLevel)
                    {
                        tInfo.mCanResearch = true;
                    }
                    else
                    {
                        tInfo.mCanResearch = false;
                    }
                    mList.Add(tInfo);
                }
            }
        }

        public override void Update()
        {
            base.Update();
        }
    }
}
