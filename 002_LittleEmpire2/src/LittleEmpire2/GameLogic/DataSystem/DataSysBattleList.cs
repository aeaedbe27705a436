/*
 * Converts hero data between the flat integer arrays held by HeroInfo and the protobuf view
 * objects (PBViewHero, PBViewEquip, PBViewHeroArtifact), in both directions, and tracks the arena
 * reward cooldown. GetViewHeroListByArmyData resets the static id counters and decodes the
 * player's army and the opponent's heroes. It passes each HeroInfo to GetViewsByHeroInfo, which
 * hands out fresh view ids from those counters. CreateHeroInfoByViewData goes the other way: it
 * pulls equipment from DataSysItem and artifacts from DataSysUser, and orders skills by their
 * configured priority. Init must run after user data is loaded, and Update then counts the
 * cooldown down each frame.
 */
using System.Collections.Generic;
using VALRORIO.Data;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.GameState;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic.UI;


namespace LittleEmpire2.GameLogic.DataSystem
{
    public class DataSysBattleList : DataSys
    {
        /// <summary>
        /// Pairs a skill id and level with the priority read from the hero skill config; it is used
        /// only to order skills before they are flattened into HeroInfo.heroSkillInfo.
        /// </summary>
        public class SkillPriorityData
        {
            public SkillPriorityData(int priority, int id, int level)
            {
                Priority = priority;
                Id = id;
                Level = level;
            }

            public int Priority;
            public int Id;
            public int Level;
        }
        //记录战斗列表
        public Dictionary<long, BattleItemInfo> BattleDict = new Dictionary<long, BattleItemInfo>();
        //记录排行榜列表
        public Dictionary<long,TopListItemInfo> TopListDict = new Dictionary<long,TopListItemInfo>();

        /// <summary>
        /// Seconds of arena reward cooldown left, seeded by Init from user data and reduced by
        /// Update without going below 0.
        /// </summary>
        public float ArenaRewardLeftTime;       

        public DataSysBattleList(int sysId)
            : base(sysId)
        {
        }

        /// <summary>
        /// Next id given to a generated PBViewEquip. The three counters are static, so ids are
        /// unique only among calls made since the last reset in GetViewHeroListByArmyData.
        /// </summary>
        public static long startEquipId = 10000;

        public static long startArtifactId = 20000;

        public static long startHeroId = 30000;

        public static PBViewPVPOpponent opponentBattleData = new PBViewPVPOpponent();

        /// <summary>
        /// Reads userdata.user.arena from DataSysUser, so it must run after the user data system
        /// has been filled.
        /// </summary>
        public void Init() 
        {
            DataSysUser userdata = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            ArenaRewardLeftTime = userdata.user.arena.rewardLeftTime;
        }

        public override void Update()
        {
            base.Update();

            //竞技场挑战冷却
            ArenaRewardLeftTime -= App.Instance.Clock.ElapsedTimeFloat;
            // Clamping stops a long frame from leaving a negative remaining time, so readers can
            // test for 0.
            if (ArenaRewardLeftTime < 0)
            {
                ArenaRewardLeftTime = 0;
            }          
        }

