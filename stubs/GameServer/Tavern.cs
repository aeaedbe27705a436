// Stand-in for the game server (not the real one): the tavern's draws (tavernConf: a row's draw cost,
// its daily free draws and its ten-draw cost), a hero's skill upgrade (the skill's levelConfs) and its
// evolving to the next star (the hero rows of each star), checked against the account and the config
// as the client's own screens check them.
using System;
using System.Collections.Generic;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.rpc;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic;

namespace GameServerStandIn
{
    public partial class GameServer
    {
        public const int ErrorNoTavern = 70;
        public const int ErrorNoSuchDraw = 71;
        public const int ErrorNoFreeDraw = 72;
        public const int ErrorNoSuchSkill = 73;
        public const int ErrorSkillMaxLevel = 74;
        public const int ErrorHeroLevelTooLow = 75;
        public const int ErrorNotEnoughSkillFragments = 76;
        public const int ErrorNotEnoughSouls = 77;
        public const int ErrorMaxStar = 78;
        public const int ErrorNotEnoughHonor = 79;

        // The tavern's building type (BuildingMenuSelectFrame opens the tavern from it) and the items
        // the client counts as honor and as skill fragments (DataSysItem).
        private const int TavernType = 10000006, HonorItem = 50000001, SkillFragmentItem = 50000002;

        partial class Account
        {
            // The day the tavern's daily counts belong to.
            public DateTime tavernDay;
        }

        partial void AddTavernHandlers()
        {
            accountHandlers["recruitHero"] = (account, req, resp, common) => RecruitHero(account, (PBRecruitHeroMessage.PBRequest)req, (PBRecruitHeroMessage.PBResponse)resp, common);
            accountHandlers["enhanceHeroSkill"] = (account, req, resp, common) => EnhanceHeroSkill(account, (PBEnhanceHeroSkillMessage.PBRequest)req, common);
            accountHandlers["evolveHero"] = (account, req, resp, common) => EvolveHero(account, (PBEvolveHeroMessage.PBRequest)req, common);
        }

        // A draw of the tavern row of the asked type (0 the gold draw, 1 the elite draw): free while the
        // row's maxDailyCount of free draws today is not used up, else paid by the row's cost, or ten
        // draws for its tenCost. Each draw is a hero or a soul of the config picked at random; every
        // tenth elite draw from the first is a hero (the count the tavern screen shows). A hero the
        // account has comes as its recruitCost of souls.
        private bool RecruitHero(Account account, PBRecruitHeroMessage.PBRequest request, PBRecruitHeroMessage.PBResponse response, PBCommonResponse common)
        {
            if (!account.city.buildings.Exists(b => b.type == TavernType && b.status != StatusBuilding)) return Fail(common, ErrorNoTavern);
            PBTavernConf row = conf.tavernConf.Find(t => t.level == request.type);
            if (row == null) return Fail(common, ErrorNoSuchDraw);
            PBViewUserTavern tavern = Tavern(account);
            bool elite = request.type != 0;
            bool free = !request.useHeroPoint && !request.useCrystal;
            if (free && (elite ? tavern.dailyElitCount : tavern.dailyCustomCount) >= row.maxDailyCount) return Fail(common, ErrorNoFreeDraw);
            if (!free && !PayCost(account, request.useCrystal ? row.tenCost : row.cost, common)) return false;
            if (free && elite) tavern.dailyElitCount++;
            if (free && !elite) tavern.dailyCustomCount++;

            List<PBWarriorConf> heroes = conf.warriorConf.FindAll(w => w.category == PBWarriorCategory.hero && w.hero.upgrade == 0);
            for (int i = request.useCrystal ? 10 : 1; i > 0; i--)
            {
                bool hero = false;
                if (elite) hero = tavern.lotteryElitCount++ % 10 == 0;
                int pick = random.Next(heroes.Count + (hero ? 0 : conf.soulFragmentConf.Count));
                response.rewards.Add(pick < heroes.Count ? GiveHero(account, heroes[pick]) : GiveSouls(account, conf.soulFragmentConf[pick - heroes.Count], 1, false));
            }
            Counters(account, common);
            common.city.tavern = tavern;
            common.city.hasHeroes = true;
            common.city.heroes.AddRange(account.city.heroes);
            common.city.hasSoulFragments = true;
            common.city.soulFragments.AddRange(account.city.soulFragments);
            return true;
        }

