// Stand-in for the game server (not the real one): the adventure chapters' fights, sweeps and star
// chests and the event raid's fights, checked against the account's instance record and the config
// (instanceItems, starChestConfs, raidConfs) as the client's own level screens check them; a fight's
// result is the sent playback replayed on the battle engine (as the expansion's).
using System;
using System.Collections.Generic;
using System.Linq;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.rpc;
using com.zenmera.highlordserver.proto.view;
using VALRORIO;
using VALRORIO.Data;
using VALRORIO.Highlord;

namespace GameServerStandIn
{
    public partial class GameServer
    {
        public const int ErrorNoSuchLevel = 100;
        public const int ErrorNoAttemptsLeft = 101;
        public const int ErrorNotEnoughStamina = 102;
        public const int ErrorNotOpen = 103;
        public const int ErrorNoLevelBattle = 104;
        public const int ErrorDifficultyLocked = 105;
        public const int ErrorNotCleared = 106;
        public const int ErrorNoSuchChest = 107;
        public const int ErrorNotEnoughStars = 108;
        public const int ErrorChestOpened = 109;

        partial class Account
        {
            // The level and the battle of the last instance or raid prepare, not fought yet.
            public int instanceLevel;
            public PlaybackData instanceBattle;
            public PBRaidLevelConf raidLevel;
            public PlaybackData raidBattle;
        }

        partial void AddAdventureHandlers()
        {
            accountHandlers["instancePrepare"] = (account, req, resp, common) => InstancePrepare(account, ((PBInstancePrepareMessage.PBRequest)req).levelId, (PBInstancePrepareMessage.PBResponse)resp, common);
            accountHandlers["instanceFight"] = (account, req, resp, common) => InstanceFight(account, (PBInstanceFightMessage.PBRequest)req, (PBInstanceFightMessage.PBResponse)resp, common);
            accountHandlers["instanceSweep"] = (account, req, resp, common) => InstanceSweep(account, (PBInstanceSweepMessage.PBRequest)req, (PBInstanceSweepMessage.PBResponse)resp, common);
            accountHandlers["starChestOpen"] = (account, req, resp, common) => StarChestOpen(account, (PBStarChestOpenMessage.PBRequest)req, (PBStarChestOpenMessage.PBResponse)resp, common);
            accountHandlers["raidInstancePrepare"] = (account, req, resp, common) => RaidPrepare(account, (PBRaidInstancePrepareMessage.PBRequest)req, (PBRaidInstancePrepareMessage.PBResponse)resp, common);
            accountHandlers["raidInstanceFight"] = (account, req, resp, common) => RaidFight(account, (PBRaidInstanceFightMessage.PBRequest)req, (PBRaidInstanceFightMessage.PBResponse)resp, common);
        }

        // The battle of an open level (up to the last level reached) with an attempt and the stamina
        // of its row left: the row's monster (the warrior whose icon the level shows).
        private bool InstancePrepare(Account account, int levelId, PBInstancePrepareMessage.PBResponse response, PBCommonResponse common)
        {
            PBInstanceConf row = conf.instanceItems.Find(r => r.levelId == levelId);
            if (row == null) return Fail(common, ErrorNoSuchLevel);
            if (levelId > LastLevel(account) || account.city.level < row.minUserLevel) return Fail(common, ErrorNotOpen);
            if (!CanPlay(account, row, 1, common)) return false;
            account.instanceLevel = levelId;
            account.instanceBattle = response.playback = MonsterBattle(Monster(row.monsterIcon));
            return true;
        }