        /// <summary>
        /// Builds one view hero, plus its equipment and artifact views, from a HeroInfo, assigning
        /// ids by post-incrementing the static counters so every call advances them. equipDatas is
        /// read as (gid, level) pairs and equipGemDatas as (equip gid, gem gid, gem level) triples,
        /// the same layouts CreateHeroInfoByViewData writes. heroIndex becomes the hero's pos.
        /// </summary>
        public static PBViewHero GetViewsByHeroInfo(HeroInfo heroInfo, int heroIndex, out List<PBViewEquip> outEquips, out List<PBViewHeroArtifact> outArtifacts)
        {
            outEquips = new List<PBViewEquip>();
            outArtifacts = new List<PBViewHeroArtifact>();
            PBViewHero hero = new PBViewHero();
            hero.id = startHeroId++;          
            hero.gid = heroInfo.libId;
            hero.star = heroInfo.star;
            hero.level = heroInfo.level;
            hero.heroState = 1;//标记为出战
            hero.pos = heroIndex;// 标记出战位置
            // Starting decorationLeftId at 0 is what lets the type 4 branch below tell the first
            // decoration from a later one.
            hero.decorationLeftId = 0;//初始化左右饰品的ID
            // Requires equipDatas to have an even length, since each step reads i + 1. Example:
            // [501, 3, 502, 5] gives equip 10000 with gid 501 at level 3 and equip 10001 with gid
            // 502 at level 5.
            for (int i = 0; i < heroInfo.equipDatas.Length; i +=2)
            {
                PBViewEquip equip = new PBViewEquip();
                equip.id = startEquipId++;
                equip.gid = heroInfo.equipDatas[i];
                equip.level = heroInfo.equipDatas[i + 1];                
                equip.heroId = hero.id;
                // m counts gem triples already matched to this equip, so matches fill slot0 to
                // slot3 in order and a fifth or later match is dropped. Example: for gid 501 and
                // gem data [501, 9001, 2, 777, 9005, 1, 501, 9002, 1], slot0 gets 9001 at level 2,
                // the 777 triple is passed over, and slot1 gets 9002 at level 1. Two equips
                // sharing a gid each receive the same gems.
                int m = 0;
                for (int j = 0; j <heroInfo.equipGemDatas.Length; j+=3 )
                {
                    if (heroInfo.equipGemDatas[j]==equip.gid)
                    {
                        if (m == 0)
                        {
                            equip.slot0Gid = heroInfo.equipGemDatas[j + 1];
                            equip.slot0Level = heroInfo.equipGemDatas[j + 2];
                        }
                        else if (m== 1)
                        {
                            equip.slot1Gid = heroInfo.equipGemDatas[j + 1];
                            equip.slot1Level = heroInfo.equipGemDatas[j + 2];
                        }
                        else if (m == 2)
                        {
                            equip.slot2Gid = heroInfo.equipGemDatas[j + 1];
                            equip.slot2Level = heroInfo.equipGemDatas[j + 2];
                        }
                        else if (m == 3)
                        {
                            equip.slot3Gid = heroInfo.equipGemDatas[j + 1];
                            equip.slot3Level = heroInfo.equipGemDatas[j + 2];
                        }
                        m++;
                    }                
                }
                outEquips.Add(equip);
                // The config type picks the hero slot: 1 is weapon, 2 is cloth, 3 is armet and 4
                // is decoration. Other types still go into outEquips but are linked to no slot.
                PBEquipConf conf = App.Instance.configMgr.GetEquipConf( equip.gid);
                if (conf.type == 1)
                {
                    hero.weaponId = equip.id;
                }
                else if (conf.type == 3)
                {
                    hero.armetId = equip.id;
                }
                else if (conf.type == 2)
                {
                    hero.clothId = equip.id;
                }
                else if (conf.type == 4)
                {
                    // The first decoration fills the left slot and every later one writes the
                    // right slot, so with three decorations the third replaces the second.
                    if (hero.decorationLeftId == 0)
                    {
                        hero.decorationLeftId = equip.id;
                    }
                    else
                    {
                        hero.decorationRightId = equip.id;
                    }
                }                
            }
            // Each (gid, level) pair makes one artifact view, and hero.artifactId ends up holding
            // the id of the last one created.
            for (int i = 0; i < heroInfo.artifactData.Length; i+=2)
            {
                PBViewHeroArtifact art = new PBViewHeroArtifact();
                art.id = startArtifactId++;
                art.gid = heroInfo.artifactData[0];
                art.level = heroInfo.artifactData[1];
                art.heroId = hero.id;                
                outArtifacts.Add(art);
                hero.artifactId = art.id;
            }
            return hero;
        }

        /// <summary>
        /// Decodes a flat int list into HeroInfos. PlaybackElem.ToIntsInts produces an int[][], and
        /// WarriorInfo.Create consumes entries from index by ref. The loop ends only if each Create
        /// call advances index, and a result that is not a HeroInfo is added as null by the as
        /// cast. Every decoded hero gets the same profession.
        /// </summary>
        public static List<HeroInfo> GetHeroInfosByIntList(List<int> infoInts, int profession)
        {
            int[][] hats = PlaybackElem.ToIntsInts(infoInts.ToArray());
            List<HeroInfo> infos = new List<HeroInfo>();
            int index = 0;
            while (index < hats.Length)
            {
                HeroInfo info = WarriorInfo.Create(hats, ref index, profession) as HeroInfo;
                infos.Add(info);
            }
            return infos;
        }

