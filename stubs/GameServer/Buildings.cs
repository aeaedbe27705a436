// Stand-in for the game server (not the real one): the building actions of the city (create,
// upgrade, sell, move, speed up, the three harvests) and the city's expansion battles, checked
// against the account and the config as the client's own screens check them.
using System;
using System.Collections.Generic;
using System.Linq;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.rpc;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic;
using VALRORIO;
using VALRORIO.Data;
using VALRORIO.Highlord;

namespace GameServerStandIn
{
    public partial class GameServer
    {
        public const int ErrorNoSuchBuildingType = 20;
        public const int ErrorBuildingCountFull = 21;
        public const int ErrorLevelTooLow = 22;
        public const int ErrorNotEnoughGold = 23;
        public const int ErrorNotEnoughMojo = 24;
        public const int ErrorPlaceTaken = 25;
        public const int ErrorNoSuchBuilding = 26;
        public const int ErrorBuildingBusy = 27;
        public const int ErrorMaxLevel = 28;
        public const int ErrorCannotSell = 29;
        public const int ErrorNothingToSpeedUp = 30;
        public const int ErrorNotFinished = 31;
        public const int ErrorNothingToHarvest = 32;
        public const int ErrorNoEnlarge = 33;
        public const int ErrorNoEnlargeBattle = 34;

        // Building status values as SampleBuildingDataComp reads them.
        private const int StatusIdle = 0, StatusBuilding = 1, StatusUpgrading = 4;

        // The types whose menu offers selling (BuildingMenuSelectFrame.ShowNormalSelect), besides decorations.
        private static readonly GlobalType[] SellableTypes =
        {
            GlobalType.Goldmine, GlobalType.Residence, GlobalType.Warehouse, GlobalType.Barracks,
            GlobalType.ElfTreeHouse, GlobalType.TrainingInstitute, GlobalType.Knowledgetrees,
        };

        partial class Account
        {
            // When each building's construction or upgrade ends, by key.
            public Dictionary<long, DateTime> buildingReadyAt = new Dictionary<long, DateTime>();
            // When each gold mine was last harvested (or finished), by key.
            public Dictionary<long, DateTime> harvestedAt = new Dictionary<long, DateTime>();
            // The expansion battle of the last prepare, not fought yet.
            public PlaybackData enlargeBattle;
        }

        private readonly Random random = new Random();
        private bool battleTablesLoaded;

        partial void AddBuildingHandlers()
        {
            accountHandlers["createBuilding"] = (account, req, resp, common) => CreateBuilding(account, (PBCreateBuildingMessage.PBRequest)req, common);
            accountHandlers["buildingUpgrade"] = (account, req, resp, common) => UpgradeBuilding(account, ((PBBuildingUpgradeMessage.PBRequest)req).key, common);
            accountHandlers["buildingSell"] = (account, req, resp, common) => SellBuilding(account, ((PBSellBuildingMessage.PBRequest)req).key, common);
            accountHandlers["moveBuilding"] = (account, req, resp, common) => MoveBuildings(account, (PBMoveBuildingMessage.PBRequest)req, common);
            accountHandlers["speedUpBuilding"] = (account, req, resp, common) => SpeedUpBuilding(account, ((PBSpeedUpBuildingMessage.PBRequest)req).key, common);
            accountHandlers["buildingHarvestConstruct"] = (account, req, resp, common) => HarvestTimer(account, ((PBHarvestConstructBuildingMessage.PBRequest)req).key, StatusBuilding, common);
            accountHandlers["buildingHarvestUpgrade"] = (account, req, resp, common) => HarvestTimer(account, ((PBHarvestUpgradeBuildingMessage.PBRequest)req).key, StatusUpgrading, common);
            accountHandlers["buildingHarvest"] = (account, req, resp, common) => HarvestMine(account, ((PBHarvestBuildingMessage.PBRequest)req).key, common);
            accountHandlers["enlargeCityPrepare"] = (account, req, resp, common) => EnlargeCityPrepare(account, (PBEnlargeCityPrepareMessage.PBResponse)resp, common);
            accountHandlers["enlargeCityFight"] = (account, req, resp, common) => EnlargeCityFight(account, (PBEnlargeCityFightMessage.PBRequest)req, (PBEnlargeCityFightMessage.PBResponse)resp, common);
        }

