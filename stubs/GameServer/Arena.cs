// Stand-in for the game server (not the real one): the arena: its players by arena score (the
// opponents list in city.arenaOpps, sent with the login and the sync), and a challenge fought on
// the battle engine between the sent layout and the opponent's defence layout (Science.cs), which
// costs power, moves score and rank and leaves a battle report mail with both players (Mail.cs).
// The ranking is settled at short intervals, each ranked player mailed its rank's reward.
using System;
using System.Collections.Generic;
using System.Linq;
using com.zenmera.highlordserver.proto.rpc;
using com.zenmera.highlordserver.proto.view;
using VALRORIO;
using VALRORIO.Data;
using VALRORIO.Highlord;

namespace GameServerStandIn
{
    public partial class GameServer
    {
        public const int ErrorNoOpponent = 160;
        public const int ErrorNotEnoughPower = 161;

        // The power a challenge costs (BattleListFrameWrapper.SetCost shows 2) and the score the
        // winner takes from the loser (the stand-in's own rule).
        private const int ArenaPowerCost = 2;
        private const int ArenaWinScore = 10;

        // The ranking is settled every ArenaRewardPeriod seconds (a short season of the stand-in's
        // own; --arena-period sets it): each ranked player gets a mail of its rank with, per place
        // counted up from the last (the last has one), ArenaRewardGold gold to take and
        // ArenaRewardContribution alliance contribution (Mail.cs).
        public static int ArenaRewardPeriod = 180;
        private const int ArenaRewardGold = 100, ArenaRewardContribution = 10;
        private DateTime arenaSettlesAt = DateTime.UtcNow.AddSeconds(ArenaRewardPeriod);

        partial void AddArenaHandlers()
        {
            Func<object, object, PBCommonResponse, bool> login = handlers["login"];
            handlers["login"] = (req, resp, common) =>
            {
                if (!login(req, resp, common)) return false;
                ArenaOpponents(accountsById[((PBLoginMessage.PBRequest)req).id], common.city);
                return true;
            };
            Func<Account, object, object, PBCommonResponse, bool> sync = accountHandlers["sync"];
            accountHandlers["sync"] = (account, req, resp, common) => sync(account, req, resp, common) && ArenaOpponents(account, common.city);
            accountHandlers["arenaPVPFight"] = (account, req, resp, common) => ArenaFight(account, (PBArenaPVPFightMessage.PBRequest)req, (PBArenaPVPFightMessage.PBResponse)resp, common);
        }

        // The named players by arena score, best first (the earlier account first on a tie), with
        // the seconds left to the next settlement; a settlement that is due is made first.
        private List<Account> ArenaRanking()
        {
            List<Account> ranking = accountsById.Values.Where(a => a.city.userInfo.isSetName).OrderByDescending(a => a.city.arena?.score ?? 0).ThenBy(a => a.view.id).ToList();
            bool settle = DateTime.UtcNow >= arenaSettlesAt;
            if (settle) arenaSettlesAt = DateTime.UtcNow.AddSeconds(ArenaRewardPeriod);
            for (int rank = 0; rank < ranking.Count; rank++)
            {
                if (ranking[rank].city.arena == null) ranking[rank].city.arena = new PBViewArenaPVP();
                ranking[rank].city.arena.rank = rank;
                ranking[rank].city.arena.rewardLeftTime = (int)(arenaSettlesAt - DateTime.UtcNow).TotalSeconds;
                if (settle) ArenaRankReward(ranking[rank], rank, ranking.Count - rank);
            }
            return ranking;
        }

        // The arena's players as the list shows them (the account among them), with the account's
        // own rank and score.
        private bool ArenaOpponents(Account account, PBViewUser city)
        {
            List<Account> ranking = ArenaRanking();
            city.arenaOpps.Clear();
            city.arenaOpps.AddRange(ranking.Select(Opponent));
            if (account.city.arena != null) city.arena = account.city.arena;
            return true;
        }

        private static PBViewPVPOpponent Opponent(Account player)
        {
            PBViewUser city = player.city;
            PBViewPVPOpponent opponent = new PBViewPVPOpponent { userSimple = new PBViewUserSimple { id = (int)player.view.id, name = city.userInfo.name, level = city.level, icon = city.userInfo.icon }, heros = new PBViewUserHerosSimple() };
            opponent.pvpRank = new PBViewPVPRankItem { id = player.view.id, level = city.level, name = city.userInfo.name, score = city.arena.score, rank = city.arena.rank };
            opponent.heros.heros.AddRange(DefenceHeroes(player).Select(h => new PBViewHeroSimple { gid = h.gid }));
            return opponent;
        }