        /// <summary>
        /// Resets the counters so ids restart at 10000, 20000 and 30000 on each call, then adds the
        /// player's heroes followed by the opponent's to the same three lists. globalIndex runs
        /// across both sides, so positions are unique: three valid own heroes and two opponents get
        /// positions 0 to 2, then 3 and 4. Empty army slots are skipped without using a position.
        /// </summary>
        public static void GetViewHeroListByArmyData(List<int>myaData,int myPro,List<int>oppData,out List<PBViewHero> heroList, out List<PBViewEquip>equipList, out List<PBViewHeroArtifact>artList)
        {
            heroList = new List<PBViewHero>();
            equipList = new List<PBViewEquip>();
            artList = new List<PBViewHeroArtifact>();
            startEquipId = 10000; startArtifactId = 20000; startHeroId = 30000;
            ArmyInfo myArmy = new ArmyInfo();
            myArmy.Initiate(PlaybackElem.ToIntsInts(myaData.ToArray()), myPro);
            int globalIndex = 0;
            for (int i = 0; i < myArmy.GetHeroCount(); i++)
            {
                HeroInfo heroInfo = myArmy.GetHero(i);
                if (heroInfo.HasValue == false)
                {
                    continue;
                }
                List<PBViewEquip> equipOut = new List<PBViewEquip>();
                List<PBViewHeroArtifact> artOut = new List<PBViewHeroArtifact>();
                PBViewHero hero = GetViewsByHeroInfo(heroInfo, globalIndex, out equipOut, out artOut);
                heroList.Add(hero);
                equipList.AddRange(equipOut);
                artList.AddRange(artOut);
                ++globalIndex;
            }
            List<HeroInfo> oppHeroInfos = GetHeroInfosByIntList(oppData, myPro);
            foreach (HeroInfo opponent in oppHeroInfos)
            {
                List<PBViewEquip> oppEquipOut = new List<PBViewEquip>();
                List<PBViewHeroArtifact> oppArtOut = new List<PBViewHeroArtifact>();
                PBViewHero oppHero = GetViewsByHeroInfo(opponent, globalIndex, out oppEquipOut, out oppArtOut);
                heroList.Add(oppHero);
                equipList.AddRange(oppEquipOut);
                artList.AddRange(oppArtOut);
                ++globalIndex;
            }
        }