        // A skill of the hero (skillIndex 1 to 4) goes up one level while its levelConfs has a level
        // after the next, for its current level's costGold and costItemCount of skill fragments, from
        // that level's heroLevel on.
        private bool EnhanceHeroSkill(Account account, PBEnhanceHeroSkillMessage.PBRequest request, PBCommonResponse common)
        {
            PBViewHero hero = account.city.heroes.Find(h => h.id == request.heroId);
            if (hero == null) return Fail(common, ErrorNoSuchHero);
            int[] gids = { hero.skill1Gid, hero.skill2Gid, hero.skill3Gid, hero.skill4Gid };
            int[] levels = { hero.skill1Level, hero.skill2Level, hero.skill3Level, hero.skill4Level };
            int index = request.skillIndex - 1;
            PBSkillConf skill = index < 0 || index > 3 ? null : conf.skillConf.Find(s => s.gid == gids[index]);
            if (skill == null || levels[index] < 0) return Fail(common, ErrorNoSuchSkill);
            if (levels[index] + 1 >= skill.levelConfs.Count) return Fail(common, ErrorSkillMaxLevel);
            PBSkillLevelConf step = skill.levelConfs[levels[index]];
            if (hero.level < step.heroLevel) return Fail(common, ErrorHeroLevelTooLow);
            PBViewItem fragments = account.city.items.Find(i => i.gid == SkillFragmentItem);
            if ((fragments == null ? 0 : fragments.count) < step.costItemCount) return Fail(common, ErrorNotEnoughSkillFragments);
            if (account.city.gold < step.costGold) return Fail(common, ErrorNotEnoughGold);
            account.city.gold -= (int)step.costGold;
            common.update = new PBViewUpdate();
            if (step.costItemCount > 0)
            {
                fragments.count -= (int)step.costItemCount;
                common.update.items.Add(fragments);
            }
            switch (request.skillIndex)
            {
                case 1: hero.skill1Level++; break;
                case 2: hero.skill2Level++; break;
                case 3: hero.skill3Level++; break;
                default: hero.skill4Level++; break;
            }
            common.update.heroes.Add(hero);
            Counters(account, common);
            return true;
        }

        // The hero whose star row has the asked soul (sfId) goes to the asked next star when a row of
        // that star exists, from its row's evolveLevel on, for its evolveSfCount of souls and costHonor
        // of honor.
        private bool EvolveHero(Account account, PBEvolveHeroMessage.PBRequest request, PBCommonResponse common)
        {
            PBViewHero hero = account.city.heroes.Find(h => HeroRow(h.gid, h.star)?.hero.sfId == request.soulGid && h.star + 1 == request.star);
            if (hero == null) return Fail(common, ErrorNoSuchHero);
            PBHeroConf row = HeroRow(hero.gid, hero.star).hero;
            if (HeroRow(hero.gid, request.star) == null) return Fail(common, ErrorMaxStar);
            if (hero.level < row.evolveLevel) return Fail(common, ErrorHeroLevelTooLow);
            PBViewItem honor = account.city.items.Find(i => i.gid == HonorItem);
            if ((honor == null ? 0 : honor.count) < row.costHonor) return Fail(common, ErrorNotEnoughHonor);
            PBViewSoulFragment souls = account.city.soulFragments.Find(s => s.gid == request.soulGid);
            if ((souls == null ? 0 : souls.count) < row.evolveSfCount) return Fail(common, ErrorNotEnoughSouls);
            common.update = new PBViewUpdate();
            if (row.costHonor > 0)
            {
                honor.count -= row.costHonor;
                common.update.items.Add(honor);
            }
            if (row.evolveSfCount > 0)
            {
                souls.count -= row.evolveSfCount;
                common.update.soulFragments.Add(souls);
            }
            hero.star = request.star;
            common.update.heroes.Add(hero);
            return true;
        }

