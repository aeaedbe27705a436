// Stand-in for the game server (not the real one): the army's actions of the city: a barracks'
// soldier recruitment, a training institute's soldier upgrade and an armory's research (a
// production queue, status 2, harvested as its times end or sped up), checked against the account
// and the config as the client's own screens check them.
using System;
using System.Collections.Generic;
using System.Linq;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.rpc;
using com.zenmera.highlordserver.proto.view;

namespace GameServerStandIn
{
    public partial class GameServer
    {
        public const int ErrorNotEnoughPopulation = 40;
        public const int ErrorNoSuchSoldier = 41;
        public const int ErrorQueueFull = 42;
        public const int ErrorNothingToRecruit = 43;

        // The producing status (BuildingState.BuildingUpdate routes 2 to ProduceResponse).
        private const int StatusProducing = 2;

        partial class Account
        {
            // When the first soldier left in each producing building's queue started, by key.
            public Dictionary<long, DateTime> producingFrom = new Dictionary<long, DateTime>();
        }

        partial void AddArmyHandlers()
        {
            accountHandlers["BuildingProduce"] = (account, req, resp, common) => Produce(account, (PBProduceBuildingMessage.PBRequest)req, common);

            // A producing building's harvest gives what it finished; a gold mine's goes on as before. A
            // barracks is asked both by its recruitment queue, soldier by soldier, and by its building
            // when the whole queue ends, so it answers its state whatever is left to take.
            Func<Account, object, object, PBCommonResponse, bool> harvest = accountHandlers["buildingHarvest"];
            accountHandlers["buildingHarvest"] = (account, req, resp, common) =>
            {
                PBViewBuilding building = account.city.buildings.Find(b => b.key == ((PBHarvestBuildingMessage.PBRequest)req).key);
                if (building != null && IsBarracks(building.type) && building.status == StatusIdle) return ArmyUpdated(account, building, common);
                return building != null && building.status == StatusProducing ? HarvestSoldiers(account, building, false, common) : harvest(account, req, resp, common);
            };

            // A producing building's speed-up finishes its whole queue for the mojo of the time left.
            Func<Account, object, object, PBCommonResponse, bool> speedUp = accountHandlers["speedUpBuilding"];
            accountHandlers["speedUpBuilding"] = (account, req, resp, common) =>
            {
                PBViewBuilding building = account.city.buildings.Find(b => b.key == ((PBSpeedUpBuildingMessage.PBRequest)req).key);
                if (building == null || building.status != StatusProducing) return speedUp(account, req, resp, common);
                ProduceTime(account, building);
                int cost = SpeedUpCost(building.timeLeft);
                if (account.city.mojo < cost) return Fail(common, ErrorNotEnoughMojo);
                account.city.mojo -= cost;
                return HarvestSoldiers(account, building, true, common);
            };
        }

        // The sent queue of a barracks (as SoldierRecruitmentFrame keeps it: what is left of the queue
        // and the soldiers added) becomes its production: each soldier of a row of its productionConf
        // at the army's level of that soldier, unlocked at the building's level, within the level row's
        // produceSoldierCount; the soldiers added are paid in gold (the row's cost) and population (the
        // soldier's), the ones taken out give their population back.
        private bool Produce(Account account, PBProduceBuildingMessage.PBRequest request, PBCommonResponse common)
        {
            PBViewBuilding building = account.city.buildings.Find(b => b.key == request.key);
            if (building == null) return Fail(common, ErrorNoSuchBuilding);
            if (building.status != StatusIdle && building.status != StatusProducing) return Fail(common, ErrorBuildingBusy);
            if (!IsBarracks(building.type)) return Upgrade(account, building, request, common);
            if (building.status == StatusProducing) Collect(account, building, false);
            int count = 0, gold = 0, population = 0;
            foreach (PBViewBuilding.PBViewBuildingProduction asked in request.productions)
            {
                PBBuildingProductionConf row = ProductionRow(account, building.type, asked.production);
                PBWarriorConf soldier = conf.warriorConf.Find(w => w.gid == asked.production && w.category == PBWarriorCategory.soldier);
                if (row == null || soldier == null || asked.productionCount < 0) return Fail(common, ErrorNoSuchSoldier);
                if (building.level < row.buildingLevel) return Fail(common, ErrorLevelTooLow);
                int added = asked.productionCount - building.productions.Where(p => p.production == asked.production).Sum(p => p.productionCount);
                count += asked.productionCount;
                gold += Math.Max(0, added) * row.cost.Where(c => c.type == (int)LittleEmpire2.GameLogic.CurrencyType.Gold).Select(c => c.count).LastOrDefault();
                population += added * soldier.population;
            }
            PBBuildingUpgradeConf level = UpgradeRow(BuildingConf(building.type), building.level);
            if (count == 0) return Fail(common, ErrorNothingToRecruit);
            if (level == null || count > level.produceSoldierCount) return Fail(common, ErrorQueueFull);
            if (account.city.gold < gold) return Fail(common, ErrorNotEnoughGold);
            if (account.city.usedPopulation + population > MaxPopulation(account)) return Fail(common, ErrorNotEnoughPopulation);
            account.city.gold -= gold;
            account.city.usedPopulation += population;
            if (building.status == StatusIdle) account.producingFrom[building.key] = DateTime.UtcNow;
            building.status = StatusProducing;
            building.productions.Clear();
            // Soldiers' productions are of type 1 (BuildingMenuSelectFrame.SpeedUp lets those out).
            building.productions.AddRange(request.productions.Where(p => p.productionCount > 0).Select(p => new PBViewBuilding.PBViewBuildingProduction { production = p.production, productionCount = p.productionCount, productionType = 1 }));
            return ArmyUpdated(account, building, common);
        }