        // The prepared level's battle as fought; a win at a difficulty up to the level's stars gives
        // that difficulty + 1 stars (kept when more), takes an attempt and the stamina, gives the
        // difficulty's gold, the row's experience and its heroes' experience and opens the next level.
        private bool InstanceFight(Account account, PBInstanceFightMessage.PBRequest request, PBInstanceFightMessage.PBResponse response, PBCommonResponse common)
        {
            PBInstanceConf row = conf.instanceItems.Find(r => r.levelId == request.levelId);
            if (row == null || account.instanceBattle == null || account.instanceLevel != request.levelId || request.playback == null) return Fail(common, ErrorNoLevelBattle);
            PBViewInstance instance = Instance(account);
            if (request.difficulty < 0 || request.difficulty >= row.diffCount || request.difficulty > Pairs(instance.starData, row.levelId)) return Fail(common, ErrorDifficultyLocked);
            account.instanceBattle = null;
            LoadBattleTables();
            response.summary = Replay(request.playback);
            if (response.summary.leftWin)
            {
                response.star = request.difficulty + 1;
                response.score = response.star;
                SetPair(instance.starData, row.levelId, Math.Max(response.star, Pairs(instance.starData, row.levelId)));
                if (row.levelId == instance.lastLevelId || instance.lastLevelId == 0)
                {
                    bool next = conf.instanceItems.Exists(r => r.levelId == row.levelId + 1);
                    instance.lastLevelId = next ? row.levelId + 1 : row.levelId;
                    instance.lastFinished = !next;
                }
                response.reward.AddRange(Play(account, row, request.difficulty));
                HeroExp(account, request.playback, row.heroExp, response.heroLevelUp, common);
                conf.tasks.FindAll(t => t.taskLink == row.levelId).ForEach(t => MoveTask(account, t.gid));
            }
            common.city = new PBViewUser { gold = account.city.gold, xp = account.city.xp, stamina = account.city.stamina, instance = instance };
            return true;
        }

        // The attempts left of a level won at the asked difficulty (at most the config's sweep count),
        // each paid with the row's stamina and giving what a win there gives.
        private bool InstanceSweep(Account account, PBInstanceSweepMessage.PBRequest request, PBInstanceSweepMessage.PBResponse response, PBCommonResponse common)
        {
            PBInstanceConf row = conf.instanceItems.Find(r => r.levelId == request.levelId);
            if (row == null) return Fail(common, ErrorNoSuchLevel);
            PBViewInstance instance = Instance(account);
            if (account.city.level < conf.globalConf.sweepOpenLevel) return Fail(common, ErrorNotOpen);
            if (request.difficulty < 0 || request.difficulty >= Pairs(instance.starData, row.levelId)) return Fail(common, ErrorNotCleared);
            int rounds = Math.Min(conf.globalConf.sweepDefaultCount, row.maxPlayCount - Triples(instance.historyNew, row.levelId));
            if (!CanPlay(account, row, rounds, common)) return false;
            for (int i = 0; i < rounds; i++)
            {
                PBInstanceSweepMessage.PBSweepReward round = new PBInstanceSweepMessage.PBSweepReward();
                round.reward.AddRange(Play(account, row, request.difficulty));
                response.result.Add(round);
            }
            common.city = new PBViewUser { gold = account.city.gold, xp = account.city.xp, stamina = account.city.stamina, instance = instance };
            return true;
        }

