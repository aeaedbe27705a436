// Stand-in for the game server (not the real one): feeding a hero with another (inherit), soul
// fragments turned into their hero, the temple's altar (sacrifice for altar points, a hero's
// reset) and the arena's top list with a look at a listed player's battle line, checked against
// the account and the config as the client's own screens check them.
using System.Collections.Generic;
using System.Linq;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.rpc;
using com.zenmera.highlordserver.proto.view;

namespace GameServerStandIn
{
    public partial class GameServer
    {
        public const int ErrorHeroOwned = 81;
        public const int ErrorHeroInLine = 82;
        public const int ErrorNothingToReset = 83;
        public const int ErrorNothingToSacrifice = 84;
        public const int ErrorHeroAtMaxLevel = 85;

        // heroState of a hero in the battle line (HeroStatus.Locked).
        private const int HeroInLine = 1;

        partial void AddHeroHandlers()
        {
            accountHandlers["promoteHero"] = (account, req, resp, common) => PromoteHero(account, (PBPromoteHeroMessage.PBRequest)req, common);
            accountHandlers["convertSoulToHero"] = (account, req, resp, common) => ConvertSoulToHero(account, ((PBConvertSoulToHeroMessage.PBRequest)req).soulGid, common);
            accountHandlers["sacrificeHero"] = (account, req, resp, common) => SacrificeHeroes(account, (PBSacrificeHeroMessage.PBRequest)req, common);
            accountHandlers["heroReset"] = (account, req, resp, common) => ResetHero(account, ((PBHeroResetMessage.PBRequest)req).heroId, (PBHeroResetMessage.PBResponse)resp, common);
            accountHandlers["getPVPTopRank"] = (account, req, resp, common) => TopRank((PBGetPVPTopRankMessage.PBResponse)resp);
            accountHandlers["visitArmyLayout"] = (account, req, resp, common) => VisitArmyLayout(((PBVisitArmyLayoutMessage.PBRequest)req).userId, (PBVisitArmyLayoutMessage.PBResponse)resp, common);
        }

        // The sacrificed hero (another of the account's) is gone and passes its exp on: the running
        // exp of its levels and its xp go to the hero, levelled as the exp items level it; a hero at
        // its config's maxLevel takes none (HeroInformationFrame's check).
        private bool PromoteHero(Account account, PBPromoteHeroMessage.PBRequest request, PBCommonResponse common)
        {
            PBViewHero hero = account.city.heroes.Find(h => h.id == request.heroId);
            PBViewHero sacrifice = account.city.heroes.Find(h => h.id == request.sacrificeHeroId);
            if (hero == null || sacrifice == null || hero == sacrifice) return Fail(common, ErrorNoSuchHero);
            PBWarriorConf row = HeroRow(hero.gid, hero.star);
            if (row != null && hero.level >= row.hero.maxLevel) return Fail(common, ErrorHeroAtMaxLevel);
            int exp = sacrifice.xp;
            for (int level = 0; level < sacrifice.level; level++) exp += HeroExpOfLevel(level);
            AddHeroExp(hero, exp);
            account.city.heroes.Remove(sacrifice);
            common.update = new PBViewUpdate();
            common.update.heroes.Add(hero);
            common.delete = new PBViewDelete();
            common.delete.heroes.Add(sacrifice);
            return true;
        }

        // A soul's recruitCost fragments become its hero, when the account has not got that hero
        // (HeroImprintItem offers only those).
        private bool ConvertSoulToHero(Account account, int soulGid, PBCommonResponse common)
        {
            PBSoulFragmentConf row = conf.soulFragmentConf.Find(s => s.gid == soulGid);
            PBViewSoulFragment soul = account.city.soulFragments.Find(s => s.gid == soulGid);
            if (row == null || soul == null || soul.count < row.recruitCost) return Fail(common, ErrorNotEnoughSouls);
            if (account.city.heroes.Any(h => h.gid == row.recruitHeroId)) return Fail(common, ErrorHeroOwned);
            PBWarriorConf heroRow = HeroRow(row.recruitHeroId, 0);
            if (heroRow == null) return Fail(common, ErrorNoSuchHero);
            PBViewHero hero = NewHero(heroRow);
            account.city.heroes.Add(hero);
            account.city.hasHeroes = true;
            common.create = new PBViewCreate();
            common.create.heroes.Add(hero);
            TakeSouls(account, soul, row.recruitCost, common);
            return true;
        }