        /// <summary>
        /// Reverse of GetViewsByHeroInfo: builds a HeroInfo from a view hero by looking up each
        /// equipped id in DataSysItem and the artifact in DataSysUser. It writes skills as (id,
        /// level) pairs, equipment as (gid, level) pairs and gems as (equip gid, gem gid, gem
        /// level) triples. Equipment is written in weapon, armet, left decoration, right
        /// decoration, cloth order. A slot id of 0 means empty, and a nonzero id is used without a
        /// null check on the lookup result.
        /// </summary>
        public static HeroInfo CreateHeroInfoByViewData(PBViewHero heroData,int alliedSide,int side)
        {
            HeroInfo heroInfo = new HeroInfo(heroData.gid, heroData.level, heroData.star, alliedSide, side);
            DataSysItem itemData = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
            PBViewEquip equipData;
            PBViewHeroArtifact artData = null;
            List<int> equipDatasIntList = new List<int>();
            List<int> artDatasIntList = new List<int>();
            List<int> equipGemDatasIntList = new List<int>();
            List<int> heroSkillInfoIntList = new List<int>();
            List<SkillPriorityData> datas = new List<SkillPriorityData>();
            // A skill is taken only if it has a nonzero gid and a level other than -1; the four
            // skill slots are handled the same way.
            if (heroData.skill1Gid != 0 && heroData.skill1Level != -1)
            {
                int priority = GetSkillPriority(heroData.gid, heroData.skill1Gid);
                datas.Add(new SkillPriorityData(priority, heroData.skill1Gid, heroData.skill1Level));
            }

            if (heroData.skill2Gid != 0 && heroData.skill2Level != -1)
            {
                int priority = GetSkillPriority(heroData.gid, heroData.skill2Gid);
                datas.Add(new SkillPriorityData(priority, heroData.skill2Gid, heroData.skill2Level));
            }

            if (heroData.skill3Gid != 0 && heroData.skill3Level != -1)
            {
                int priority = GetSkillPriority(heroData.gid, heroData.skill3Gid);
                datas.Add(new SkillPriorityData(priority, heroData.skill3Gid, heroData.skill3Level));
            }

            if (heroData.skill4Gid != 0 && heroData.skill4Level != -1)
            {
                int priority = GetSkillPriority(heroData.gid, heroData.skill4Gid);
                datas.Add(new SkillPriorityData(priority, heroData.skill4Gid, heroData.skill4Level));
            }
            // Sorts skills by descending priority, so priorities 1, 3 and 2 end up in the order 3,
            // 2, 1. List.Sort is not stable, so skills with equal priority may come out in any
            // order.
            datas.Sort(DefaultComparator);

            foreach (var data_1 in datas)
            {
                heroSkillInfoIntList.Add(data_1.Id);
                heroSkillInfoIntList.Add(data_1.Level);
            }

            if (heroData.weaponId != 0)
            {
                equipData = itemData.GetEquip(heroData.weaponId);                
                equipDatasIntList.Add(equipData.gid);
                equipDatasIntList.Add(equipData.level);
                // Only gem slots with a positive gid are written, so empty slots leave no triple
                // and the slot numbers themselves are not kept.
                if (equipData.slot0Gid > 0)
                {
                    equipGemDatasIntList.Add(equipData.gid);
                    equipGemDatasIntList.Add(equipData.slot0Gid);
                    equipGemDatasIntList.Add(equipData.slot0Level);
                }
                if (equipData.slot1Gid > 0)
                {
                    equipGemDatasIntList.Add(equipData.gid);
                    equipGemDatasIntList.Add(equipData.slot1Gid);
                    equipGemDatasIntList.Add(equipData.slot1Level);
                }
                if (equipData.slot2Gid > 0)
                {
                    equipGemDatasIntList.Add(equipData.gid);
                    equipGemDatasIntList.Add(equipData.slot2Gid);
                    equipGemDatasIntList.Add(equipData.slot2Level);
                }
                if (equipData.slot3Gid > 0)
                {
                    equipGemDatasIntList.Add(equipData.gid);
                    equipGemDatasIntList.Add(equipData.slot3Gid);
                    equipGemDatasIntList.Add(equipData.slot3Level);
                }                
            }

            if (heroData.armetId !=0)
            {
                equipData = itemData.GetEquip(heroData.armetId);
                equipDatasIntList.Add(equipData.gid);
                equipDatasIntList.Add(equipData.level);
                if (equipData.slot0Gid > 0)
                {
                    equipGemDatasIntList.Add(equipData.gid);
                    equipGemDatasIntList.Add(equipData.slot0Gid);
                    equipGemDatasIntList.Add(equipData.slot0Level);
                }
                if (equipData.slot1Gid > 0)
                {
                    equipGemDatasIntList.Add(equipData.gid);
                    equipGemDatasIntList.Add(equipData.slot1Gid);
                    equipGemDatasIntList.Add(equipData.slot1Level);
                }
                if (equipData.slot2Gid > 0)
                {
                    equipGemDatasIntList.Add(equipData.gid);
                    equipGemDatasIntList.Add(equipData.slot2Gid);
                    equipGemDatasIntList.Add(equipData.slot2Level);
                }
                if (equipData.slot3Gid > 0)
                {
                    equipGemDatasIntList.Add(equipData.gid);
                    equipGemDatasIntList.Add(equipData.slot3Gid);
                    equipGemDatasIntList.Add(equipData.slot3Level);
                }               
            }

            if (heroData.decorationLeftId != 0)
            {
                equipData = itemData.GetEquip(heroData.decorationLeftId);
                equipDatasIntList.Add(equipData.gid);
                equipDatasIntList.Add(equipData.level);
                if (equipData.slot0Gid > 0)
                {
                    equipGemDatasIntList.Add(equipData.gid);
                    equipGemDatasIntList.Add(equipData.slot0Gid);
                    equipGemDatasIntList.Add(equipData.slot0Level);
                }
                if (equipData.slot1Gid > 0)
                {
                    equipGemDatasIntList.Add(equipData.gid);
                    equipGemDatasIntList.Add(equipData.slot1Gid);
                    equipGemDatasIntList.Add(equipData.slot1Level);
                }
                if (equipData.slot2Gid > 0)
                {
                    equipGemDatasIntList.Add(equipData.gid);
                    equipGemDatasIntList.Add(equipData.slot2Gid);
                    equipGemDatasIntList.Add(equipData.slot2Level);
                }
                if (equipData.slot3Gid > 0)
                {
                    equipGemDatasIntList.Add(equipData.gid);
                    equipGemDatasIntList.Add(equipData.slot3Gid);
                    equipGemDatasIntList.Add(equipData.slot3Level);
                }               
            }

            if (heroData.decorationRightId != 0)
            {
                equipData = itemData.GetEquip(heroData.decorationRightId);
                equipDatasIntList.Add(equipData.gid);
                equipDatasIntList.Add(equipData.level);
                if (equipData.slot0Gid > 0)
                {
                    equipGemDatasIntList.Add(equipData.gid);
                    equipGemDatasIntList.Add(equipData.slot0Gid);
                    equipGemDatasIntList.Add(equipData.slot0Level);
                }
                if (equipData.slot1Gid > 0)
                {
                    equipGemDatasIntList.Add(equipData.gid);
                    equipGemDatasIntList.Add(equipData.slot1Gid);
                    equipGemDatasIntList.Add(equipData.slot1Level);
                }
                if (equipData.slot2Gid > 0)
                {
                    equipGemDatasIntList.Add(equipData.gid);
                    equipGemDatasIntList.Add(equipData.slot2Gid);
                    equipGemDatasIntList.Add(equipData.slot2Level);
                }
                if (equipData.slot3Gid > 0)
                {
                    equipGemDatasIntList.Add(equipData.gid);
                    equipGemDatasIntList.Add(equipData.slot3Gid);
                    equipGemDatasIntList.Add(equipData.slot3Level);
                }               
            }

            if (heroData.clothId != 0)
            {
                equipData = itemData.GetEquip(heroData.clothId);
                equipDatasIntList.Add(equipData.gid);
                equipDatasIntList.Add(equipData.level);
                if (equipData.slot0Gid > 0)
                {
                    equipGemDatasIntList.Add(equipData.gid);
                    equipGemDatasIntList.Add(equipData.slot0Gid);
                    equipGemDatasIntList.Add(equipData.slot0Level);
                }
                if (equipData.slot1Gid > 0)
                {
                    equipGemDatasIntList.Add(equipData.gid);
                    equipGemDatasIntList.Add(equipData.slot1Gid);
                    equipGemDatasIntList.Add(equipData.slot1Level);
                }
                if (equipData.slot2Gid > 0)
                {
                    equipGemDatasIntList.Add(equipData.gid);
                    equipGemDatasIntList.Add(equipData.slot2Gid);
                    equipGemDatasIntList.Add(equipData.slot2Level);
                }
                if (equipData.slot3Gid > 0)
                {
                    equipGemDatasIntList.Add(equipData.gid);
                    equipGemDatasIntList.Add(equipData.slot3Gid);
                    equipGemDatasIntList.Add(equipData.slot3Level);
                }               
            }

            // Only one artifact is written, so artifactData holds at most one pair.
            if (heroData.artifactId > 0)
            {
                DataSysUser userData = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
                artData = userData.GetArtifactByID(heroData.artifactId);
                artDatasIntList.Add(artData.gid);
                artDatasIntList.Add(artData.level);
            }

            // The four arrays replace whatever heroInfo held before; a section with nothing to add
            // gives an empty array, not null.
            heroInfo.heroSkillInfo = heroSkillInfoIntList.ToArray();
            heroInfo.equipDatas = equipDatasIntList.ToArray();
            heroInfo.artifactData = artDatasIntList.ToArray();
            heroInfo.equipGemDatas = equipGemDatasIntList.ToArray();
            return heroInfo;
        }