        // A new building of a config type at the asked place: unlocked at the player's level, fewer than
        // the count row of that level allows, on a free place, paid by the level-0 row; it starts under
        // construction for that row's useTime.
        private bool CreateBuilding(Account account, PBCreateBuildingMessage.PBRequest request, PBCommonResponse common)
        {
            PBViewBuilding asked = request.building;
            PBBuildingConf type = asked == null ? null : BuildingConf(asked.type);
            PBBuildingUpgradeConf row = UpgradeRow(type, 0);
            if (row == null) return Fail(common, ErrorNoSuchBuildingType);
            if (account.city.level < row.userLevel) return Fail(common, ErrorLevelTooLow);
            PBBuildingCountConf count = type.countConf.Find(c => c.userLevel == account.city.level);
            if (count == null || account.city.buildings.Count(b => b.type == type.gId) >= count.count) return Fail(common, ErrorBuildingCountFull);
            if (PlaceTaken(account, type, asked.centerX, asked.centerY, -1)) return Fail(common, ErrorPlaceTaken);
            if (!Pay(account, row, common)) return false;
            PBViewBuilding building = new PBViewBuilding { key = nextId++, type = type.gId, level = 0, status = StatusBuilding, centerX = asked.centerX, centerY = asked.centerY };
            account.buildingReadyAt[building.key] = DateTime.UtcNow.AddSeconds(row.useTime);
            Refresh(account, building);
            account.city.buildings.Add(building);
            common.create = new PBViewCreate();
            common.create.buildings.Add(building);
            Counters(account, common);
            if (type.gId == (int)GlobalType.Barracks) MoveTask(account, TaskBarracks);
            return true;
        }

        // An idle building goes up one level when the next row exists and the player's level reaches
        // its userLevel, paid by that row; it upgrades for the row's useTime.
        private bool UpgradeBuilding(Account account, long key, PBCommonResponse common)
        {
            PBViewBuilding building = account.city.buildings.Find(b => b.key == key);
            if (building == null) return Fail(common, ErrorNoSuchBuilding);
            if (building.status != StatusIdle) return Fail(common, ErrorBuildingBusy);
            PBBuildingUpgradeConf row = UpgradeRow(BuildingConf(building.type), building.level + 1);
            if (row == null) return Fail(common, ErrorMaxLevel);
            if (account.city.level < row.userLevel) return Fail(common, ErrorLevelTooLow);
            if (!Pay(account, row, common)) return false;
            building.status = StatusUpgrading;
            account.buildingReadyAt[key] = DateTime.UtcNow.AddSeconds(row.useTime);
            return Updated(account, building, common);
        }

        // An idle building of a sellable type is removed for its level row's sellGold.
        private bool SellBuilding(Account account, long key, PBCommonResponse common)
        {
            PBViewBuilding building = account.city.buildings.Find(b => b.key == key);
            if (building == null) return Fail(common, ErrorNoSuchBuilding);
            GlobalType type = (GlobalType)building.type;
            if (!SellableTypes.Contains(type) && !type.IsDecoBuilding()) return Fail(common, ErrorCannotSell);
            if (building.status != StatusIdle) return Fail(common, ErrorBuildingBusy);
            PBBuildingUpgradeConf row = UpgradeRow(BuildingConf(building.type), building.level);
            account.city.gold += row == null ? 0 : row.sellGold;
            account.city.buildings.Remove(building);
            account.buildingReadyAt.Remove(key);
            account.harvestedAt.Remove(key);
            common.delete = new PBViewDelete();
            common.delete.buildings.Add(building);
            Counters(account, common);
            return true;
        }