        // A chapter's chest of a rank, once, when the chapter's stars reach the rank's count of
        // globalConf.starChestOpenCounts: its rewards, and the chest marked in the account's history
        // (pairs of chapter and a mask of opened ranks).
        private bool StarChestOpen(Account account, PBStarChestOpenMessage.PBRequest request, PBStarChestOpenMessage.PBResponse response, PBCommonResponse common)
        {
            PBStarChestConf chest = conf.starChestConfs.Find(c => c.instanceId == request.instanceId);
            List<PBViewReward> rewards = chest == null ? null : request.rank == 0 && chest.hasLevel0 ? chest.level0Reward : request.rank == 1 && chest.hasLevel1 ? chest.level1Reward : request.rank == 2 && chest.hasLevel2 ? chest.level2Reward : null;
            if (rewards == null || request.rank >= conf.globalConf.starChestOpenCounts.Count) return Fail(common, ErrorNoSuchChest);
            PBViewInstance instance = Instance(account);
            int stars = conf.instanceItems.Where(r => r.instanceId == request.instanceId).Sum(r => Pairs(instance.starData, r.levelId));
            if (stars < conf.globalConf.starChestOpenCounts[request.rank]) return Fail(common, ErrorNotEnoughStars);
            if (account.city.starChest == null) account.city.starChest = new PBViewStarChest();
            int mask = Pairs(account.city.starChest.history, request.instanceId);
            if ((mask & (1 << request.rank)) != 0) return Fail(common, ErrorChestOpened);
            SetPair(account.city.starChest.history, request.instanceId, mask | (1 << request.rank));
            rewards.ForEach(r => Grant(account, r));
            response.reward.AddRange(rewards);
            common.city = new PBViewUser { gold = account.city.gold, mojo = account.city.mojo, starChest = account.city.starChest };
            return true;
        }

        // The battle of an open raid type (one in the account's raid record) at a difficulty, for the
        // level band of the player's level, with a play of the day and the raid's stamina left: the
        // band's monster.
        private bool RaidPrepare(Account account, PBRaidInstancePrepareMessage.PBRequest request, PBRaidInstancePrepareMessage.PBResponse response, PBCommonResponse common)
        {
            PBRaidConf raid = conf.raidConfs.Find(r => r.type == request.type);
            PBRaidLevelConf band = raid?.levelConfs.Find(l => l.minUserLevel <= account.city.level && account.city.level <= l.maxUserLevel && l.difficulty == request.difficulty);
            if (band == null) return Fail(common, ErrorNoSuchLevel);
            PBViewSingleRaidInstance played = Raid(account, raid.type);
            if (played == null) return Fail(common, ErrorNoSuchLevel);
            if (played.playCount >= played.maxCount) return Fail(common, ErrorNoAttemptsLeft);
            if (account.city.stamina < raid.staminaCost) return Fail(common, ErrorNotEnoughStamina);
            account.raidLevel = band;
            account.raidBattle = response.playback = MonsterBattle(Monster(band.monsterIcon));
            return true;
        }

        // The prepared raid battle as fought; a win takes a play and the raid's stamina and gives the
        // band's rewards, player experience and hero experience.
        private bool RaidFight(Account account, PBRaidInstanceFightMessage.PBRequest request, PBRaidInstanceFightMessage.PBResponse response, PBCommonResponse common)
        {
            PBRaidConf raid = conf.raidConfs.Find(r => r.type == request.type);
            if (raid == null || account.raidBattle == null || !raid.levelConfs.Contains(account.raidLevel) || request.playback == null) return Fail(common, ErrorNoLevelBattle);
            PBRaidLevelConf band = account.raidLevel;
            account.raidBattle = null;
            LoadBattleTables();
            response.summary = Replay(request.playback);
            if (response.summary.leftWin)
            {
                Raid(account, raid.type).playCount++;
                account.city.stamina -= raid.staminaCost;
                response.reward.AddRange(band.reward);
                response.reward.Add(new PBViewReward { type = (int)GlobalType.PlayerXP, count = band.playerExp });
                response.reward.ForEach(r => Grant(account, r));
                HeroExp(account, request.playback, band.heroExp, response.heroLevelUp, common);
            }
            common.city = new PBViewUser { gold = account.city.gold, mojo = account.city.mojo, xp = account.city.xp, stamina = account.city.stamina, raidInstance = account.city.raidInstance };
            return true;
        }

        // Whether a level has the attempts and stamina of that many plays left.
        private bool CanPlay(Account account, PBInstanceConf row, int plays, PBCommonResponse common)
        {
            if (plays <= 0 || Triples(Instance(account).historyNew, row.levelId) + plays > row.maxPlayCount) return Fail(common, ErrorNoAttemptsLeft);
            if (account.city.stamina < row.staminaCost * plays) return Fail(common, ErrorNotEnoughStamina);
            return true;
        }

