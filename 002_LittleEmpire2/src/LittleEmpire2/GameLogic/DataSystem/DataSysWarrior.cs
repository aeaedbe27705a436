using System.Collections.Generic;
using System.Linq;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;

namespace LittleEmpire2.GameLogic.DataSystem
{
    /// <summary>
    /// The player's heroes (by id), hero soul fragments (by soul gid) and army (soldier counts and
    /// soldier levels by soldier type). DataSysUser and CommonResponseHandle keep it in step with
    /// the server's city view.
    /// </summary>
    public class DataSysWarrior : DataSys
    {
        /// <summary>
        /// heroState of a hero that stays at home; 1 marks a hero placed in the fighting lineup.
        /// </summary>
        private const int HERO_STATE_HOME = 0;
        private const int HERO_STATE_FIGHT = 1;

        Dictionary<long, PBViewHero> mHeroes = new Dictionary<long, PBViewHero>();
        Dictionary<int, PBViewSoulFragment> mSouls = new Dictionary<int, PBViewSoulFragment>();
        PBViewArmy mArmy;

        public DataSysWarrior(int typeId)
            : base(typeId)
        {
        }

        #region Hero

        public PBViewHero GetHero(long id)
        {
            if (mHeroes.ContainsKey(id))
            {
                return mHeroes[id];
            }
            return null;
        }

        public Dictionary<long, PBViewHero> GetHeroDic()
        {
            return mHeroes;
        }

        /// <summary>
        /// A new dictionary whose order is the heroes' pos, lowest first.
        /// </summary>
        public Dictionary<long, PBViewHero> GetHeroPosSortedDic()
        {
            Dictionary<long, PBViewHero> sorted = new Dictionary<long, PBViewHero>();
            foreach (PBViewHero hero in mHeroes.Values.OrderBy(h => h.pos))
            {
                sorted.Add(hero.id, hero);
            }
            return sorted;
        }

        /// <summary>
        /// The first owned hero with that config gid, or null.
        /// </summary>
        public PBViewHero GetHeroWithSameGid(int gid)
        {
            foreach (PBViewHero hero in mHeroes.Values)
            {
                if (hero.gid == gid)
                {
                    return hero;
                }
            }
            return null;
        }

        /// <summary>
        /// The owned hero that the soul fragment recruits, found through the soul config's
        /// recruitHeroId; null when the soul is unknown or the hero is not owned.
        /// </summary>
        public PBViewHero GetHeroBySoulID(int soulGid)
        {
            PBSoulFragmentConf soulConf = App.Instance.configMgr.GetSoulConf(soulGid);
            if (soulConf == null)
            {
                return null;
            }
            return GetHeroWithSameGid(soulConf.recruitHeroId);
        }

        public void AddHero(PBViewHero hero)
        {
            if (!mHeroes.ContainsKey(hero.id))
            {
                mHeroes.Add(hero.id, hero);
            }
        }

        public void UpdateHero(PBViewHero hero)
        {
            if (mHeroes.ContainsKey(hero.id))
            {
                mHeroes[hero.id] = hero;
            }
            else
            {
                AddHero(hero);
            }
        }

        public void RemoveHero(PBViewHero hero)
        {
            if (mHeroes.ContainsKey(hero.id))
            {
                mHeroes.Remove(hero.id);
            }
        }

        /// <summary>
        /// Replaces every hero with the list, as the full city view does.
        /// </summary>
        public void UpdateHeros(List<PBViewHero> heroList)
        {
            mHeroes.Clear();
            foreach (PBViewHero hero in heroList)
            {
                AddHero(hero);
            }
        }

        /// <summary>
        /// Gids of the heroes at home, that is not in the fighting lineup.
        /// </summary>
        public int[] GetAllOnHomeHeroGid()
        {
            return mHeroes.Values.Where(h => h.heroState == HERO_STATE_HOME).Select(h => h.gid).ToArray();
        }

        /// <summary>
        /// Gids of the heroes in the fighting lineup.
        /// </summary>
        public int[] GetAllOnFightHeroGid()
        {
            return mHeroes.Values.Where(h => h.heroState == HERO_STATE_FIGHT).Select(h => h.gid).ToArray();
        }

        #endregion

        #region Hero exp

        /// <summary>
        /// Exp needed to pass the given level: the gap between the level's threshold and the one
        /// below it, or the whole threshold at the first level. 0 when the level has no config.
        /// </summary>
        public int GetHeroExpByLv(int level)
        {
            PBHeroLevelConf levelConf = App.Instance.configMgr.GetHeroLevelConf(level);
            if (levelConf == null)
            {
                return 0;
            }
            PBHeroLevelConf preLevelConf = App.Instance.configMgr.GetHeroLevelConf(level - 1);
            if (preLevelConf == null)
            {
                return (int)levelConf.xp;
            }
            return (int)(levelConf.xp - preLevelConf.xp);
        }

