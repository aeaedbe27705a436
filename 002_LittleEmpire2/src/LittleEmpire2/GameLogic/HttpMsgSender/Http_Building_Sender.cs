using System.Collections.Generic;
using com.zenmera.highlordserver.proto.rpc;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.Base.NetWork;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.LogicObjs.Building;

namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    /// <summary>
    /// Requests on the player's buildings, the city expansion and the task rewards. A building is
    /// named to the server by the key of its view (PBViewBuilding.key); the replies are handled by
    /// Http_Building_Handler.
    /// </summary>
    public static class Http_Building_Sender
    {
        /// <summary>
        /// Asks for a new building of the preview's type at the place the preview was dropped
        /// (world x and z, which the view keeps as centerX and centerY).
        /// </summary>
        public static void CreateBuildingRequest(LogicObj preview)
        {
            SampleBuildingDataComp dataComp = preview.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
            PBViewBuilding building = new PBViewBuilding();
            building.type = dataComp.id;
            building.centerX = preview.DisplayObject.transform.position.x;
            building.centerY = preview.DisplayObject.transform.position.z;

            PBCreateBuildingMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBCreateBuildingMessage>();
            msg.request.building = building;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.CREATE_BUILDING;
            baseMessage.createBuilding = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("CreateBuildingRequest type: " + building.type + " at " + building.centerX + ", " + building.centerY);
        }

        /// <summary>
        /// Starts the upgrade of a building to its next level.
        /// </summary>
        public static void UpgradeBuildingRequest(LogicObj building)
        {
            PBBuildingUpgradeMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBBuildingUpgradeMessage>();
            msg.request.key = GetBuildingKey(building);

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.BUILDING_UPGRADE;
            baseMessage.buildingUpgrade = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("UpgradeBuildingRequest: " + msg.request.key);
        }

        /// <summary>
        /// Collects the finished production of a building (gold from a mine, a recruited soldier,
        /// a finished research). Sent ahead of the queue without the wait prompt: the harvest menu
        /// shows its own.
        /// </summary>
        public static void BuildingHarvestRequest(long buildingKey)
        {
            PBHarvestBuildingMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBHarvestBuildingMessage>();
            msg.request.key = buildingKey;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.BUILDING_HARVEST;
            baseMessage.buildingHarvest = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage, true));
            Logger.Log("BuildingHarvestRequest: " + buildingKey);
        }

        /// <summary>
        /// Reports that the construction countdown of a building has run out.
        /// </summary>
        public static void BuildingConstructHarvestRequest(long buildingKey)
        {
            PBHarvestConstructBuildingMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBHarvestConstructBuildingMessage>();
            msg.request.key = buildingKey;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.BUILDING_HARVEST_CONSTRUCT;
            baseMessage.buildingHarvestConstruct = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("BuildingConstructHarvestRequest: " + buildingKey);
        }

        /// <summary>
        /// Reports that the upgrade countdown of a building has run out.
        /// </summary>
        public static void BuildingUpgradeHarvestRequest(long buildingKey)
        {
            PBHarvestUpgradeBuildingMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBHarvestUpgradeBuildingMessage>();
            msg.request.key = buildingKey;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.BUILDING_HARVEST_UPGRADE;
            baseMessage.buildingHarvestUpgrade = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("BuildingUpgradeHarvestRequest: " + buildingKey);
        }

        public static void SellBuildingRequest(LogicObj building)
        {
            PBSellBuildingMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBSellBuildingMessage>();
            msg.request.key = GetBuildingKey(building);

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.BUILDING_SELL;
            baseMessage.buildingSell = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SellBuildingRequest: " + msg.request.key);
        }

        /// <summary>
        /// Finishes the building's current countdown at once for mojo.
        /// </summary>
        public static void SpeedUpBuildingRequest(LogicObj building)
        {
            PBSpeedUpBuildingMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBSpeedUpBuildingMessage>();
            msg.request.key = GetBuildingKey(building);

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.BUILDING_SPEEDUP;
            baseMessage.speedUpBuilding = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SpeedUpBuildingRequest: " + msg.request.key);
        }

        /// <summary>
        /// Sends the soldiers queued in the recruitment screen for this building, one production
        /// entry per soldier type with its count.
        /// </summary>
        public static void BuildingProduceRequest(LogicObj building)
        {
            long key = GetBuildingKey(building);
            List<PBViewBuilding.PBViewBuildingProduction> productions = new List<PBViewBuilding.PBViewBuildingProduction>();
            DataSysSoldierRecruitment recruitment = App.Instance.DataSysMgr.GetDataSys(DataSysID.SoldierRecruitment) as DataSysSoldierRecruitment;
            SoldierRecruitmentUnit unit;
            if (recruitment.mDefaultDic.TryGetValue(key, out unit))
            {
                foreach (SoldierProduceInfo info in unit.mProductInfoList)
                {
                    productions.Add(CreateProduction(info.mSoldierId, info.mCount));
                }
            }
            SendProduceRequest(key, productions);
        }

        /// <summary>
        /// Starts the research chosen in the science screen (DataSysScienceUpgrade's current info)
        /// in this building.
        /// </summary>
        public static void BuildingUpgradeScienceRequest(LogicObj building)
        {
            DataSysScienceUpgrade science = App.Instance.DataSysMgr.GetDataSys(DataSysID.ScienceUpgrade) as DataSysScienceUpgrade;
            List<PBViewBuilding.PBViewBuildingProduction> productions = new List<PBViewBuilding.PBViewBuildingProduction>();
            productions.Add(CreateProduction(science.mCurScienceUpgradeInfo.mID, 1));
            SendProduceRequest(GetBuildingKey(building), productions);
        }

        /// <summary>
        /// Starts the soldier upgrade chosen in the soldier upgrade screen (DataSysSoldierUpgrade's
        /// current info) in this building.
        /// </summary>
        public static void BuildingUpgradeSoldierRequest(LogicObj building)
        {
            DataSysSoldierUpgrade soldierUpgrade = App.Instance.DataSysMgr.GetDataSys(DataSysID.SoldierUpgrade) as DataSysSoldierUpgrade;
            List<PBViewBuilding.PBViewBuildingProduction> productions = new List<PBViewBuilding.PBViewBuildingProduction>();
            productions.Add(CreateProduction((int)soldierUpgrade.currentUpgradeInfo.productionID, 1));
            SendProduceRequest(GetBuildingKey(building), productions);
        }

        /// <summary>
        /// Sends the positions of the buildings moved since the last report (DataSysBuildings
        /// lastRecord); nothing is sent when none moved.
        /// </summary>
        public static void SendBuildingTransformChangeRequest()
        {
            DataSysBuildings buildings = App.Instance.DataSysMgr.GetDataSys(DataSysID.Buildings) as DataSysBuildings;
            if (buildings.lastRecord.Count == 0)
            {
                return;
            }

            PBMoveBuildingMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBMoveBuildingMessage>();
            foreach (BuildingInfo info in buildings.lastRecord)
            {
                PBViewBuilding view = buildings.GetBuildingDataById(info.Key);
                if (view != null)
                {
                    msg.request.buildings.Add(view);
                }
            }

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.BUILDING_MOVE;
            baseMessage.moveBuilding = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendBuildingTransformChangeRequest: " + msg.request.buildings.Count);
        }

        /// <summary>
        /// Asks for the battle that guards the next expansion plot; the reply carries its
        /// playback.
        /// </summary>
        public static void ExpandTerrainPrepareRequest()
        {
            PBEnlargeCityPrepareMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBEnlargeCityPrepareMessage>();

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ENLARGE_CITY_PREPARE;
            baseMessage.enlargeCityPrepare = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("ExpandTerrainPrepareRequest");
        }

        /// <summary>
        /// Reports the expansion battle with its playback and result.
        /// </summary>
        public static void ExpandTerrainFightRequest(VALRORIO.Data.PlaybackData playback, bool isVictory)
        {
            PBEnlargeCityFightMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBEnlargeCityFightMessage>();
            msg.request.playback = playback;
            msg.request.resultType = isVictory ? PBEnlargeCityFightMessage.PBResultType.VICTORY : PBEnlargeCityFightMessage.PBResultType.DEFEAT;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ENLARGE_CITY_FIGHT;
            baseMessage.enlargeCityFight = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("ExpandTerrainFightRequest, win: " + isVictory);
        }

        /// <summary>
        /// Claims the reward of a finished main task.
        /// </summary>
        public static void CompleteTaskRequest(long taskGid)
        {
            PBGetTaskRewardMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBGetTaskRewardMessage>();
            msg.request.taskGid = taskGid;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.GET_TASK_REWARD;
            baseMessage.getTaskReward = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("CompleteTaskRequest: " + taskGid);
        }

        /// <summary>
        /// Claims the reward of a finished daily task.
        /// </summary>
        public static void CompleteDailyTaskRequest(long taskGid)
        {
            PBGetDailyTaskRewardMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBGetDailyTaskRewardMessage>();
            msg.request.taskGid = taskGid;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.GET_DAILY_TASK_REWARD;
            baseMessage.getDailyTaskReward = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("CompleteDailyTaskRequest: " + taskGid);
        }

        /// <summary>
        /// Soldier recruitment, soldier upgrades and research are all productions of a building;
        /// the building's type tells the server which kind it is.
        /// </summary>
        private static void SendProduceRequest(long buildingKey, List<PBViewBuilding.PBViewBuildingProduction> productions)
        {
            PBProduceBuildingMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBProduceBuildingMessage>();
            msg.request.key = buildingKey;
            msg.request.productions.AddRange(productions);

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.BUILDING_PRODUCE;
            baseMessage.BuildingProduce = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("BuildingProduceRequest: " + buildingKey + ", productions: " + productions.Count);
        }

        private static PBViewBuilding.PBViewBuildingProduction CreateProduction(int production, int count)
        {
            PBViewBuilding.PBViewBuildingProduction entry = new PBViewBuilding.PBViewBuildingProduction();
            entry.production = production;
            entry.productionCount = count;
            return entry;
        }

        private static long GetBuildingKey(LogicObj building)
        {
            SampleBuildingDataComp dataComp = building.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
            return dataComp.viewData.key;
        }
    }
}