        /// <summary>
        /// Scans skillinfo as triples whose first element is a skill id and whose second is its
        /// priority. Returns the priority of the first match, or 0 when the skill is not listed.
        /// Example: skillinfo [11, 5, a, 12, 8, b] with skill 12 gives 8.
        /// </summary>
        private static int GetSkillPriority(int heroGid, int skillGid)
        {
            int priority = 0;
            var heroSkillConf = App.Instance.configMgr.GetHeroSkillConf(heroGid);
            for (int i = 0; i < heroSkillConf.skillinfo.Count; i += 3)
            {
                if (skillGid == heroSkillConf.skillinfo[i])
                {
                    priority = heroSkillConf.skillinfo[i + 1];
                    break;
                }
            }
            return priority;
        }

        /// <summary>
        /// Returns 1 when lhs has the lower priority, so higher priorities sort first.
        /// </summary>
        private static int DefaultComparator(SkillPriorityData lhs, SkillPriorityData rhs)
        {
            if (lhs.Priority < rhs.Priority)
                return 1;
            if (lhs.Priority == rhs.Priority)
                return 0;
            return -1;
        }

        /// <summary>
        /// Linear search of HeroToBattleFrame.curHero's equips by view id. Returns null when
        /// nothing matches and needs curHero to be set.
        /// </summary>
        public static PBViewEquip GetEquip(long itemId)
        {
            PBViewEquip item = null;
            foreach (PBViewEquip equip in HeroToBattleFrame.curHero.equips)
            {
                if (equip.id == itemId)
                {
                    item = equip;
                    break;
                }
            }
            return item;
        }

        /// <summary>
        /// Same lookup as GetEquip, but over curHero's artifacts.
        /// </summary>
        public static PBViewHeroArtifact GetArt(long artId)
        {
            PBViewHeroArtifact item = null;
            foreach (PBViewHeroArtifact art in HeroToBattleFrame.curHero.artifacts)
            {
                if (art.id == artId)
                {
                    item = art;
                    break;
                }
            }
            return item;
        }
    }
}