        // The heroes of a defence layout: (hero id, gid, x, y) groups of the player's heroes.
        private static List<PBViewHero> DefenceHeroes(Account player)
        {
            List<PBViewHero> heroes = new List<PBViewHero>();
            List<long> data = player.defenceLayout?.heroLayoutData ?? new List<long>();
            for (int i = 0; i + 3 < data.Count; i += 4)
            {
                PBViewHero hero = player.city.heroes.Find(h => h.id == data[i]);
                if (hero != null) heroes.Add(hero);
            }
            return heroes;
        }

        // A challenge of another named player, for ArenaPowerCost power, with heroes of the account:
        // the sent layout (left) against the opponent's defence layout (right), replayed on the
        // battle engine. The winner takes ArenaWinScore of the loser's score (a won challenge's
        // reward); it counts as the account's attack and the opponent's defence; both get the report.
        private bool ArenaFight(Account account, PBArenaPVPFightMessage.PBRequest request, PBArenaPVPFightMessage.PBResponse response, PBCommonResponse common)
        {
            Account opponent;
            if (!accountsById.TryGetValue(request.oppId, out opponent) || opponent == account || !opponent.city.userInfo.isSetName) return Fail(common, ErrorNoOpponent);
            if (account.city.power < ArenaPowerCost) return Fail(common, ErrorNotEnoughPower);
            LoadBattleTables();
            ArmyInfo left = LayoutArmy(account, request.layout);
            if (left == null) return Fail(common, ErrorBadLayout);
            ArmyInfo right = LayoutArmy(opponent, opponent.defenceLayout ?? new PBViewLayout()) ?? new ArmyInfo((int)opponent.city.wallHp, null, new int[0]);
            // Each side's power as the result screen shows it (the report shows these).
            PlaybackData playback = new PlaybackData { configVersionId = conf.version, randomSeed = random.Next(), mode = (int)BattleMode.PVP, leftPowerRank = PowerRankManager.Instance.Compute(left), rightPowerRank = PowerRankManager.Instance.Compute(right) };
            playback.leftArmyData.AddRange(PlaybackElem.ToInts(left.GetData()));
            playback.rightArmyData.AddRange(PlaybackElem.ToInts(right.GetData()));
            PBBattleSummaryMessage summary = Replay(playback);

            account.city.power -= ArenaPowerCost;
            Account winner = summary.leftWin ? account : opponent, loser = summary.leftWin ? opponent : account;
            ArenaRanking();
            int taken = Math.Min(ArenaWinScore, loser.city.arena.score);
            winner.city.arena.score += ArenaWinScore;
            loser.city.arena.score -= taken;
            account.city.arena.attackNum++;
            opponent.city.arena.defenceNum++;
            ArenaRanking();
            BattleReport(account, opponent, playback, summary);

            response.playback = playback;
            response.summary = summary;
            if (summary.leftWin) response.reward.Add(new PBViewReward { type = ArenaScoreType, count = ArenaWinScore });
            response.oppName = opponent.city.userInfo.name;
            response.opps.AddRange(ArenaRanking().Select(Opponent));
            common.city = new PBViewUser { power = account.city.power, arena = account.city.arena };
            return true;
        }

        // The army of a layout of the player's heroes (hero id, gid, x, y) and soldiers (type, x, y)
        // at the levels the player has them, behind the player's wall; null when a hero is not the
        // player's.
        private static ArmyInfo LayoutArmy(Account player, PBViewLayout layout)
        {
            if (layout == null) return null;
            ArmyInfo army = new ArmyInfo((int)player.city.wallHp, null, new int[0]);
            for (int i = 0; i + 3 < layout.heroLayoutData.Count; i += 4)
            {
                PBViewHero hero = player.city.heroes.Find(h => h.id == layout.heroLayoutData[i] && h.gid == layout.heroLayoutData[i + 1]);
                if (hero == null) return null;
                HeroInfo info = new HeroInfo(hero.gid, hero.level, hero.star, (int)layout.heroLayoutData[i + 2], (int)layout.heroLayoutData[i + 3]);
                // Its skills as (gid, level) pairs, those it has (DataSysBattleList.CreateHeroInfoByViewData).
                List<int> skills = new List<int>();
                foreach (int[] skill in new[] { new[] { hero.skill1Gid, hero.skill1Level }, new[] { hero.skill2Gid, hero.skill2Level }, new[] { hero.skill3Gid, hero.skill3Level }, new[] { hero.skill4Gid, hero.skill4Level } })
                {
                    if (skill[0] != 0 && skill[1] != -1) skills.AddRange(skill);
                }
                info.heroSkillInfo = skills.ToArray();
                army.AddWarrior(info);
            }
            for (int i = 0; i + 2 < layout.warriorLayoutData.Count; i += 3)
            {
                int type = layout.warriorLayoutData[i];
                int level = player.city.army?.soldierLevel.Find(l => l.type == type)?.level ?? 0;
                army.AddWarrior(WarriorInfo.Create(type, level, 0, layout.warriorLayoutData[i + 1], layout.warriorLayoutData[i + 2]));
            }
            return army;
        }
    }
}