        // The altar takes heroes out of the battle line and soul fragments the account holds; each
        // hero and each fragment is one altar point (HeroAltarFrame counts a slot so).
        private bool SacrificeHeroes(Account account, PBSacrificeHeroMessage.PBRequest request, PBCommonResponse common)
        {
            List<PBViewHero> heroes = new List<PBViewHero>();
            foreach (long id in request.heroIds.Distinct())
            {
                PBViewHero hero = account.city.heroes.Find(h => h.id == id);
                if (hero == null) return Fail(common, ErrorNoSuchHero);
                if (hero.heroState == HeroInLine) return Fail(common, ErrorHeroInLine);
                heroes.Add(hero);
            }
            foreach (PBViewSoulFragment given in request.souls)
            {
                PBViewSoulFragment soul = account.city.soulFragments.Find(s => s.gid == given.gid);
                if (given.count < 1 || soul == null || soul.count < given.count) return Fail(common, ErrorNotEnoughSouls);
            }
            if (heroes.Count == 0 && request.souls.Count == 0) return Fail(common, ErrorNothingToSacrifice);
            common.delete = new PBViewDelete();
            foreach (PBViewHero hero in heroes)
            {
                account.city.heroes.Remove(hero);
                common.delete.heroes.Add(hero);
            }
            foreach (PBViewSoulFragment given in request.souls)
            {
                TakeSouls(account, account.city.soulFragments.Find(s => s.gid == given.gid), given.count, common);
            }
            if (account.city.altar == null) account.city.altar = new PBViewUserAltar();
            account.city.altar.sacrificePoint += heroes.Count + request.souls.Sum(s => s.count);
            common.city = new PBViewUser { altar = new PBViewUserAltar { sacrificePoint = account.city.altar.sacrificePoint } };
            return true;
        }

        // A hero out of the battle line that has gained a level or a star goes back to level 0 and
        // star 0; the soul fragments its stars took (its config's evolveSfCount each) come back.
        private bool ResetHero(Account account, long heroId, PBHeroResetMessage.PBResponse response, PBCommonResponse common)
        {
            PBViewHero hero = account.city.heroes.Find(h => h.id == heroId);
            if (hero == null) return Fail(common, ErrorNoSuchHero);
            if (hero.heroState == HeroInLine) return Fail(common, ErrorHeroInLine);
            if (hero.level == 0 && hero.star == 0) return Fail(common, ErrorNothingToReset);
            int souls = 0;
            for (int star = 0; star < hero.star; star++)
            {
                PBWarriorConf row = HeroRow(hero.gid, star);
                souls += row == null ? 0 : row.hero.evolveSfCount;
            }
            PBSoulFragmentConf soulRow = conf.soulFragmentConf.Find(s => s.gid == HeroRow(hero.gid, hero.star)?.hero.sfId);
            hero.level = 0;
            hero.xp = 0;
            hero.star = 0;
            common.update = new PBViewUpdate();
            common.update.heroes.Add(hero);
            if (souls > 0 && soulRow != null)
            {
                PBViewSoulFragment held = account.city.soulFragments.Find(s => s.gid == soulRow.gid);
                GiveSouls(account, soulRow, souls, false);
                if (held != null) common.update.soulFragments.Add(held);
                else (common.create = new PBViewCreate()).soulFragments.Add(account.city.soulFragments.Find(s => s.gid == soulRow.gid));
                response.rewards.Add(new PBViewReward { type = soulRow.gid, count = souls });
            }
            return true;
        }

        // The arena's top list: the named players by arena score, best first.
        private bool TopRank(PBGetPVPTopRankMessage.PBResponse response)
        {
            int rank = 0;
            foreach (Account player in accountsById.Values.Where(a => a.city.userInfo.isSetName).OrderByDescending(a => a.city.arena?.score ?? 0))
            {
                response.topRankItems.Add(new PBViewPVPRankItem { id = player.view.id, level = player.city.level, name = player.city.userInfo.name, score = player.city.arena?.score ?? 0, rank = rank++ });
            }
            return true;
        }

        // Another player's battle line: the heroes in it, what they wear, and the player's level.
        private bool VisitArmyLayout(long userId, PBVisitArmyLayoutMessage.PBResponse response, PBCommonResponse common)
        {
            Account player;
            if (!accountsById.TryGetValue(userId, out player)) return Fail(common, ErrorUnknownAccount);
            PBViewUser city = player.city;
            List<PBViewHero> line = city.heroes.FindAll(h => h.heroState == HeroInLine);
            List<long> worn = line.SelectMany(h => new[] { h.weaponId, h.armetId, h.clothId, h.decorationLeftId, h.decorationRightId }).ToList();
            response.heros.AddRange(line);
            response.equips.AddRange(city.equips.Where(e => worn.Contains(e.id)));
            response.artifacts.AddRange(city.artifacts.Where(a => line.Any(h => h.artifactId == a.id)));
            response.user = new PBViewUser { level = city.level, userInfo = city.userInfo };
            return true;
        }

        // count fragments of a kind the account holds leave it: updated, or deleted when none is left.
        private static void TakeSouls(Account account, PBViewSoulFragment soul, int count, PBCommonResponse common)
        {
            soul.count -= count;
            if (soul.count > 0)
            {
                if (common.update == null) common.update = new PBViewUpdate();
                common.update.soulFragments.Add(soul);
                return;
            }
            account.city.soulFragments.Remove(soul);
            if (common.delete == null) common.delete = new PBViewDelete();
            common.delete.soulFragments.Add(soul);
        }
    }
}