        /// <summary>
        /// True when the hero cannot level any more (its config's maxLevel, or no exp config for
        /// its level) and its exp bar is already full.
        /// </summary>
        public bool IsHeroFullExp(PBViewHero hero)
        {
            if (!IsHeroAtMaxLevel(hero))
            {
                return false;
            }
            return hero.xp >= GetHeroExpByLv(hero.level);
        }

        /// <summary>
        /// Adds exp to the local copy, levelling the hero up while the exp covers the next level.
        /// At the top level the exp stops at a full bar.
        /// </summary>
        public void AddHeroExp(PBViewHero hero, int exp)
        {
            hero.xp += exp;
            int needExp = GetHeroExpByLv(hero.level);
            while (needExp > 0 && hero.xp >= needExp && !IsHeroAtMaxLevel(hero))
            {
                hero.xp -= needExp;
                hero.level++;
                needExp = GetHeroExpByLv(hero.level);
            }
            if (IsHeroAtMaxLevel(hero) && hero.xp > needExp)
            {
                hero.xp = needExp;
            }
        }

        private bool IsHeroAtMaxLevel(PBViewHero hero)
        {
            PBWarriorConf heroConf = App.Instance.configMgr.GetHeroConf(hero);
            if (heroConf != null && heroConf.hero != null && hero.level >= heroConf.hero.maxLevel)
            {
                return true;
            }
            return App.Instance.configMgr.GetHeroLevelConf(hero.level + 1) == null;
        }

        #endregion

        #region Composite and team

        /// <summary>
        /// True when the artifact the hero wears is the item of the hero-artifact composite config.
        /// </summary>
        public bool IsActiveCompositeId(PBViewHero hero, int compositeId)
        {
            if (hero == null)
            {
                return false;
            }
            PBHeroArtifactConf artConf = App.Instance.configMgr.GetHeroArtifactConf(compositeId);
            if (artConf == null)
            {
                return false;
            }
            DataSysUser user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            PBViewHeroArtifact artifact = user.GetArtifactByID(hero.artifactId);
            return artifact != null && artifact.gid == artConf.itemId;
        }

        /// <summary>
        /// True when every hero of the team config is owned and in the fighting lineup. A team
        /// with no heroes counts as active.
        /// </summary>
        public bool IsActiveTeamId(PBViewHero hero, int teamId)
        {
            PBHeroTeamConf teamConf = App.Instance.configMgr.GetHeroTeamConf(teamId);
            if (teamConf == null)
            {
                return false;
            }
            foreach (int gid in teamConf.heroId)
            {
                if (!mHeroes.Values.Any(h => h.gid == gid && h.heroState == HERO_STATE_FIGHT))
                {
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region Soul

        public PBViewSoulFragment GetSoul(int gid)
        {
            if (mSouls.ContainsKey(gid))
            {
                return mSouls[gid];
            }
            return null;
        }

        public Dictionary<int, PBViewSoulFragment> GetSoulDic()
        {
            return mSouls;
        }

        public void AddSoul(PBViewSoulFragment soul)
        {
            if (!mSouls.ContainsKey(soul.gid))
            {
                mSouls.Add(soul.gid, soul);
            }
        }

        public void UpdateSoul(PBViewSoulFragment soul)
        {
            if (mSouls.ContainsKey(soul.gid))
            {
                mSouls[soul.gid] = soul;
            }
            else
            {
                AddSoul(soul);
            }
        }

        public void RemoveSoul(PBViewSoulFragment soul)
        {
            if (mSouls.ContainsKey(soul.gid))
            {
                mSouls.Remove(soul.gid);
            }
        }

        public void UpdateSouls(List<PBViewSoulFragment> soulList)
        {
            mSouls.Clear();
            foreach (PBViewSoulFragment soul in soulList)
            {
                AddSoul(soul);
            }
        }

        #endregion

        #region Army

        /// <summary>
        /// Keeps the army view itself, so later changes to it are seen here too.
        /// </summary>
        public void SetArmy(PBViewArmy army)
        {
            mArmy = army;
        }

        /// <summary>
        /// Soldiers of that type in the army; 0 when there are none.
        /// </summary>
        public int GetSoldierCount(int type)
        {
            int count = 0;
            if (mArmy == null) return count;
            foreach (PBViewArmy.PBViewArmySoldierCount soldier in mArmy.soldiers)
            {
                if (soldier.type == type)
                    count += soldier.count;
            }
            return count;
        }

        /// <summary>
        /// The level the soldier type is produced at, zero-based; 0 when the army has no entry for
        /// it.
        /// </summary>
        public int GetSoldierProductLevel(int type)
        {
            int level = 0;
            if (mArmy == null) return level;
            foreach (PBViewArmy.PBViewArmySoldierLevel soldier in mArmy.soldierLevel)
            {
                if (soldier.type == type)
                    level = soldier.level;
            }
            return level;
        }

        #endregion
    }
}
