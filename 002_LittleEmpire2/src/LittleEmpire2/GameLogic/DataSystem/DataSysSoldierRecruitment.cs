/*
 * Prepares the recruitment screen's data for soldier-producing buildings and runs their timed
 * soldier harvests. AddUnitSoldierInfo builds, once per building server id, a
 * SoldierRecruitmentUnit whose mInfoList holds the soldiers the building can offer at the player's
 * current level, ordered by DefaultComparator. GetUnit reads these units from mDefaultDic and
 * DeleteUnit drops them. CacheSoldier requests each offered soldier's model, texture and animation
 * assets from the resource manager. Update walks the active units' production entries, counts down
 * their timers, and sends a harvest request and a HarvestSoldierEvent each time a production
 * interval runs out.
 */
using UnityEngine;
using System.Collections.Generic;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.DataSystem
{
    /// <summary>
    /// 产兵界面信息
    /// </summary>
    public class SoldierRecruitmentInfo
    {
        public string mIconPath;
        /// <summary>
        /// Filled from the config's gold cost for the production entry.
        /// </summary>
        public int mGold;
        /// <summary>
        /// Defaults to true; AddUnitSoldierInfo sets it from the building level, and it decides the
        /// sort group.
        /// </summary>
        public bool mCanDrafted = true;
        public string mDetail = string.Empty;
        /// <summary>
        /// 已征召数量
        /// </summary>
        public int mDraftedCount;
        /// <summary>
        /// 占用人口数量
        /// </summary>
        public int mWorkforce;
        /// <summary>
        /// 名字
        /// </summary>
        public string mTypeID;
        /// <summary>
        /// 兵种ID
        /// </summary>
        public int mSoldierID;
        /// <summary>
        /// 兵种等级
        /// </summary>
        public int mSoldierLevel;
        /// <summary>
        /// 解锁数据
        /// </summary>
        public int mLockLevel;
        /// <summary>
        /// The production entry's useTime, copied unchanged.
        /// </summary>
        public float mTime;

    }

    /// <summary>
    /// 生产兵数据数据结构
    /// </summary>
    public class SoldierProduceInfo
    {
        /// <summary>
        /// 兵ID
        /// </summary>
        public int mSoldierId;
        /// <summary>
        /// 兵等级
        /// </summary>
        public int mSoldierLevel;
        /// <summary>
        /// 生产间隔
        /// </summary>
        public float mInterTime;
        /// <summary>
        /// 生产数量
        /// </summary>
        public int mCount;
        /// <summary>
        /// BUFF字符串编码
        /// </summary>
        public string mBuffEncode = string.Empty;
        /// <summary>
        /// 收获兵的UUID
        /// </summary>
        public long mSoldierUUID;
        /// <summary>
        /// 收获兵的时间
        /// </summary>
        public float mHarvestTime;
        /// <summary>
        /// 生成间隔
        /// </summary>
        public float mCreaterInterTime;
        /// <summary>
        /// 收集次数
        /// </summary>
        public int mHarvestCount;
        /// <summary>
        /// building类型
        /// </summary>
        public int mType;
        /// <summary>
        /// 每个兵占用人口
        /// </summary>
        public int mUseUnit;
        /// <summary>
        /// 每个兵花费金币
        /// </summary>
        public int mGoldCost;
        public float mTrainBillingSeconds;
    }

    /// <summary>
    /// 产兵建筑生产组
    /// </summary>
    public class SoldierRecruitmentUnit
    {
        /// <summary>
        /// Update skips a unit while this is false; it starts false, and nothing in this class sets
        /// it.
        /// </summary>
        public bool mActive = false;
        /// <summary>
        /// Entries that Update counts down; an entry leaves the list once its harvest time runs
        /// out.
        /// </summary>
        public List<SoldierProduceInfo> mProductInfoList = new List<SoldierProduceInfo>();
        public List<SoldierRecruitmentInfo> mInfoList = new List<SoldierRecruitmentInfo>();
    }

    /// <summary>
    /// 产兵建筑信息 
    /// </summary>
    public class DataSysSoldierRecruitment : DataSys
    {
        /// <summary>
        /// 收兵信息，但服务器没有返回信息时使用null
        /// </summary>
        public SoldierProduceInfo mSoldierProductBack;
        /// <summary>
        /// 收兵的UUID
        /// </summary>
        public long mSoldierHarvestUUID;
        /// <summary>
        /// 当前征召界面的建筑serverId (mDefaultDic的key)
        /// </summary>
        public long mCurrBuildingInstanceId;
        public DataSysSoldierRecruitment(int pInID)
            : base(pInID)
        {
        }

        /// <summary>
        /// One unit per building server id, added by AddUnitSoldierInfo and removed by DeleteUnit.
        /// </summary>
        public Dictionary<long, SoldierRecruitmentUnit> mDefaultDic = new Dictionary<long, SoldierRecruitmentUnit>();

        /// <summary>
        /// 征召界面默认排序
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        private int DefaultComparator(SoldierRecruitmentInfo left, SoldierRecruitmentInfo right)
        {
            // Undraftable soldiers (group 0) sort ahead of draftable ones (group 1), and within a
            // group lower soldier ids come first; for example, locked id 5, open id 2 and open id
            // 1 sort as 5, 1, 2.
            int leftGroup = (left.mCanDrafted == true? 1 : 0);
            int rightGroup = (right.mCanDrafted == true ? 1 : 0);
            if (leftGroup == rightGroup && left.mSoldierID == right.mSoldierID)
                return 0;
            return ((leftGroup < rightGroup) || (leftGroup == rightGroup && left.mSoldierID < right.mSoldierID)) ? -1 : 1;
        }
        /// <summary>
        /// 初始化建筑生产士兵信息
        /// </summary>
        /// <param name="pInServerId"></param>
        public void AddUnitSoldierInfo(long pInServerId)
        {
            // A building's unit is built only once; later calls for the same server id keep the
            // existing unit, even if the building's level has changed since.
            if (mDefaultDic.ContainsKey(pInServerId))
            {
                return;
            }
            SoldierRecruitmentUnit tUnit = new SoldierRecruitmentUnit();
            LogicObj tObj = App.Instance.LogicSceneMgr.GetObjByServerId(pInServerId);
            var tDataComp = tObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
            PBBuildingConf tBuildInfo = App.Instance.configMgr.GetBuildingConf(tDataComp.viewData.type);
            DataSysWarrior tSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;

            //保存files.proto无序处理后按照等级排序后的List
            List<PBBuildingProductionConf> tmpProduConf = new List<PBBuildingProductionConf>();

            //保存files.proto无序数据
            List<PBBuildingProductionConf> tmpNoOrderList = new List<PBBuildingProductionConf>();
            // Works on a copy, so removing picked entries below leaves the config list untouched.
            tmpNoOrderList.AddRange(tBuildInfo.productionConf);

            int evenLen = tBuildInfo.productionConf.Count;

            //把无序的数据按照等级大小压在有序的数组里面
            while (tmpProduConf.Count < evenLen)
            {
                PBBuildingProductionConf tmpPBProductConf = new PBBuildingProductionConf();
                // 10000 is the starting minimum, and each pass takes the first entry with the
                // lowest buildingLevel, so equal levels keep their config order. Example: levels
                // 3, 1, 3 come out as 1, then the first 3, then the second 3.
                int maxBuildLevel = 10000;
                foreach (PBBuildingProductionConf Conf in tmpNoOrderList)
                {
                    if (Conf.buildingLevel < maxBuildLevel)
                    {
                        maxBuildLevel = Conf.buildingLevel;
                        tmpPBProductConf = Conf;
                    }
                }
                tmpProduConf.Add(tmpPBProductConf);
                // Removing the chosen entry keeps it from being picked again, and the outer loop
                // stops once all evenLen entries are placed.
                tmpNoOrderList.Remove(tmpPBProductConf);
            }
            //循环建筑生产数据
            foreach (PBBuildingProductionConf tTemp in tmpProduConf)
            {
                //玩家当前等级只能征召比当前等级低一级的,应该提示未解锁信息
                if (tSys.GetSoldierProductLevel(tTemp.productionId) == tTemp.productionLevel)
                {
                    Logger.Log("ProduConf.buildingLevel:" + tTemp.buildingLevel);
                    SoldierRecruitmentInfo tInfo = new SoldierRecruitmentInfo();

                    tInfo.mSoldierID = tTemp.productionId;
                    //征召士兵的级别
                    tInfo.mSoldierLevel = tTemp.productionLevel;
                    tInfo.mGold = App.Instance.configMgr.GetCostGold(tTemp);
                    tInfo.mTime = tTemp.useTime;

                    // Population and display name come from the warrior config looked up with
                    // level 0, not with the entry's productionLevel.
                    PBWarriorConf subConf = App.Instance.configMgr.GetWarriorConf(tInfo.mSoldierID, 0);
                    tInfo.mDraftedCount = tSys.GetSoldierCount(tTemp.productionId);
                    tInfo.mWorkforce = subConf.population;
                    tInfo.mDetail = App.Instance.TextMgr.GetMutiText(subConf.nameId);
                    
                    // mCanDrafted is false while the building level is below the entry's
                    // buildingLevel. The lock level is recorded in both branches.
                    if (tDataComp.viewData.level < tTemp.buildingLevel)
                    {
                        tInfo.mCanDrafted = false;
                        tInfo.mLockLevel = tTemp.buildingLevel;
                    }
                    else
                    {
                        tInfo.mCanDrafted = true;
                        tInfo.mLockLevel = tTemp.buildingLevel;
                    }
                    tUnit.mInfoList.Add(tInfo);
                }
            }
            // The comparator decides the final order, so the level order built above only sets the
            // order in which entries are considered. Entries with the same draftable state and
            // soldier id compare equal.
            tUnit.mInfoList.Sort(DefaultComparator);
            mDefaultDic.Add(pInServerId, tUnit);
        }

        /// <summary>
        /// 缓存建筑生产的兵
        /// </summary>
        /// <param name="pInBuildingType"></param>
        public void CacheSoldier(int pInBuildingType)
        {
            // Uses the same current-level filter as AddUnitSoldierInfo but reads the building
            // config directly by type, so it needs no placed building.
            PBBuildingConf tInfo = App.Instance.configMgr.GetBuildingConf(pInBuildingType);
            DataSysWarrior tSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
            foreach (PBBuildingProductionConf tTemp in tInfo.productionConf)
            {
                //玩家当前等级只能生产比当前等级低一级的,应该提示未解锁信息
                if (tSys.GetSoldierProductLevel(tTemp.productionId) == tTemp.productionLevel)
                {
                    PBWarriorConf tSubConf = App.Instance.configMgr.GetWarriorConf(tTemp.productionId, 0);
                    string pMeshPath = tSubConf.model;
                    string pTexturePath = tSubConf.texture;
                    App.Instance.ResMgr.GetAsset(pMeshPath + ".prefab", pMeshPath + ".prefab", new LittleEmpire2.Base.ResMgr.ResListener(OnLoadMeshPrefab, string.Empty));
                    // Takes the first 13 characters of the texture path as the load key, and the
                    // first 11 of the model path for the animation asset name; shorter paths make
                    // Substring throw ArgumentOutOfRangeException.
                    string pPath = pTexturePath.Substring(0, 13);
                    App.Instance.ResMgr.GetAsset(pTexturePath + ".png", pPath + "_tex", new LittleEmpire2.Base.ResMgr.ResListener(OnLoadTexture, string.Empty));
                    string pAniPath = pMeshPath.Substring(0,11);
                    App.Instance.ResMgr.GetAsset(pAniPath + "_ani.prefab", pAniPath + "_ani.prefab", new LittleEmpire2.Base.ResMgr.ResListener(OnLoadAniPrefab, string.Empty));
                }
            }
        }

        /// <summary>
        /// The three callbacks only return on a null object and otherwise ignore what was loaded.
        /// </summary>
        private void OnLoadMeshPrefab(UnityEngine.Object pObject, string pResName)
        {
            if (null == pObject) return;
        }
        private void OnLoadAniPrefab(UnityEngine.Object pObject, string pResName)
        {
            if (null == pObject) return;
        }
        private void OnLoadTexture(UnityEngine.Object pObject, string pResName)
        {
            if (null == pObject) return;
        }

        /// <summary>
        /// 添加产兵兵
        /// </summary>
        /// <param name="pInBuildUUID"></param>
        public void AddUnitProductInfo(long pInBuildUUID)
        {
        }

        /// <summary>
        /// 删除建筑生产士兵信息系统
        /// </summary>
        /// <param name="pInServerId"></param>
        public void DeleteUnit(long pInServerId)
        {
            // Unknown ids are ignored.
            if (mDefaultDic.ContainsKey(pInServerId))
            {
                mDefaultDic.Remove(pInServerId);
            }
        }

        /// <summary>
        /// 获取在莫位置中生产建筑中的兵种信息
        /// </summary>
        /// <param name="pInId"></param>
        /// <returns></returns>
        public SoldierRecruitmentUnit GetUnit(long pInId)
        {
            // Returns null when no unit was built for the id.
            SoldierRecruitmentUnit tUnit = null;
            if (mDefaultDic.ContainsKey(pInId))
            {
                tUnit = mDefaultDic[pInId];
            }
            return tUnit;
        }

        public override void Update()
        {
            base.Update();
            foreach (SoldierRecruitmentUnit tUnit in mDefaultDic.Values)
            {//循环处理建筑
                if (!tUnit.mActive) continue;

                foreach (SoldierProduceInfo tTemp in tUnit.mProductInfoList)
                {
                    // An entry whose harvest time is exactly 0 is treated as idle and skipped, so
                    // the next entry is looked at instead.
                    if (tTemp.mHarvestTime == 0) continue;
                    //收获时间减少
                    tTemp.mHarvestTime -= App.Instance.Clock.ElapsedTimeFloat;
                    tTemp.mCreaterInterTime -= App.Instance.Clock.ElapsedTimeFloat;
                    // When the interval drops below zero, one soldier is harvested and the
                    // interval restarts at the full mInterTime, dropping the overshoot. Example:
                    // mInterTime 2, with 0.1 left and 0.25 elapsed, gives −0.15, a harvest, and
                    // then 2 again.
                    if (tTemp.mCreaterInterTime < 0)//生产兵的时间
                    {
                        tTemp.mHarvestCount--;
                        tTemp.mCreaterInterTime = tTemp.mInterTime;
                        // Stored before the request is sent, so mSoldierProductBack always names
                        // the entry of the latest harvest request.
                        mSoldierProductBack = tTemp;
                        Http_Building_Sender.BuildingHarvestRequest(tTemp.mSoldierUUID);
                        App.Instance.EventMgr.SendEvent(new HarvestSoldierEvent(tTemp.mSoldierId, 1, tTemp.mSoldierUUID));
                    }
                    if (tTemp.mHarvestTime <= 0)//生产完成
                    {
                        tTemp.mHarvestTime = 0;//修改为0
                        // Removing during the foreach is only possible because the break right
                        // after it ends the loop before the enumerator moves on, which would
                        // otherwise throw InvalidOperationException.
                        tUnit.mProductInfoList.Remove(tTemp);
                    }
                    // At most one entry per unit advances each frame: the first one whose harvest
                    // time isn't 0.
                    break;
                }
            }
        }
            
    }
}
