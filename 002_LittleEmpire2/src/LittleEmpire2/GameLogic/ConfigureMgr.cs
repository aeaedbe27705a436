/*
 * Holds the game configuration (PBConf) received from the server or stored locally, and indexes
 * its tables into dictionaries and helper managers for lookup by id. InitGameConfigWithLocalData
 * reads a saved copy from the local account data system and hands it to InitGameConfig.
 * InitGameConfig rebuilds every index, then starts the shop data, the configs loader and the
 * newbie guide. The getters read only these indexes and return null on a missing key instead of
 * throwing. Lookups therefore depend on a successful InitGameConfig having run first; until then
 * the dictionaries are empty and _gameConfig may be null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;

namespace LittleEmpire2.GameLogic
{
    /// <summary>
    /// Manage configure from server.
    /// </summary>
    public class ConfigureMgr
    {
        #region config datas

        /// <summary>
        /// The most recently loaded configuration. It is set before any index is rebuilt, and
        /// GetInitConfig and the enlarge-instance and user-level indexes read it directly.
        /// </summary>
        public PBConf _gameConfig;
        private Dictionary<int, PBWarriorConf> _allWarriorConfDic = new Dictionary<int, PBWarriorConf>();
        /// <summary>
        /// Hero rows keyed by (gid, hero.upgrade). The GetHeroConf overloads pass a hero's star or
        /// upgrade id as the second part, so one gid can have several rows.
        /// </summary>
        private Dictionary<KeyValuePair<int, int>, PBWarriorConf> _allHeroConfDic = new Dictionary<KeyValuePair<int, int>, PBWarriorConf>();
        private Dictionary<int, PBBuildingConf> _buildingConfDic = new Dictionary<int, PBBuildingConf>();
        private Dictionary<int, PBEquipConf> _equipConfDic = new Dictionary<int, PBEquipConf>();
        private Dictionary<int, PBSoulFragmentConf> _soulConfDic = new Dictionary<int, PBSoulFragmentConf>();
        private Dictionary<int, PBGemConf> _gemConfDic = new Dictionary<int, PBGemConf>();
        private Dictionary<int, PBTechConf> _techConfDic = new Dictionary<int, PBTechConf>();
        private Dictionary<int, PBTaskConf> _taskConfDic = new Dictionary<int, PBTaskConf>();
        private Dictionary<int, PBDailyTaskConf> _dailyTaskConfDic = new Dictionary<int, PBDailyTaskConf>();
        private Dictionary<int, PBSkillConf> _skillConfDic = new Dictionary<int, PBSkillConf>();
        /// <summary>
        /// Store rows keyed by (itemGid, goodsLevel). GetStoreItemConf defaults the level part to
        /// 0.
        /// </summary>
        private Dictionary<KeyValuePair<int, int>, PBStoreConf> _storeConfDic = new Dictionary<KeyValuePair<int, int>, PBStoreConf>();
        private Dictionary<int, PBItemConf> _itemConfDic = new Dictionary<int, PBItemConf>();
        private Dictionary<int, PBAllianceTechConf> _allianceTechConfDic =
            new Dictionary<int, PBAllianceTechConf>();
        /// <summary>
        /// Kept as a list rather than indexed, so GetEnlargeInstanceConf scans it on every call.
        /// </summary>
        private List<PBEnlargeInstanceConf> _enlargeInstanceConf = new List<PBEnlargeInstanceConf>();
        private Dictionary<int, PBIconConf> _iconConfDic = new Dictionary<int, PBIconConf>();
        private Dictionary<int, PBInstanceConf> _instanceConfDic = new Dictionary<int, PBInstanceConf>();
        private Dictionary<int, PBUserLevelConf> _userLevelConfDic = new Dictionary<int, PBUserLevelConf>();
        private Dictionary<int, PBArtifactConf> _artifactConfDic = new Dictionary<int, PBArtifactConf>();
        /// <summary>
        /// Artifact level rows keyed by the long value that ArtifactLevelConfKey packs from an
        /// artifact id and a list index.
        /// </summary>
        private Dictionary<long, PBArtifactLevelConf> _artifactLevelConfDic = new Dictionary<long, PBArtifactLevelConf>();
        private Dictionary<int, PBHeroSkillConf> _heroSkillDic = new Dictionary<int, PBHeroSkillConf>();
        /// <summary>
        /// Keyed by the string "equipType+equipQuality+equipLevel". The load loop and
        /// GetEquipEnhanceConf must build it the same way.
        /// </summary>
        private Dictionary<string, PBEquipEnhanceConf> _equipEnhanceConfDic =
            new Dictionary<string, PBEquipEnhanceConf>();
        private Dictionary<int, PBHeroTeamConf> _heroTeamConfDic = new Dictionary<int, PBHeroTeamConf>();
        private Dictionary<int, PBHeroArtifactConf> _heroArtifactDic = new Dictionary<int, PBHeroArtifactConf>();
        private Dictionary<int, PBHeroLevelConf> _heroLevelConfDic = new Dictionary<int, PBHeroLevelConf>();
        private Dictionary<int, PBTavernRewardConf> _lotteryRewardDic = new Dictionary<int, PBTavernRewardConf>();
        private Dictionary<int, PBFlagEffectConf> _flagConfDic = new Dictionary<int, PBFlagEffectConf>();
        private Dictionary<int, PBArtifactFragmentConf> _fragmentConfDic = new Dictionary<int, PBArtifactFragmentConf>();
        private Dictionary<int, PBTavernConf> _tavernConfDic = new Dictionary<int, PBTavernConf>();
        private Dictionary<int, PBArenaShopConf> _arenaShopDic = new Dictionary<int, PBArenaShopConf>();
        private Dictionary<int, PBGuideConf> _guideDic = new Dictionary<int, PBGuideConf>();
        /// <summary>
        /// Keyed by "guideGid+step". GetGuideDetailConf scans its values instead of rebuilding this
        /// key.
        /// </summary>
        private Dictionary<string, PBGuideDetailConf> _guideDetailDic = new Dictionary<string, PBGuideDetailConf>();
        private Dictionary<int, PBAttributeConf> _attributeConfDic = new Dictionary<int, PBAttributeConf>();
        private Dictionary<int, PBEquipFragmentConf> _equipFragmentConfDic = new Dictionary<int, PBEquipFragmentConf>();

        #region starChest

        /// <summary>
        /// These helper managers are cleared or re-parsed on each InitGameConfig and stay public
        /// for direct use by callers.
        /// </summary>
        public InstanceChestConfigManager chestConfigManager = new InstanceChestConfigManager();
        public InstanceConfigManager InstanceConfigManager = new InstanceConfigManager();
        public ScenarioConfigManager ScenarioConfigManager = new ScenarioConfigManager();
        public EventInstanceConfigManager EventInstanceConfigManager = new
            EventInstanceConfigManager();
        #endregion

        #endregion

        public Dictionary<int, PBWarriorConf> GetAllWarriorConfDic()
        {
            return _allWarriorConfDic;
        }

        #region Init and dispose data

        /// <summary>
        /// If the local account returns no configuration, _gameConfig is set to null here.
        /// InitGameConfig then logs the error and returns, so the earlier indexes remain but
        /// GetInitConfig loses its source.
        /// </summary>
        public void InitGameConfigWithLocalData()
        {
            var account = App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount) as DataSysLocalAccount;
            _gameConfig = account.LoadConfigure();
            InitGameConfig(_gameConfig);
        }

        public void InitGameConfig(PBConf gameConfig)
        {

            // A null config rebuilds nothing, so every dictionary keeps the contents of the
            // previous load.
            if (gameConfig == null)
            {
                Logger.LogError("Config is null!!!");
                return;
            }
            Logger.Log("InitGameConfig:" + gameConfig.version);

            _gameConfig = gameConfig;

            #region Init configs
            // These six indexes are cleared and filled by first-wins loops that skip duplicate
            // keys. Most other indexes are rebuilt with ToDictionary, which throws
            // ArgumentException on a duplicate key. If that happens, the indexes after that point
            // keep their previous contents.
            _allHeroConfDic.Clear();
            _allWarriorConfDic.Clear();
            _equipEnhanceConfDic.Clear();
            _lotteryRewardDic.Clear();
            _storeConfDic.Clear();
            _guideDetailDic.Clear();
            //武将的hero表
            foreach (var conf in gameConfig.warriorConf)
            {
                // A hero row goes only into the hero dictionary. Every other category goes into
                // the warrior dictionary keyed by gid alone.
                if (conf.category == PBWarriorCategory.hero)
                {
                    if (!_allHeroConfDic.ContainsKey(new KeyValuePair<int, int>(conf.gid, conf.hero.upgrade)))
                    {
                        _allHeroConfDic.Add(new KeyValuePair<int, int>(conf.gid, conf.hero.upgrade), conf);
                    }
                }
                else//武将的warrior表
                {
                    // Non-hero rows are keyed by gid alone; the first row wins. This dictionary
                    // and the hero one are cleared at the start of each load, so calling
                    // InitGameConfig again replaces old rows.
                    if (!_allWarriorConfDic.ContainsKey(conf.gid)) _allWarriorConfDic.Add(conf.gid, conf);
                }
            }
            
            foreach (var e in gameConfig.equipEnhanceConfs)
            {
                // The separator keeps keys apart: type 1, quality 23 gives "1+23+..." while type
                // 12, quality 3 gives "12+3+...". Type 2, quality 3, level 5 gives "2+3+5".
                string key = e.equipType + "+" + e.equipQuality + "+" + e.equipLevel;
                if (!_equipEnhanceConfDic.ContainsKey(key)) _equipEnhanceConfDic.Add(key, e);
            }

            

            foreach (var r in gameConfig.tavernRewardConf)//酒馆 
            {
                // Tavern reward rows are keyed by level, and a later row with the same level is
                // ignored.
                if (!_lotteryRewardDic.ContainsKey(r.level)) _lotteryRewardDic.Add(r.level, r);
            }

            foreach (var v in gameConfig.storeItems)//store表
            {
                // When two rows share an item gid and goods level, the first one is kept.
                if (!_storeConfDic.ContainsKey(new KeyValuePair<int, int>(v.itemGid,v.goodsLevel)))
                    _storeConfDic.Add(new KeyValuePair<int, int>(v.itemGid,v.goodsLevel), v);
            }

            // ToDictionary assigns a new dictionary instead of clearing the old one. Any
            // dictionary or value collection that callers obtained earlier through the Get...Dic
            // methods still points at the previous load's data.
            _tavernConfDic = gameConfig.tavernConf.ToDictionary(v => v.level);
            _flagConfDic = gameConfig.flagConfs.ToDictionary(a => a.flagNO);
            _buildingConfDic = gameConfig.buildingConf.ToDictionary(v => v.gId);
            _equipConfDic = gameConfig.equipConf.ToDictionary(v => v.gid);
            _heroSkillDic = gameConfig.heroSkillConf.ToDictionary(v => v.gid);
            _heroLevelConfDic = gameConfig.heroLevelConf.ToDictionary(h => h.level);
            _fragmentConfDic = gameConfig.artiFragments.ToDictionary(a => a.gid);
            _equipFragmentConfDic = gameConfig.equipFragmentConfs.ToDictionary(a => a.gid);
            _soulConfDic = gameConfig.soulFragmentConf.ToDictionary(a => a.gid);
            _gemConfDic = gameConfig.gemConf.ToDictionary(a => a.gid);
            _techConfDic = gameConfig.techConf.ToDictionary(a => a.gid);
            _taskConfDic = gameConfig.tasks.ToDictionary(v => v.gid);
            _dailyTaskConfDic = gameConfig.dailyTasks.ToDictionary(v => v.gid);
            _skillConfDic = gameConfig.skillConf.ToDictionary(a => a.gid);
            _arenaShopDic = gameConfig.arenaShopConfs.ToDictionary(a => a.gid);
            // This runs partway through the rebuild. Any lookup it makes through this manager into
            // items, alliance tech, icons, instances, user levels, artifacts, attributes, hero
            // teams or guides still sees the previous load's contents.
            DataSysShop dataSysShop = App.Instance.DataSysMgr.GetDataSys(DataSysID.Shop) as DataSysShop;
            dataSysShop.InitDataSysShopInfo();
            _itemConfDic = gameConfig.items.ToDictionary(v => v.gid);
            _allianceTechConfDic = gameConfig.allianceTechConfs.ToDictionary(v => v.gid);
            // _gameConfig is the same object as gameConfig at this point, because it was assigned
            // before the rebuild began.
            _enlargeInstanceConf = _gameConfig.enlargeInstanceItems;
            _iconConfDic = gameConfig.iconConf.ToDictionary(a => a.gid);
            //副本
            _instanceConfDic = gameConfig.instanceItems.ToDictionary(v => v.levelId);
            
            //星级宝箱
            chestConfigManager.Clear();
            // The star chest manager is emptied first so that a reload does not add configs on top
            // of old ones.
            gameConfig.starChestConfs.ForEach(a => chestConfigManager.AddConfig(a));

            InstanceConfigManager.Clear();
            // Instance items feed two indexes: _instanceConfDic keyed by levelId just above, and
            // InstanceConfigManager here.
            gameConfig.instanceItems.ForEach(a => InstanceConfigManager.ParseAndAdd(a));

            //ScenarioConf
            ScenarioConfigManager.ParseConfig(gameConfig.scenarioConfs);

            EventInstanceConfigManager.InitConfig(gameConfig.raidConfs);

            // Keyed by userLevel, which GetUserLevelConf matches against the level it is given.
            _userLevelConfDic = _gameConfig.levelConf.ToDictionary(a => a.userLevel);
            _artifactConfDic = gameConfig.artifacts.ToDictionary(v => v.gid);
            _attributeConfDic = gameConfig.attributeConfs.ToDictionary(a => a.gid);

            // Rebuilt from _artifactConfDic, so it must come after the artifact index above. The
            // position in levelConfMap serves as the level. An artifact 7 with three entries
            // yields keys for (7,0), (7,1) and (7,2), and the indexer lets a repeated key
            // overwrite.
            _artifactLevelConfDic.Clear();
            foreach (KeyValuePair<int, PBArtifactConf> kv in _artifactConfDic)
            {
                for (int i = 0; i < kv.Value.levelConfMap.Count; ++i)
                {
                    _artifactLevelConfDic[ArtifactLevelConfKey(kv.Key, i)] = kv.Value.levelConfMap[i];
                }
            }
            _heroTeamConfDic = gameConfig.heroTeamConf.ToDictionary(v => v.gid);
            _heroArtifactDic = gameConfig.heroArtifactConf.ToDictionary(a => a.gid);
            _guideDic = gameConfig.guideConfs.ToDictionary(a => a.gid);
            //Guide detail
            foreach (var configGuide in gameConfig.guideDetails)
            {
                var guidePlan = configGuide.guideGid + "+" + configGuide.step;
                if (!_guideDetailDic.ContainsKey(guidePlan)) _guideDetailDic.Add(guidePlan, configGuide);
            }

            #endregion

            // The loader receives the whole configuration after all indexes are built. The newbie
            // guide is initialised last, after the guide tables are indexed.
            VALRORIO.Highlord.ConfigsLoader loader = new VALRORIO.Highlord.ConfigsLoader();
            loader.Load(_gameConfig);
            App.Instance.NewbieGuideMgr.Init();
        }

        /// <summary>
        /// Shifts the id left by 29 bits and ORs in the level. For example, id 3 and level 2 give 3
        /// × 536870912 + 2 = 1610612738. Keys stay distinct while level lies in 0 to 2^29−1, which
        /// holds for the list indexes used during loading.
        /// </summary>
        private static long ArtifactLevelConfKey(int id, int level)
        {
            return ((long)id << 29) | level;
        }

        /// <summary>
        /// Scans every detail row for a matching guide id and step. Since the load keeps only the
        /// first row for each pair, at most one row can match. Returns null if none does.
        /// </summary>
        public PBGuideDetailConf GetGuideDetailConf(int guideId, int guideStep)
        {
            foreach (var conf in _guideDetailDic.Values)
                if (conf.guideGid == guideId && conf.step == guideStep)
                    return conf;
            return null;
        }

        public PBGuideConf GetGuideConf(int guideGid)
        {
            if (_guideDic.ContainsKey(guideGid))
                return _guideDic[guideGid];
            return null;
        }

        public PBTavernConf GetTavernConf(int id)
        {
            if (_tavernConfDic.ContainsKey(id))
                return _tavernConfDic[id];
            return null;
        }

        public PBFlagEffectConf GetFlagEffectConf(int id)
        {
            if (_flagConfDic.ContainsKey(id))
                return _flagConfDic[id];
            return null;
        }

        /// <summary>
        /// Returns the value view of the current dictionary, which a later reload replaces rather
        /// than updates.
        /// </summary>
        public ICollection<PBFlagEffectConf> GetFlagEffectConfs()
        {
            return _flagConfDic.Values;
        }

        /// <summary>
        /// Builds the same "type+quality+level" string that the load used, so the types of the
        /// arguments must format identically.
        /// </summary>
        public PBEquipEnhanceConf GetEquipEnhanceConf(int equipType, int equipQuality, int equipLevel)
        {
            var key = equipType + "+" + equipQuality + "+" + equipLevel;
            if (_equipEnhanceConfDic.ContainsKey(key))
                return _equipEnhanceConfDic[key];
            return null;
        }

        public PBHeroArtifactConf GetHeroArtifactConf(int gid)
        {
            if (_heroArtifactDic.ContainsKey(gid)) return _heroArtifactDic[gid];
            return null;
        }

        public PBEquipFragmentConf GetEquipFragmentConf(int key)
        {
            if (_equipFragmentConfDic.ContainsKey(key))
                return _equipFragmentConfDic[key];
            return null;
        }

        public PBArtifactFragmentConf GetArtifactFragmentConf(int key)
        {
            if (_fragmentConfDic.ContainsKey(key))
                return _fragmentConfDic[key];
            return null;
        }




        /// <summary>
        /// Collects the gid of every artifact whose showLevel is at or below userLevel, in the
        /// dictionary's enumeration order. For example, showLevels 5 and 10 with userLevel 8 return
        /// only the first gid.
        /// </summary>
        public List<int> GetCanLootArtifactByLevel(int userLevel)
        {
            var key = new List<int>();
            foreach (var conf in _artifactConfDic.Values)
            {
                if (conf.showLevel <= userLevel && !key.Contains(conf.gid))
                {
                    key.Add(conf.gid);
                }
            }
            return key;
        }

        public PBTavernRewardConf GetLotteryRewardConf(int key)
        {
            if (_lotteryRewardDic.ContainsKey(key))
                return _lotteryRewardDic[key];
            return null;
        }

        /// <summary>
        /// Scans all hero-artifact rows whose itemId equals the artifact id. Returns an empty list,
        /// not null, when none match.
        /// </summary>
        public List<PBHeroArtifactConf> QueryHeroArtifactConfByArtifact(int artifactId)
        {
            int itemId = artifactId;
            return _heroArtifactDic.Values.Where(c => c.itemId == itemId).ToList();
        }

        public PBHeroTeamConf GetHeroTeamConf(int key)
        {
            if (_heroTeamConfDic.ContainsKey(key))
                return _heroTeamConfDic[key];
            return null;
        }

        public PBHeroLevelConf GetHeroLevelConf(int level)
        {
            if (_heroLevelConfDic.ContainsKey(level))
                return _heroLevelConfDic[level];
            return null;
        }

        public PBHeroSkillConf GetHeroSkillConf(int gid)
        {
            if (_heroSkillDic.ContainsKey(gid))
                return _heroSkillDic[gid];
            return null;
        }

        /// <summary>
        /// Reads _gameConfig directly, so it needs a config loaded through InitGameConfig.
        /// </summary>
        public PBUserInitConf GetInitConfig()
        {
            return _gameConfig.initConf;
        }

        /// <summary>
        /// Returns the internal dictionary itself, so changes made by callers affect every later
        /// lookup.
        /// </summary>
        public Dictionary<int, PBIconConf> GetIconConfDic()
        {
            return _iconConfDic;
        }

        public Dictionary<int, PBArenaShopConf> GetBattleShopDic()
        {
            return _arenaShopDic;
        }

        public PBArenaShopConf GetBattleShopItem(int gid)
        {
            if (_arenaShopDic.ContainsKey(gid))
                return _arenaShopDic[gid];
            return null;
        }

        /// <summary>
        /// Compares the userLevel argument against each row's cityLevel and returns the first row
        /// that also matches the index, or null.
        /// </summary>
        public PBEnlargeInstanceConf GetEnlargeInstanceConf(int userLevel, int enlargeIndex)
        {
            foreach (var instanceConf in _enlargeInstanceConf)
            {
                if (instanceConf.cityLevel == userLevel && instanceConf.levelIndex == enlargeIndex)
                    return instanceConf;
            }

            return null;
        }

        public PBItemConf GetItemConf(int gid)
        {
            if (_itemConfDic.ContainsKey(gid))
                return _itemConfDic[gid];
            return null;
        }


        public PBInstanceConf GetInstancePBConf(int id)
        {
            if (_instanceConfDic.ContainsKey(id))
                return _instanceConfDic[id];
            return null;
        }



        public PBAllianceTechConf GetAllianceTechConf(int key)
        {
            if (_allianceTechConfDic.ContainsKey(key))
                return _allianceTechConfDic[key];
            return null;
        }

        public Dictionary<int, PBAllianceTechConf> GetAllAllianceTech()
        {
            return _allianceTechConfDic;
        }



        /// <summary>
        /// With the default goodLevel of 0, only rows stored with goodsLevel 0 can be found by gid
        /// alone.
        /// </summary>
        public PBStoreConf GetStoreItemConf(int goodId, int goodLevel = 0)
        {
            var key = new KeyValuePair<int, int>(goodId, goodLevel);
            return _storeConfDic.ContainsKey(key) ? _storeConfDic[key] : null;
        }

        public PBUserLevelConf GetUserLevelConf(int userLevel)
        {
            return _userLevelConfDic.ContainsKey(userLevel) ? _userLevelConfDic[userLevel] : null;
        }

        public PBTaskConf GetTaskConf(int gid)
        {
            if (_taskConfDic.ContainsKey(gid))
                return _taskConfDic[gid];
            return null;
        }


        public PBDailyTaskConf GetDailyTaskConf(int gid)
        {
            if (_dailyTaskConfDic.ContainsKey(gid))
                return _dailyTaskConfDic[gid];
            return null;
        }
        #region Hero/Warrior Conf

        /// <summary>
        /// DataSysUser.IsHero selects the table. Heroes are looked up by (gid, goldId), while other
        /// warriors ignore goldId and use gid alone.
        /// </summary>
        public PBWarriorConf GetWarriorConf(int gid, int goldId = 0)
        {
            if (DataSysUser.IsHero(gid))
            {
                return GetHeroConf(gid, goldId);
            }

            return _allWarriorConfDic.ContainsKey(gid) ? _allWarriorConfDic[gid] : null;
        }

        /// <summary>
        /// An exact (gid, upgrade) match is required, and there is no fallback to the star-0 row.
        /// </summary>
        public PBWarriorConf GetHeroConf(int gid, int upgradeGid)
        {
            var key = new KeyValuePair<int, int>(gid, upgradeGid);
            return _allHeroConfDic.ContainsKey(key) ? _allHeroConfDic[key] : null;
        }

        /// <summary>
        /// The star-0 config of a hero config id (callers pass a gid as int, a hero's id as long).
        /// </summary>
        public PBWarriorConf GetHeroConf(int gid)
        {
            return GetHeroConf(gid, 0);
        }

        /// <summary>
        /// Uses the hero's star as the upgrade part of the key.
        /// </summary>
        public PBWarriorConf GetHeroConf(PBViewHero viewHero)
        {
            return GetHeroConf(viewHero.gid,viewHero.star);
        }

        /// <summary>
        /// Resolves the hero instance through the warrior data system and then keys on its gid and
        /// star. Returns null when that system has no such hero.
        /// </summary>
        public PBWarriorConf GetHeroConf(long heroId)
        {
            DataSysWarrior dataSysWarrior =
                App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
            PBViewHero viewHero = dataSysWarrior.GetHero(heroId);
            if (viewHero == null)
                return null;
            return GetHeroConf(viewHero.gid, viewHero.star);
        }

        #endregion


        //Building Conf
        public Dictionary<int, PBBuildingConf> GetBuildingConfDic()
        {
            return _buildingConfDic;
        }

        public PBBuildingConf GetBuildingConf(int id)
        {
            if (_buildingConfDic.ContainsKey(id))
                return _buildingConfDic[id];
            return null;
        }
        public PBEquipConf GetEquipConf(int id)
        {
            if (_equipConfDic.ContainsKey(id))
                return _equipConfDic[id];
            return null;
        }

        public PBGemConf GetGemConf(int id)
        {
            if (_gemConfDic.ContainsKey(id))
                return _gemConfDic[id];
            return null;
        }


        public PBSoulFragmentConf GetSoulConf(int gid)
        {
            if (_soulConfDic.ContainsKey(gid))
                return _soulConfDic[gid];
            return null;
        }
        public PBSkillConf GetSkillConf(int gid)
        {
            if (_skillConfDic.ContainsKey(gid))
                return _skillConfDic[gid];
            return null;
        }



        public PBArtifactConf GetArtifactConf(int artifactId)
        {
            PBArtifactConf result = null;
            return _artifactConfDic.TryGetValue(artifactId, out result) ? result : null;
        }

        /// <summary>
        /// The level argument is the list position used when the table was built, not a field read
        /// from the row.
        /// </summary>
        public PBArtifactLevelConf GetArtifactLevelConf(int id, int level)
        {
            PBArtifactLevelConf result = null;
            return _artifactLevelConfDic.TryGetValue(ArtifactLevelConfKey(id, level), out result) ? result : null;
        }

        /// <summary>
        /// Walks levelConfMap until the first entry whose levelUpXp exceeds totalXP, then clamps
        /// the index to the last entry. With thresholds 100, 300 and 600: totalXP 250 stops at
        /// index 1, totalXP 50 at index 0, and totalXP 700 runs to 3 and is clamped to 2. Returns
        /// null for an unknown artifact.
        /// </summary>
        public PBArtifactLevelConf GetArtifactLevelConfByTotalXP(int id, int totalXP)
        {
            PBArtifactLevelConf result = null;
            PBArtifactConf conf = GetArtifactConf(id);
            if (conf != null)
            {
                int i = 0;
                for (; i < conf.levelConfMap.Count; i++)
                {
                    if (conf.levelConfMap[i].levelUpXp > totalXP)
                        break;
                }
                int index = Mathf.Min(Mathf.Max(0, i), conf.levelConfMap.Count - 1);
                result = conf.levelConfMap[index];
            }
            return result;
        }

        /// <summary>
        /// Returns the iconId string of the icon row, or null when the id is unknown.
        /// </summary>
        public string GetAvatarIconName(int id)
        {
            string name = null;
            PBIconConf conf = null;
            if (_iconConfDic.TryGetValue(id, out conf))
            {
                name = conf.iconId;
            }
            return name;
        }

        #region Building Conf

        /// <summary>
        /// Returns the first countConf entry of the building whose userLevel matches. Returns null
        /// if the building or the level is absent.
        /// </summary>
        public PBBuildingCountConf GetBuildingCountConf(int buildingID, int userLevel)
        {
            if (_buildingConfDic.ContainsKey(buildingID))
            {
                foreach (var conf in _buildingConfDic[buildingID].countConf)
                {
                    if (conf.userLevel == userLevel)
                        return conf;
                }
            }
            return null;
        }


        public PBBuildingPopulationConf GetBuildingPopulationConf(int buildingID, int level)
        {
            if (_buildingConfDic.ContainsKey(buildingID))
            {
                foreach (var conf in _buildingConfDic[buildingID].poplationConf)
                {
                    if (conf.level == level)
                        return conf;
                }
            }
            return null;
        }

        public PBBuildingUpgradeConf GetBuildingUpgradeConf(int buildingID, int level)
        {
            if (_buildingConfDic.ContainsKey(buildingID))
            {
                foreach (var conf in _buildingConfDic[buildingID].upgradeConf)
                {
                    if (conf.level == level)
                        return conf;
                }
            }
            return null;
        }


        public PBCastleWallConf GetCastleWallConf(int buildingID, int level)
        {
            if (_buildingConfDic.ContainsKey(buildingID))
            {
                foreach (var conf in _buildingConfDic[buildingID].wallConf)
                {
                    if (conf.level == level)
                        return conf;
                }
            }
            return null;
        }

        /// <summary>
        /// Each Gold entry overwrites the result rather than adding to it. Gold costs of 100 then
        /// 50 return 50, and a cost list with no Gold returns 0.
        /// </summary>
        public int GetCostGold(PBBuildingUpgradeConf conf)
        {
            if (conf == null)
                return 0;
            int result = 0;
            foreach (var reward in conf.cost)
            {
                if (reward.type == (int)CurrencyType.Gold)
                    result = reward.count;
            }
            return result;
        }

        /// <summary>
        /// Same scan as GetCostGold but for Mojo: the last Mojo entry wins, and the result is 0
        /// when there is none.
        /// </summary>
        public int GetCostMojo(PBBuildingUpgradeConf conf)
        {
            if (conf == null)
                return 0;
            int result = 0;
            foreach (var reward in conf.cost)
            {
                if (reward.type == (int)CurrencyType.Mojo)
                    result = reward.count;
            }
            return result;
        }


        #endregion
        public PBTechConf GetTechConf(int gid)
        {
            if (_techConfDic.ContainsKey(gid))
                return _techConfDic[gid];
            return null;
        }

        /// <summary>
        /// Applies the same last-Gold-entry-wins rule to production costs.
        /// </summary>
        public int GetCostGold(PBBuildingProductionConf conf)
        {
            if (conf == null)
                return 0;
            int result = 0;
            foreach (var reward in conf.cost)
            {
                if (reward.type == (int)CurrencyType.Gold)
                    result = reward.count;
            }
            return result;
        }

        public PBGoldenMineConf GetGoldenMineConf(int buildingID, int level)
        {
            if (_buildingConfDic.ContainsKey(buildingID))
            {
                foreach (var conf in _buildingConfDic[buildingID].goldenMineConf)
                {
                    if (conf.level == level)
                        return conf;
                }
            }
            return null;
        }

        /// <summary>
        /// A row must match both the production level and the production id. The first match in
        /// productionConf is returned.
        /// </summary>
        public PBBuildingProductionConf GetBuildingProductionConf(int buildingID, int level, int productionID)
        {
            if (_buildingConfDic.ContainsKey(buildingID))
            {
                foreach (var conf in _buildingConfDic[buildingID].productionConf)
                {
                    if (conf.productionLevel == level && conf.productionId == productionID)
                        return conf;
                }
            }
            return null;
        }


        /// <summary>
        /// Looks the attribute up by gid, the key used when the index was built.
        /// </summary>
        public PBAttributeConf GetAttributeConf(int type)
        {
            PBAttributeConf result = null;
            return _attributeConfDic.TryGetValue(type, out result) ? result : null;
        }

        /// <summary>
        /// Scans all attribute rows and compares the attr string exactly. Returns the first match
        /// or null.
        /// </summary>
        public PBAttributeConf GetAttributeConf(string type)
        {
            return _attributeConfDic.Values.FirstOrDefault(attr => attr.attr == type);
        }

        /// <summary>
        /// Converts the enum value to its member name with Enum.GetName and matches that name
        /// against attr. An attribute is found only if its attr text equals the member name
        /// exactly.
        /// </summary>
        public PBAttributeConf GetAttributeConf(PBAbilityType type)
        {
            return _attributeConfDic.Values.FirstOrDefault(attr => attr.attr == Enum.GetName(typeof(PBAbilityType),type));
        }

        /// <summary>
        /// Start, Shutdown and Update do no work, and configuration changes only through the Init
        /// methods.
        /// </summary>
        public void Start()
        {
        }

        public void Shutdown()
        {
        }

        public void Update()
        {
        }

        #endregion


    }
}