        // Each sent building of the account takes its sent center; refused (nothing moved) when one is
        // unknown or the new places overlap.
        private bool MoveBuildings(Account account, PBMoveBuildingMessage.PBRequest request, PBCommonResponse common)
        {
            Dictionary<PBViewBuilding, float[]> before = new Dictionary<PBViewBuilding, float[]>();
            int error = 0;
            foreach (PBViewBuilding moved in request.buildings)
            {
                PBViewBuilding building = account.city.buildings.Find(b => b.key == moved.key);
                if (building == null)
                {
                    error = ErrorNoSuchBuilding;
                    break;
                }
                if (!before.ContainsKey(building)) before[building] = new[] { building.centerX, building.centerY };
                building.centerX = moved.centerX;
                building.centerY = moved.centerY;
            }
            if (error == 0 && before.Keys.Any(b => PlaceTaken(account, BuildingConf(b.type), b.centerX, b.centerY, b.key))) error = ErrorPlaceTaken;
            if (error != 0)
            {
                foreach (KeyValuePair<PBViewBuilding, float[]> entry in before)
                {
                    entry.Key.centerX = entry.Value[0];
                    entry.Key.centerY = entry.Value[1];
                }
                return Fail(common, error);
            }
            return true;
        }

        // A construction or upgrade finishes now for the mojo the confirm dialog asks for the time left
        // (BuildingMenuSelectFrame.HandleSpeedupMsg); the answer carries the finished building, which
        // the client's BuildingState.HarvestResponse takes by the status it still has.
        private bool SpeedUpBuilding(Account account, long key, PBCommonResponse common)
        {
            PBViewBuilding building = account.city.buildings.Find(b => b.key == key);
            if (building == null) return Fail(common, ErrorNoSuchBuilding);
            if (building.status != StatusBuilding && building.status != StatusUpgrading) return Fail(common, ErrorNothingToSpeedUp);
            Refresh(account, building);
            int cost = SpeedUpCost(building.timeLeft);
            if (account.city.mojo < cost) return Fail(common, ErrorNotEnoughMojo);
            account.city.mojo -= cost;
            Finish(account, building);
            return Updated(account, building, common);
        }

        // The finished construction (status 1) or upgrade (status 4) of a building whose time is up.
        private bool HarvestTimer(Account account, long key, int status, PBCommonResponse common)
        {
            PBViewBuilding building = account.city.buildings.Find(b => b.key == key);
            if (building == null) return Fail(common, ErrorNoSuchBuilding);
            if (building.status != status) return Fail(common, ErrorNothingToHarvest);
            DateTime end;
            if (account.buildingReadyAt.TryGetValue(key, out end) && DateTime.UtcNow < end) return Fail(common, ErrorNotFinished);
            Finish(account, building);
            return Updated(account, building, common);
        }

        // An idle gold mine past its level row's minHarvestScale seconds gives productionPerHour for the
        // time since its last harvest, at most its storage.
        private bool HarvestMine(Account account, long key, PBCommonResponse common)
        {
            PBViewBuilding building = account.city.buildings.Find(b => b.key == key);
            if (building == null) return Fail(common, ErrorNoSuchBuilding);
            PBGoldenMineConf row = BuildingConf(building.type)?.goldenMineConf.Find(r => r.level == building.level);
            if (building.status != StatusIdle || row == null) return Fail(common, ErrorNothingToHarvest);
            Refresh(account, building);
            if (building.timeLeft <= row.minHarvestScale) return Fail(common, ErrorNotFinished);
            account.city.gold += (int)Math.Min(row.storage, (long)row.productionPerHour * building.timeLeft / 3600);
            account.harvestedAt[key] = DateTime.UtcNow;
            MoveDailyTask(account, DailyTaskHarvest);
            return Updated(account, building, common);
        }

        // The battle of the next expansion step (the enlarge row of city level + 1 and the current
        // progress, for a player at its minUserLevel): the row's master (the client puts up the row's
        // wall of its wallHp itself, StartInstanceFight).
        private bool EnlargeCityPrepare(Account account, PBEnlargeCityPrepareMessage.PBResponse response, PBCommonResponse common)
        {
            PBEnlargeInstanceConf row = EnlargeRow(account.city.cityLevel + 1, account.city.enlargeProgress);
            if (row == null) return Fail(common, ErrorNoEnlarge);
            if (account.city.level < row.minUserLevel) return Fail(common, ErrorLevelTooLow);
            account.enlargeBattle = response.playback = MonsterBattle(row.mapMasterId);
            return true;
        }

