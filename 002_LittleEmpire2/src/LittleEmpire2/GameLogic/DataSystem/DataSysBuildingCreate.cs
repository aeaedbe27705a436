/*
 * Builds the list of buildings the player may create, one BuildingCreateInfo per building config,
 * from configs, user level and resources, and the current count of that building in the scene.
 * InitBuildingCreateInfo clears and rebuilds the list on each call. It first orders configs by
 * disOrder, then reads the level 0 upgrade config for cost, icon, time and unlock level. Finally
 * it sorts with DefaultComparator so buildings that can be built now come first.
 */
using System.Collections.Generic;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;


namespace LittleEmpire2.GameLogic.DataSystem
{
    /// <summary>
    /// One row in the building creation list. Each of the four bool flags records a reason the
    /// building can't be built now, and any one of them set marks the row unavailable when sorting.
    /// </summary>
    public class BuildingCreateInfo
    {
        public int type;
        public int category;
        public long timeleft;
        public string buildingName;
        public string buildingDesc;
        public int goldCost;
        public int mojoCost;
        public string icon;
        public int currentCount;
        public int maxCount;
        public int unlockLevel;
        public bool isLocked;
        public bool notEnough;
        public bool goldNotEnough;
        public bool mojoNotEnough;
        public bool isRecommand;
        public int disOrder;
    }

    public class DataSysBuildingCreate : DataSys
    {
        public List<BuildingCreateInfo> buildingCreateList = new List<BuildingCreateInfo>();
        public BuildingCreateInfo enableBuilds = new BuildingCreateInfo(); 
        public DataSysBuildingCreate(int sysId)
            : base(sysId)
        {
        }

        /// <summary>
        /// Orders available rows (no flag set) before unavailable ones, then by ascending disOrder
        /// within each group. Example: an available row with disOrder 5 sorts before a locked row
        /// with disOrder 1, which sorts before a locked row with disOrder 3.
        /// </summary>
        int DefaultComparator(BuildingCreateInfo lhs, BuildingCreateInfo rhs)
        {
            int value = 0;
            int lhsNotEuough = 0;
            if(!lhs.goldNotEnough && !lhs.isLocked && !lhs.mojoNotEnough && !lhs.notEnough)
            {
                lhsNotEuough = 0;
            }else
            {
                lhsNotEuough = 1;
            }
            int rhsNotEuough = 0;
            if(!rhs.goldNotEnough && !rhs.isLocked && !rhs.mojoNotEnough && !rhs.notEnough)
            {
                rhsNotEuough = 0;
            }else
            {
                rhsNotEuough = 1;
            }

            if(lhs.disOrder == rhs.disOrder && lhsNotEuough == rhsNotEuough)
                return 0;
            else if( lhsNotEuough < rhsNotEuough || 
                     lhsNotEuough == rhsNotEuough && lhs.disOrder < rhs.disOrder)
                value = -1;
            else
                value = 1;

            return value;
        }

        public void InitBuildingCreateInfo()
        {
            buildingCreateList.Clear();
            DataSysBuildings dsBuildings = App.Instance.DataSysMgr.GetDataSys(DataSysID.Buildings) as DataSysBuildings;
            DataSysUser dsUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            List<PBBuildingConf> buildingConfsTmp = new List<PBBuildingConf>();
            List<PBBuildingConf> buildingConfs = new List<PBBuildingConf>();
            buildingConfs.AddRange(App.Instance.configMgr._gameConfig.buildingConf);
            int totalBuildingCount = App.Instance.configMgr._gameConfig.buildingConf.Count;
            // A selection sort by disOrder. Each pass moves the config with the lowest disOrder
            // until the counts match.
            while (buildingConfsTmp.Count < totalBuildingCount)
            {
                // The strict < keeps the first config among equal disOrder values, so ties stay in
                // config order.
                PBBuildingConf minOrderConf = buildingConfs[0];
                int minOrder = minOrderConf.disOrder;
                foreach (PBBuildingConf buildingConf in buildingConfs)
                {
                    if (buildingConf.disOrder < minOrder)
                    {
                        minOrder = buildingConf.disOrder;
                        minOrderConf = buildingConf;
                    }                    
                }

                buildingConfsTmp.Add(minOrderConf);
                buildingConfs.Remove(minOrderConf);
            }

            foreach (var buildingConf in buildingConfsTmp)
            {
                // The count limit is looked up for the player's current level, so maxCount can
                // change as the player levels up.
                PBBuildingCountConf countConf = App.Instance.configMgr.GetBuildingCountConf(buildingConf.gId, dsUser.user.level);
                BuildingCreateInfo info = new BuildingCreateInfo();
                PBBuildingUpgradeConf upgradeConf = App.Instance.configMgr.GetBuildingUpgradeConf(buildingConf.gId, 0);
                info.type = buildingConf.gId;
                info.category = buildingConf.category;
                info.buildingName = App.Instance.TextMgr.GetMutiText(buildingConf.nameId);
                info.buildingDesc = App.Instance.TextMgr.GetMutiText(buildingConf.descId);
                info.currentCount = App.Instance.LogicSceneMgr.GetBuildingCount(info.type);
                info.disOrder = buildingConf.disOrder;
                info.maxCount = countConf.count;
                // Without a level 0 upgrade config, the row keeps costs of 0 and all flags false,
                // so the comparator treats it as available.
                if (upgradeConf != null)
                {
                    info.icon = upgradeConf.icon;
                    info.goldCost = App.Instance.configMgr.GetCostGold(upgradeConf);
                    info.mojoCost = App.Instance.configMgr.GetCostMojo(upgradeConf);
                    info.timeleft = upgradeConf.useTime;
                    info.unlockLevel = upgradeConf.userLevel;
                    if (dsUser.user.level < upgradeConf.userLevel)
                    {
                        info.isLocked = true;
                    }else
                    {
                        info.isLocked = false;
                    }

                    // notEnough marks that the building cap is reached; with maxCount 2, a second
                    // existing building sets it.
                    if (info.currentCount >= info.maxCount)
                    {
                        info.notEnough = true;
                    }else
                    {
                        info.notEnough = false;
                    }

                    DataSysUser vo = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
                    if(vo.user.gold < info.goldCost)
                    {
                        info.goldNotEnough = true;
                    }else
                    {
                        info.goldNotEnough = false;
                    }

                    if (vo.user.mojo < info.mojoCost)
                    {
                        info.mojoNotEnough = true;
                    }
                    else
                    {
                        info.mojoNotEnough = false;
                    }
                }
                
                buildingCreateList.Add(info);
            }
            // Reorders the disOrder-sorted list so available buildings come first. List.Sort is
            // not stable, but the comparator still breaks ties by disOrder.
            buildingCreateList.Sort(DefaultComparator);               
        }
    }
}