        // A new hero of a hero row, or its souls when the account has one of that gid.
        private PBViewUserReward GiveHero(Account account, PBWarriorConf row)
        {
            PBSoulFragmentConf soul = conf.soulFragmentConf.Find(s => s.gid == row.hero.sfId);
            if (soul != null && account.city.heroes.Exists(h => h.gid == row.gid)) return GiveSouls(account, soul, soul.recruitCost, true);
            PBViewHero hero = NewHero(row);
            account.city.heroes.Add(hero);
            account.city.hasHeroes = true;
            return new PBViewUserReward { type = hero.gid, id = hero.id, count = 1 };
        }

        private PBViewUserReward GiveSouls(Account account, PBSoulFragmentConf soul, int count, bool fromHero)
        {
            PBViewSoulFragment souls = account.city.soulFragments.Find(s => s.gid == soul.gid);
            if (souls == null) account.city.soulFragments.Add(souls = new PBViewSoulFragment { gid = soul.gid });
            souls.count += count;
            account.city.hasSoulFragments = true;
            return new PBViewUserReward { type = soul.gid, count = count, fromHero = fromHero };
        }

        // A level-0 hero of a hero row with the skills of its heroSkillConf (skillinfo: skill gid,
        // priority, unlock level), learned at level 0 from their unlock level on, -1 before.
        private PBViewHero NewHero(PBWarriorConf row)
        {
            PBViewHero hero = new PBViewHero { id = nextId++, gid = row.gid, level = 0, skill1Level = -1, skill2Level = -1, skill3Level = -1, skill4Level = -1 };
            List<int> info = conf.heroSkillConf.Find(s => s.gid == row.gid)?.skillinfo ?? new List<int>();
            for (int i = 0; i + 2 < info.Count && i < 12; i += 3)
            {
                int level = hero.level >= info[i + 2] ? 0 : -1;
                switch (i / 3)
                {
                    case 0: hero.skill1Gid = info[i]; hero.skill1Level = level; break;
                    case 1: hero.skill2Gid = info[i]; hero.skill2Level = level; break;
                    case 2: hero.skill3Gid = info[i]; hero.skill3Level = level; break;
                    default: hero.skill4Gid = info[i]; hero.skill4Level = level; break;
                }
            }
            return hero;
        }

        // The account's tavern, its daily counts started again on a new day.
        private static PBViewUserTavern Tavern(Account account)
        {
            if (account.city.tavern == null) account.city.tavern = new PBViewUserTavern();
            if (account.tavernDay != DateTime.UtcNow.Date)
            {
                account.tavernDay = DateTime.UtcNow.Date;
                account.city.tavern.dailyCustomCount = 0;
                account.city.tavern.dailyElitCount = 0;
            }
            return account.city.tavern;
        }

        // Takes a gold or mojo cost.
        private static bool PayCost(Account account, PBViewReward cost, PBCommonResponse common)
        {
            if (cost == null) return true;
            bool gold = cost.type == (int)CurrencyType.Gold;
            if ((gold ? account.city.gold : account.city.mojo) < cost.count) return Fail(common, gold ? ErrorNotEnoughGold : ErrorNotEnoughMojo);
            if (gold) account.city.gold -= cost.count;
            else account.city.mojo -= cost.count;
            return true;
        }

        private PBWarriorConf HeroRow(int gid, int star) => conf.warriorConf.Find(w => w.category == PBWarriorCategory.hero && w.gid == gid && w.hero.upgrade == star);
    }
}