        // A soldier upgrade (SoldierUpgradeInformationFrame) or a research (ScienceUpgradeFrame): one
        // production, the row of its current level, unlocked at the building's level, paid in gold;
        // the building must be idle.
        private bool Upgrade(Account account, PBViewBuilding building, PBProduceBuildingMessage.PBRequest request, PBCommonResponse common)
        {
            if (building.status != StatusIdle) return Fail(common, ErrorBuildingBusy);
            PBBuildingProductionConf row = request.productions.Count == 1 ? ProductionRow(account, building.type, request.productions[0].production) : null;
            if (row == null) return Fail(common, ErrorNoSuchSoldier);
            if (building.level < row.buildingLevel) return Fail(common, ErrorLevelTooLow);
            int gold = row.cost.Where(c => c.type == (int)LittleEmpire2.GameLogic.CurrencyType.Gold).Select(c => c.count).LastOrDefault();
            if (account.city.gold < gold) return Fail(common, ErrorNotEnoughGold);
            account.city.gold -= gold;
            account.producingFrom[building.key] = DateTime.UtcNow;
            building.status = StatusProducing;
            building.productions.Clear();
            building.productions.Add(new PBViewBuilding.PBViewBuildingProduction { production = row.productionId, productionCount = 1 });
            return ArmyUpdated(account, building, common);
        }

        // The soldiers of the queue whose time is up (all of them when sped up) join the army; an
        // upgrade not finished is refused.
        private bool HarvestSoldiers(Account account, PBViewBuilding building, bool all, PBCommonResponse common)
        {
            if (Collect(account, building, all) == 0 && !IsBarracks(building.type)) return Fail(common, ErrorNotFinished);
            return ArmyUpdated(account, building, common);
        }

        // Moves the finished soldiers, in queue order, from the production to the army; an emptied
        // queue leaves the building idle. Returns how many.
        private int Collect(Account account, PBViewBuilding building, bool all)
        {
            DateTime from = account.producingFrom[building.key];
            double seconds = (DateTime.UtcNow - from).TotalSeconds;
            int done = 0;
            while (building.productions.Count > 0)
            {
                PBViewBuilding.PBViewBuildingProduction first = building.productions[0];
                float useTime = ProductionRow(account, building.type, first.production).useTime;
                if (!all && seconds < useTime) break;
                seconds -= useTime;
                from = from.AddSeconds(useTime);
                if (IsBarracks(building.type)) AddSoldiers(account, first.production, 1);
                else LevelUp(account, first.production);
                done++;
                if (--first.productionCount == 0) building.productions.RemoveAt(0);
            }
            account.producingFrom[building.key] = from;
            if (building.productions.Count == 0)
            {
                building.status = StatusIdle;
                account.producingFrom.Remove(building.key);
            }
            return done;
        }

