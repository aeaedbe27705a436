/*
 * Builds the upgrade list for one building's soldier productions. InitSoldierUpgradeInfo finds the
 * building by server id and orders its production configs by required building level. It keeps
 * each config whose production level equals the soldier's current level and fills an entry with
 * its cost, population, count, time and lock state. The finished list is then re-sorted so
 * unlocked entries come first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using com.zenmera.highlordserver.proto.config;

namespace LittleEmpire2.GameLogic.DataSystem
{
    public class SoldierUpgradeInfo
    {
        public uint productionID;
        public int productionLevel;
        public uint levelCost;
        public int currentCount;
        public float currentPopulation;
        public float totalTime;
        public bool isLocked;
        public int requestBuildingLevel;
    }
    public class DataSysSoldierUpgrade : DataSys
    {
        public SoldierUpgradeInfo currentUpgradeInfo;
        public List<SoldierUpgradeInfo> allUpgradeInfo = new List<SoldierUpgradeInfo>();
        public DataSysSoldierUpgrade(int type)
            :
            base(type)
        {

        }

        /// <summary>
        /// Unlocked entries (0) sort before locked ones (1), and within the same lock state the
        /// lower productionID comes first; for example, unlocked id 5 precedes locked id 2. It
        /// returns 0 only when both the lock state and the id match.
        /// </summary>
        int DefaultComparator(SoldierUpgradeInfo lhs, SoldierUpgradeInfo rhs)
        {
            var dirInt1 = 0;
            dirInt1 = lhs.isLocked ? 1 : 0;

            var dirInt2 = 0;
            dirInt2 = rhs.isLocked ? 1 : 0;

            if (dirInt1 == dirInt2 && lhs.productionID == rhs.productionID)
            {
                return 0;
            }

            if (dirInt1 < dirInt2 || (dirInt1 == dirInt2 && lhs.productionID < rhs.productionID))
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }
        /// <param name="serverId">建筑serverId</param>
        public void InitSoldierUpgradeInfo(long serverId)
        {
            // Clearing first means repeated calls rebuild the list instead of appending to it.
            allUpgradeInfo.Clear();
            var buildingObj = App.Instance.LogicSceneMgr.GetObjByServerId(serverId);
            var dataComp = buildingObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
            var buildingConfig = App.Instance.configMgr.GetBuildingConf(dataComp.viewData.type);
            var dataSysWarrior = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
            List<PBBuildingProductionConf> sortList = new List<PBBuildingProductionConf>();
            List<PBBuildingProductionConf> originList = new List<PBBuildingProductionConf>();
            originList.AddRange(buildingConfig.productionConf);
            var count = buildingConfig.productionConf.Count;
            // This is a selection sort by buildingLevel. Because the comparison is strict, configs
            // with equal levels keep their original relative order. For example, levels [3, 1, 3]
            // yield [1, 3 (first), 3 (second)].
            while (sortList.Count < count)
            {
                PBBuildingProductionConf tmp = new PBBuildingProductionConf();
                var minLevel = 10000;
                foreach (var conf in originList)
                {
                    if (conf.buildingLevel < minLevel)
                    {
                        minLevel = conf.buildingLevel;
                        tmp = conf;
                    }
                }
                sortList.Add(tmp);
                originList.Remove(tmp);
            }

            foreach (var config in sortList)
            {
                var level = dataSysWarrior.GetSoldierProductLevel(config.productionId);
                // This keeps only the config row whose productionLevel matches the soldier's
                // current production level. A soldier at level 2 contributes only its level-2 row.
                if(level == config.productionLevel)
                {
                    SoldierUpgradeInfo info = new SoldierUpgradeInfo();
                    info.productionID = (uint)config.productionId;
                    info.productionLevel = config.productionLevel;
                    info.levelCost = (uint)App.Instance.configMgr.GetCostGold(config);
                    var soldierConfig = App.Instance.configMgr.GetWarriorConf((int)info.productionID,0);
                    info.currentCount = dataSysWarrior.GetSoldierCount(config.productionId);
                    info.currentPopulation = soldierConfig.population;
                    info.totalTime = config.useTime;
                    // The entry is unlocked once the building's level reaches the config's
                    // buildingLevel. requestBuildingLevel is recorded in both branches so the
                    // requirement can still be shown for locked entries.
                    if(dataComp.viewData.level >= config.buildingLevel)
                    {
                        info.isLocked = false;
                        info.requestBuildingLevel = config.buildingLevel;
                    }else
                    {
                        info.isLocked = true;
                        info.requestBuildingLevel = config.buildingLevel;
                    }
                    allUpgradeInfo.Add(info);
                }
            }
            // This final sort replaces the building-level order built above.
            allUpgradeInfo.Sort(DefaultComparator);
        }
        public override void Update()
        {
            base.Update();
        }
    }
}