        // The prepared expansion battle as fought (the sent playback replayed on the battle engine);
        // a win gives the row's hero experience and moves to the next stage (levelIndex) of the plot,
        // or after its last stage to the next city level at the first stage of the plot after it.
        private bool EnlargeCityFight(Account account, PBEnlargeCityFightMessage.PBRequest request, PBEnlargeCityFightMessage.PBResponse response, PBCommonResponse common)
        {
            PBViewUser city = account.city;
            if (account.enlargeBattle == null || request.playback == null || EnlargeRow(city.cityLevel + 1, city.enlargeProgress) == null) return Fail(common, ErrorNoEnlargeBattle);
            account.enlargeBattle = null;
            LoadBattleTables();
            response.summary = Replay(request.playback);
            if (response.summary.leftWin)
            {
                HeroExp(account, request.playback, (int)EnlargeRow(city.cityLevel + 1, city.enlargeProgress).heroExp, response.heroLevelUp, common);
                if (EnlargeRow(city.cityLevel + 1, city.enlargeProgress + 1) != null)
                {
                    city.enlargeProgress++;
                }
                else
                {
                    city.cityLevel++;
                    List<PBEnlargeInstanceConf> next = conf.enlargeInstanceItems.FindAll(r => r.cityLevel == city.cityLevel + 1);
                    city.enlargeProgress = next.Count == 0 ? 0 : next.Min(r => r.levelIndex);
                }
            }
            common.city = new PBViewUser { cityLevel = city.cityLevel, enlargeProgress = city.enlargeProgress };
            return true;
        }

        // A battle against one monster of the config (none when there is no such warrior).
        private PlaybackData MonsterBattle(int gid)
        {
            LoadBattleTables();
            ArmyInfo enemy = new ArmyInfo();
            if (conf.warriorConf.Exists(w => w.gid == gid)) enemy.AddWarrior(WarriorInfo.Create(gid, 0, 0));
            PlaybackData playback = new PlaybackData { configVersionId = conf.version, randomSeed = random.Next(), mode = (int)BattleMode.PVE };
            playback.rightArmyData.AddRange(PlaybackElem.ToInts(enemy.GetData()));
            return playback;
        }

        // Who won a playback and each side's dead as (gid, count) pairs, walls and heroes left out; a
        // battle that does not end within an hour of battle time is lost.
        private static PBBattleSummaryMessage Replay(PlaybackData playback)
        {
            BattleManager manager = new BattleManager(0.62f, 6, 5, 2, 0, 0);
            bool finished = false;
            manager.OnFinish += () => finished = true;
            manager.PrepareReplay(PlaybackUtils.Decode(playback), false);
            manager.Fight();
            for (int second = 0; !finished && second < 3600; second++) manager.Update(1f);
            PBBattleSummaryMessage summary = new PBBattleSummaryMessage { leftWin = finished && manager.result.Win };
            if (finished)
            {
                AddDead(summary.leftWarriorDead, manager.result.DeathWarriorLeft);
                AddDead(summary.rightWarriorDead, manager.result.DeathWarriorRight);
            }
            return summary;
        }

        // The battle engine's tables from the config, once (as ConfigureMgr loads them in the client).
        private void LoadBattleTables()
        {
            if (battleTablesLoaded) return;
            new ConfigsLoader().Load(conf);
            battleTablesLoaded = true;
        }

        private static void AddDead(List<int> pairs, List<WarriorInfo> dead)
        {
            foreach (IGrouping<int, WarriorInfo> kind in dead.Where(w => !w.IsWall && !w.isHero).GroupBy(w => w.libId))
            {
                pairs.Add(kind.Key);
                pairs.Add(kind.Count());
            }
        }

        // A finished construction keeps its level (level 0 is the first built level: the client shows
        // level + 1 and reads the next row at level + 1); a finished upgrade goes up one. A mine starts
        // producing now.
        private static void Finish(Account account, PBViewBuilding building)
        {
            if (building.status == StatusUpgrading) building.level++;
            building.status = StatusIdle;
            account.buildingReadyAt.Remove(building.key);
            account.harvestedAt[building.key] = DateTime.UtcNow;
        }