        private void AddSoldiers(Account account, int type, int count)
        {
            if (account.city.army == null) account.city.army = new PBViewArmy();
            PBViewArmy.PBViewArmySoldierCount soldiers = account.city.army.soldiers.Find(s => s.type == type);
            if (soldiers == null) account.city.army.soldiers.Add(soldiers = new PBViewArmy.PBViewArmySoldierCount { type = type });
            soldiers.count += count;
        }

        // The barracks types (as BuildingState.ProduceResponse tells them); the others upgrade.
        private static bool IsBarracks(int type)
        {
            return type == 10000008 || type == 10000010;
        }

        // A finished upgrade: the soldier's level rises by one; a tech is learned at level 0 (as the
        // client's DataSysUser.HasLearnedTech tells a learned tech) and then rises by one.
        private void LevelUp(Account account, int production)
        {
            if (conf.techConf.Any(t => t.gid == production))
            {
                if (account.city.tech == null) account.city.tech = new PBViewUserTech();
                PBViewUserTech.PBViewTechLevel tech = account.city.tech.techLevel.Find(t => t.type == production);
                if (tech == null) account.city.tech.techLevel.Add(new PBViewUserTech.PBViewTechLevel { type = production, level = 0 });
                else tech.level++;
                return;
            }
            if (account.city.army == null) account.city.army = new PBViewArmy();
            PBViewArmy.PBViewArmySoldierLevel soldier = account.city.army.soldierLevel.Find(l => l.type == production);
            if (soldier == null) account.city.army.soldierLevel.Add(new PBViewArmy.PBViewArmySoldierLevel { type = production, level = 1 });
            else soldier.level++;
        }

        // The building with its queue's time left, the counters, the used population and the army's soldiers.
        private bool ArmyUpdated(Account account, PBViewBuilding building, PBCommonResponse common)
        {
            ProduceTime(account, building);
            common.update = new PBViewUpdate();
            common.update.buildings.Add(building);
            Counters(account, common);
            common.city.usedPopulation = account.city.usedPopulation;
            common.city.army = new PBViewArmy { hasSoldiers = true, hasSoldierLevel = true };
            if (account.city.army != null)
            {
                common.city.army.soldiers.AddRange(account.city.army.soldiers);
                common.city.army.soldierLevel.AddRange(account.city.army.soldierLevel);
            }
            common.city.tech = new PBViewUserTech { key = 0 };
            if (account.city.tech != null) common.city.tech.techLevel.AddRange(account.city.tech.techLevel);
            return true;
        }

        // Sets a producing building's timeLeft: the seconds left of its whole queue (rounded up).
        private void ProduceTime(Account account, PBViewBuilding building)
        {
            DateTime from;
            if (building.status != StatusProducing || !account.producingFrom.TryGetValue(building.key, out from)) return;
            double total = building.productions.Sum(p => (double)ProductionRow(account, building.type, p.production).useTime * p.productionCount);
            building.timeLeft = Math.Max(0, (int)Math.Ceiling(total - (DateTime.UtcNow - from).TotalSeconds));
        }

        // The production row of a soldier (or a tech) in a building type at the level the account has it at.
        private PBBuildingProductionConf ProductionRow(Account account, int type, int soldier)
        {
            PBViewArmy.PBViewArmySoldierLevel level = account.city.army?.soldierLevel.Find(l => l.type == soldier);
            PBViewUserTech.PBViewTechLevel tech = account.city.tech?.techLevel.Find(t => t.type == soldier);
            int at = level != null ? level.level : tech != null ? tech.level : 0;
            return BuildingConf(type)?.productionConf.Find(r => r.productionId == soldier && r.productionLevel == at);
        }

        // The population the client counts (LogicSceneMgr.GetMaxPopulation): the init population and
        // the population rows of the residences that are not under construction.
        private int MaxPopulation(Account account)
        {
            int population = conf.initConf == null ? 0 : conf.initConf.population;
            foreach (PBViewBuilding building in account.city.buildings)
            {
                if (building.status == StatusBuilding || !(building.type == 10000003 || (building.type >= 10100001 && building.type <= 10100014))) continue;
                PBBuildingPopulationConf row = BuildingConf(building.type)?.poplationConf.Find(r => r.level == building.level);
                if (row != null) population += row.popCount;
            }
            return population;
        }
    }
}