        // One play of a level: an attempt and the stamina, for the difficulty's gold and the row's experience.
        private List<PBViewReward> Play(Account account, PBInstanceConf row, int difficulty)
        {
            PBViewInstance instance = Instance(account);
            int index = 0;
            while (index < instance.historyNew.Count && instance.historyNew[index] != row.levelId) index += 3;
            if (index >= instance.historyNew.Count) instance.historyNew.AddRange(new[] { row.levelId, 0, 0 });
            instance.historyNew[index + 1]++;
            account.city.stamina -= row.staminaCost;
            List<PBViewReward> rewards = new List<PBViewReward>
            {
                new PBViewReward { type = (int)GlobalType.Gold, count = row.golds[difficulty] },
                new PBViewReward { type = (int)GlobalType.PlayerXP, count = row.playerExp },
            };
            rewards.ForEach(r => Grant(account, r));
            return rewards;
        }

        // A won fight's hero experience: each hero of the sent left army (the account's hero of that
        // gid) gains exp as from an EXP item; they go in the update, those whose level rose in levelUp.
        private void HeroExp(Account account, PlaybackData playback, int exp, List<long> levelUp, PBCommonResponse common)
        {
            ArmyInfo left = PlaybackUtils.Decode(playback).mLeftArmy;
            common.update = new PBViewUpdate();
            for (int i = 0; i < left.GetHeroCount(); i++)
            {
                PBViewHero hero = account.city.heroes.Find(h => h.gid == left.GetHero(i).libId);
                if (hero == null) continue;
                int level = hero.level;
                AddHeroExp(hero, exp);
                common.update.heroes.Add(hero);
                if (hero.level > level) levelUp.Add(hero.id);
            }
        }

        // The monster a level shows: the warrior with that icon.
        private int Monster(string icon) => conf.warriorConf.Find(w => w.icon == icon)?.gid ?? 0;

        // A reward of a currency or of player experience goes to the city's counter.
        private static void Grant(Account account, PBViewReward reward)
        {
            if (reward.type == (int)GlobalType.Gold) account.city.gold += reward.count;
            if (reward.type == (int)GlobalType.Mojo) account.city.mojo += reward.count;
            if (reward.type == (int)GlobalType.PlayerXP) account.city.xp += reward.count;
        }

        // The account's adventure record (the last level reached, per level its attempts and stars).
        private static PBViewInstance Instance(Account account)
        {
            if (account.city.instance == null) account.city.instance = new PBViewInstance { hasStarData = true };
            return account.city.instance;
        }

        private int LastLevel(Account account)
        {
            long last = Instance(account).lastLevelId;
            return last != 0 ? (int)last : conf.instanceItems.Min(r => r.levelId);
        }

        // The account's plays of an open raid type (the city's raid record), or null.
        private static PBViewSingleRaidInstance Raid(Account account, int type) => account.city.raidInstance?.instances.Find(r => r.type == type);

        // The value after a key in a list of (key, value) pairs, or 0.
        private static int Pairs(List<int> pairs, int key)
        {
            for (int i = 0; i + 1 < pairs.Count; i += 2) if (pairs[i] == key) return pairs[i + 1];
            return 0;
        }

        private static void SetPair(List<int> pairs, int key, int value)
        {
            for (int i = 0; i + 1 < pairs.Count; i += 2)
            {
                if (pairs[i] == key)
                {
                    pairs[i + 1] = value;
                    return;
                }
            }
            pairs.Add(key);
            pairs.Add(value);
        }

        // The attempts of a level in the (level, attempts, resets) triples, or 0.
        private static int Triples(List<int> triples, int key)
        {
            for (int i = 0; i + 2 < triples.Count; i += 3) if (triples[i] == key) return triples[i + 1];
            return 0;
        }
    }
}