        // Sets timeLeft as the client counts it: the seconds left of a construction or upgrade (rounded
        // up), a production queue's seconds left, or a mine's whole seconds since its last harvest (counted
        // from now when none is kept).
        private void Refresh(Account account, PBViewBuilding building)
        {
            DateTime now = DateTime.UtcNow;
            DateTime at;
            if (building.status == StatusBuilding || building.status == StatusUpgrading)
            {
                building.timeLeft = account.buildingReadyAt.TryGetValue(building.key, out at) ? Math.Max(0, (int)Math.Ceiling((at - now).TotalSeconds)) : 0;
            }
            else if (building.status == StatusProducing)
            {
                ProduceTime(account, building);
            }
            else if (building.status == StatusIdle && BuildingConf(building.type)?.goldenMineConf.Count > 0)
            {
                if (!account.harvestedAt.TryGetValue(building.key, out at)) account.harvestedAt[building.key] = at = now;
                building.timeLeft = (int)(now - at).TotalSeconds;
            }
            else
            {
                building.timeLeft = 0;
            }
        }

        private bool Updated(Account account, PBViewBuilding building, PBCommonResponse common)
        {
            Refresh(account, building);
            common.update = new PBViewUpdate();
            common.update.buildings.Add(building);
            Counters(account, common);
            return true;
        }

        // The mojo of the speed-up dialog for the seconds left: floor of a piecewise rate on the hours, plus one.
        private static int SpeedUpCost(int seconds)
        {
            float hour = seconds / 3600f;
            float cost = hour < 0.5f ? 6 * hour : hour <= 2 ? 4 * hour + 1f : hour <= 12 ? 3 * hour + 3f : hour <= 24 ? 2 * hour + 15f : hour + 39f;
            return (int)(cost + 1);
        }

        // Takes a row's gold and mojo cost (the last entry of each currency, as ConfigureMgr.GetCostGold reads it).
        private static bool Pay(Account account, PBBuildingUpgradeConf row, PBCommonResponse common)
        {
            int gold = 0, mojo = 0;
            foreach (PBViewReward cost in row.cost)
            {
                if (cost.type == (int)CurrencyType.Gold) gold = cost.count;
                if (cost.type == (int)CurrencyType.Mojo) mojo = cost.count;
            }
            if (account.city.gold < gold) return Fail(common, ErrorNotEnoughGold);
            if (account.city.mojo < mojo) return Fail(common, ErrorNotEnoughMojo);
            account.city.gold -= gold;
            account.city.mojo -= mojo;
            return true;
        }

        // Whether a footprint at (x, y) overlaps another building's (touching is allowed), as the client's
        // LogicSceneMgr.IsForbidenBuild tests it with the configs' width and height.
        private bool PlaceTaken(Account account, PBBuildingConf type, float x, float y, long self)
        {
            foreach (PBViewBuilding other in account.city.buildings)
            {
                PBBuildingConf otherType = BuildingConf(other.type);
                if (other.key == self || otherType == null) continue;
                float width = (type.width + otherType.width) / 2f, height = (type.height + otherType.height) / 2f;
                if (Math.Abs(x - other.centerX) < width && Math.Abs(y - other.centerY) < height) return true;
            }
            return false;
        }

        private static void Counters(Account account, PBCommonResponse common) => common.city = new PBViewUser { gold = account.city.gold, mojo = account.city.mojo };

        private static bool Fail(PBCommonResponse common, int error)
        {
            common.error = error;
            return false;
        }

        private PBBuildingConf BuildingConf(int type) => conf.buildingConf.Find(c => c.gId == type);

        private static PBBuildingUpgradeConf UpgradeRow(PBBuildingConf type, int level) => type?.upgradeConf.Find(r => r.level == level);

        private PBEnlargeInstanceConf EnlargeRow(int cityLevel, int levelIndex) => conf.enlargeInstanceItems.Find(r => r.cityLevel == cityLevel && r.levelIndex == levelIndex);
    }
}
