// Stand-in for the game server (not the real one): equipment, gems and artifacts (bought in the shop,
// worn and taken off by heroes, enhanced, gems combined and set), artifact fragments looted from other
// players and combined, equipment fragments combined, checked against the account and the config as the client's own screens check
// them.
using System;
using System.Collections.Generic;
using System.Linq;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.rpc;
using com.zenmera.highlordserver.proto.view;
using VALRORIO;
using VALRORIO.Data;

namespace GameServerStandIn
{
    public partial class GameServer
    {
        public const int ErrorNoSuchEquip = 140;
        public const int ErrorWrongSlot = 141;
        public const int ErrorSlotEmpty = 142;
        public const int ErrorEquipAtMaxLevel = 143;
        public const int ErrorNoSuchGem = 144;
        public const int ErrorNotEnoughGems = 145;
        public const int ErrorGemAtMaxLevel = 146;
        public const int ErrorNoSuchSocket = 147;
        public const int ErrorSameGemSet = 148;
        public const int ErrorNoSuchArtifact = 149;
        public const int ErrorArtifactAtMaxLevel = 150;
        public const int ErrorMaterialWorn = 151;
        public const int ErrorNoSuchFragment = 152;
        public const int ErrorNotEnoughFragments = 153;
        public const int ErrorNotEnoughEquipFragments = 154;

        partial void AddEquipmentHandlers()
        {
            // The shop's rows of equipment and gems (DataSysShop.GetItemPriceByGid prices
            // them by their own config); the other rows are the bag items' purchase (Items.cs).
            Func<Account, object, object, PBCommonResponse, bool> buyItem = accountHandlers["itemBuy"];
            accountHandlers["itemBuy"] = (account, req, resp, common) => IsEquipGid(((PBItemBuyMessage.PBRequest)req).gid) || IsGemGid(((PBItemBuyMessage.PBRequest)req).gid) ? BuyEquip(account, (PBItemBuyMessage.PBRequest)req, common) : buyItem(account, req, resp, common);
            accountHandlers["equipHero"] = (account, req, resp, common) => EquipHero(account, (PBEquipHeroMessage.PBRequest)req, common);
            accountHandlers["unEquipHero"] = (account, req, resp, common) => UnEquipHero(account, (PBUnEquipHeroMessage.PBRequest)req, common);
            accountHandlers["equipEnhance"] = (account, req, resp, common) => EnhanceEquip(account, (PBEquipEnhanceMessage.PBRequest)req, common);
            accountHandlers["gemSynthesis"] = (account, req, resp, common) => CombineGems(account, (PBGemSynthesisMessage.PBRequest)req, common);
            accountHandlers["gemInlay"] = (account, req, resp, common) => InlayGem(account, (PBGemInlayMessage.PBRequest)req, common);
            accountHandlers["artifactEnhance"] = (account, req, resp, common) => EnhanceArtifact(account, (PBArtifactEnhanceMessage.PBRequest)req, common);
            accountHandlers["arenaGrabFindOpps"] = (account, req, resp, common) => LootOpponents(account, ((PBArenaGrabFindOppsMessage.PBRequest)req).fragment, (PBArenaGrabFindOppsMessage.PBResponse)resp, common);
            accountHandlers["arenaGrabFight"] = (account, req, resp, common) => LootFight(account, (PBArenaGrabFightMessage.PBRequest)req, (PBArenaGrabFightMessage.PBResponse)resp, common);
            accountHandlers["synthesisArtifact"] = (account, req, resp, common) => CombineArtifact(account, ((PBSynthesisArtifactMessage.PBRequest)req).gid, common);
            accountHandlers["synthesisEquip"] = (account, req, resp, common) => CombineEquip(account, ((PBSynthesisEquipMessage.PBRequest)req).gid, common);
            accountHandlers["gemUnInlay"] = (account, req, resp, common) => UnInlayGem(account, (PBGemUnInlayMessage.PBRequest)req, common);
        }

        private static bool IsEquipGid(int gid) => gid / 1000000 == 30;

        private static bool IsGemGid(int gid) => gid / 1000000 == 55;

        // count of a store row's equipment or gems for mojo: the config's buyPrice (a
        // gem's of the row's level) plus the row's addPrice for each buy of the day
        // (DataSysShop.GetItemPriceByGid, CalMultiShopItemMojo); each piece of equipment
        // a new one at level 0, the gems added to the stack of their level.
        private bool BuyEquip(Account account, PBItemBuyMessage.PBRequest request, PBCommonResponse common)
        {
            PBStoreConf row = conf.storeItems.Find(s => s.itemGid == request.gid && s.goodsLevel == request.level);
            PBEquipConf equip = row == null ? null : conf.equipConf.Find(e => e.gid == row.itemGid);
            PBGemConf gem = row == null ? null : conf.gemConf.Find(g => g.gid == row.itemGid && row.goodsLevel < g.levels.Count);
            if ((equip == null && gem == null) || request.count < 1) return Fail(common, ErrorNoSuchGoods);
            int price = equip != null ? equip.buyPrice : gem.levels[row.goodsLevel].buyPrice;
            PBViewUserBuyRecord record = BuyRecord(account, row.itemGid);
            int most = row.dailyQuantity == 0 ? conf.globalConf.shopMaxBuyCount : row.dailyQuantity - record.dailyCount;
            if (request.count > most) return Fail(common, ErrorSoldOut);
            int n = request.count;
            int cost = (int)Math.Ceiling(1.0f * n * (price + row.addPrice) + 1.0f * (n * (n + 2 * record.dailyCount - 1)) * row.addPrice / 2.0f);
            if (account.city.mojo < cost) return Fail(common, ErrorNotEnoughMojo);
            account.city.mojo -= cost;
            record.dailyCount += n;
            record.totalCount += n;
            common.create = new PBViewCreate();
            for (int i = 0; equip != null && i < n; i++)
            {
                PBViewEquip piece = NewEquip(equip);
                account.city.equips.Add(piece);
                common.create.equips.Add(piece);
                account.city.hasEquips = true;
            }
            if (gem != null) AddGems(account, gem.gid, row.goodsLevel, n, common);
            Counters(account, common);
            common.city.buyRecord.AddRange(account.city.buyRecord);
            return true;
        }

        // A new piece of equipment at level 0, its config's gemSlot slots empty (0) and the others
        // shut (-1), as EquipChooseItem.RefreshSlot shows them.
        private PBViewEquip NewEquip(PBEquipConf row)
        {
            PBViewEquip equip = new PBViewEquip { id = nextId++, gid = row.gid };
            equip.slot0Gid = row.gemSlot > 0 ? 0 : -1;
            equip.slot1Gid = row.gemSlot > 1 ? 0 : -1;
            equip.slot2Gid = row.gemSlot > 2 ? 0 : -1;
            equip.slot3Gid = row.gemSlot > 3 ? 0 : -1;
            return equip;
        }

        // The hero's equipment id at a position (HeroToBattleFrame.clickedEquipType: 1 weapon,
        // 2 armor, 3 helmet, 4 and 5 the two ornaments) and the config type that fits it
        // (DataSysItem.ReBuildBagList's lists).
        private static readonly int[] SlotTypes = { 0, 1, 2, 3, 4, 4 };

        // The artifact's position (ArtifactListItem.ArtifactEquipPosition).
        private const int ArtifactPosition = 6;

        private static long SlotOf(PBViewHero hero, int position)
        {
            switch (position)
            {
                case 1: return hero.weaponId;
                case 2: return hero.clothId;
                case 3: return hero.armetId;
                case 4: return hero.decorationLeftId;
                case 5: return hero.decorationRightId;
                default: return 0;
            }
        }

        private static void SetSlot(PBViewHero hero, int position, long id)
        {
            switch (position)
            {
                case 1: hero.weaponId = id; break;
                case 2: hero.clothId = id; break;
                case 3: hero.armetId = id; break;
                case 4: hero.decorationLeftId = id; break;
                case 5: hero.decorationRightId = id; break;
            }
        }

        // A piece of the account's equipment goes to the hero's slot of its type; the piece worn
        // there comes off, and a hero who wore the piece elsewhere loses it.
        private bool EquipHero(Account account, PBEquipHeroMessage.PBRequest request, PBCommonResponse common)
        {
            PBViewHero hero = account.city.heroes.Find(h => h.id == request.heroId);
            if (hero == null) return Fail(common, ErrorNoSuchHero);
            if (request.position == ArtifactPosition) return WearArtifact(account, hero, request.itemId, common);
            PBViewEquip equip = account.city.equips.Find(e => e.id == request.itemId);
            PBEquipConf row = equip == null ? null : conf.equipConf.Find(e => e.gid == equip.gid);
            if (row == null) return Fail(common, ErrorNoSuchEquip);
            if (request.position < 1 || request.position >= SlotTypes.Length || SlotTypes[request.position] != row.type) return Fail(common, ErrorWrongSlot);
            common.update = new PBViewUpdate();
            PBViewHero wearer = account.city.heroes.Find(h => h.id == equip.heroId);
            if (wearer != null)
            {
                for (int position = 1; position < SlotTypes.Length; position++)
                {
                    if (SlotOf(wearer, position) == equip.id) SetSlot(wearer, position, 0);
                }
                if (wearer != hero) common.update.heroes.Add(wearer);
            }
            PBViewEquip worn = account.city.equips.Find(e => e.id == SlotOf(hero, request.position) && e != equip);
            if (worn != null)
            {
                worn.heroId = 0;
                common.update.equips.Add(worn);
            }
            SetSlot(hero, request.position, equip.id);
            equip.heroId = hero.id;
            common.update.heroes.Add(hero);
            common.update.equips.Add(equip);
            return true;
        }

        // What the hero wears at the position comes off.
        private bool UnEquipHero(Account account, PBUnEquipHeroMessage.PBRequest request, PBCommonResponse common)
        {
            PBViewHero hero = account.city.heroes.Find(h => h.id == request.heroId);
            if (hero == null) return Fail(common, ErrorNoSuchHero);
            if (request.position == ArtifactPosition)
            {
                PBViewHeroArtifact artifact = account.city.artifacts.Find(a => a.id == hero.artifactId && a.id != 0);
                if (artifact == null) return Fail(common, ErrorSlotEmpty);
                hero.artifactId = 0;
                artifact.heroId = 0;
                common.update = new PBViewUpdate();
                common.update.heroes.Add(hero);
                common.update.artfacts.Add(artifact);
                return true;
            }
            PBViewEquip worn = account.city.equips.Find(e => e.id == SlotOf(hero, request.position) && e.id != 0);
            if (worn == null) return Fail(common, ErrorSlotEmpty);
            SetSlot(hero, request.position, 0);
            worn.heroId = 0;
            common.update = new PBViewUpdate();
            common.update.heroes.Add(hero);
            common.update.equips.Add(worn);
            return true;
        }

        // A piece of equipment raised to the asked level, up to the player's level
        // (EquipUpgradeController's cap), paying each level's enhanceGold of the row for its type,
        // quality and level.
        private bool EnhanceEquip(Account account, PBEquipEnhanceMessage.PBRequest request, PBCommonResponse common)
        {
            PBViewEquip equip = account.city.equips.Find(e => e.id == request.id);
            PBEquipConf row = equip == null ? null : conf.equipConf.Find(e => e.gid == equip.gid);
            if (row == null || request.level <= equip.level) return Fail(common, ErrorNoSuchEquip);
            if (request.level > account.city.level) return Fail(common, ErrorEquipAtMaxLevel);
            int cost = 0;
            for (int level = equip.level; level < request.level; level++)
            {
                PBEquipEnhanceConf step = conf.equipEnhanceConfs.Find(e => e.equipType == row.type && e.equipQuality == row.quality && e.equipLevel == level);
                if (step == null) return Fail(common, ErrorEquipAtMaxLevel);
                cost += step.enhanceGold;
            }
            if (account.city.gold < cost) return Fail(common, ErrorNotEnoughGold);
            account.city.gold -= cost;
            equip.level = request.level;
            common.update = new PBViewUpdate();
            common.update.equips.Add(equip);
            Counters(account, common);
            return true;
        }

        // Gems of one kind and level combined by the level's fusionCount into gems of the next level,
        // for the level's fusionCost in gold each (GemSynthesisController's checks). The client sends
        // the gem's gid as level, its level as type and the gems used as gid (GemFrame.SendGemSynthesisMsg).
        private bool CombineGems(Account account, PBGemSynthesisMessage.PBRequest request, PBCommonResponse common)
        {
            int gid = request.level, level = request.type, used = request.gid;
            PBGemConf row = conf.gemConf.Find(g => g.gid == gid);
            PBViewGem stack = account.city.gem.Find(g => g.gid == gid && g.level == level);
            if (row == null || stack == null || level >= row.levels.Count) return Fail(common, ErrorNoSuchGem);
            if (level + 1 >= row.levels.Count) return Fail(common, ErrorGemAtMaxLevel);
            PBGemLevelConf from = row.levels[level];
            int made = used / from.fusionCount;
            if (made < 1 || stack.count < made * from.fusionCount) return Fail(common, ErrorNotEnoughGems);
            if (account.city.level < from.userLevel) return Fail(common, ErrorLevelTooLow);
            int cost = made * from.fusionCost.Where(c => c.type == (int)LittleEmpire2.GameLogic.CurrencyType.Gold).Sum(c => c.count);
            if (account.city.gold < cost) return Fail(common, ErrorNotEnoughGold);
            account.city.gold -= cost;
            common.update = new PBViewUpdate();
            TakeGems(account, stack, made * from.fusionCount, common);
            AddGems(account, gid, level + 1, made, common);
            Counters(account, common);
            return true;
        }

        // A gem of the bag set into an open socket of a piece of equipment (its config's gemSlot
        // sockets, one gem of a kind a piece: GemChooseFrameWrapper.ChooseGem); the gem set there
        // before goes back to the bag.
        private bool InlayGem(Account account, PBGemInlayMessage.PBRequest request, PBCommonResponse common)
        {
            PBViewEquip equip = account.city.equips.Find(e => e.id == request.equipId);
            if (equip == null) return Fail(common, ErrorNoSuchEquip);
            PBViewGem gem = account.city.gem.Find(g => g.id == request.gemId && g.count > 0);
            if (gem == null) return Fail(common, ErrorNoSuchGem);
            int[] socket = Socket(equip, request.slot);
            if (socket == null || socket[0] < 0) return Fail(common, ErrorNoSuchSocket);
            for (int slot = 0; slot < 4; slot++)
            {
                if (slot != request.slot && Socket(equip, slot)[0] == gem.gid) return Fail(common, ErrorSameGemSet);
            }
            common.update = new PBViewUpdate();
            if (socket[0] > 0) AddGems(account, socket[0], socket[1], 1, common);
            TakeGems(account, gem, 1, common);
            SetSocket(equip, request.slot, gem.gid, gem.level);
            common.update.equips.Add(equip);
            return true;
        }

        // The gem of a socket goes back to the bag.
        private bool UnInlayGem(Account account, PBGemUnInlayMessage.PBRequest request, PBCommonResponse common)
        {
            PBViewEquip equip = account.city.equips.Find(e => e.id == request.equipId);
            if (equip == null) return Fail(common, ErrorNoSuchEquip);
            int[] socket = Socket(equip, request.slot);
            if (socket == null || socket[0] <= 0) return Fail(common, ErrorNoSuchSocket);
            common.update = new PBViewUpdate();
            AddGems(account, socket[0], socket[1], 1, common);
            SetSocket(equip, request.slot, 0, 0);
            common.update.equips.Add(equip);
            return true;
        }

        // A socket's gem gid (-1 shut, 0 empty) and level, or null for no such socket.
        private static int[] Socket(PBViewEquip equip, int slot)
        {
            switch (slot)
            {
                case 0: return new[] { equip.slot0Gid, equip.slot0Level };
                case 1: return new[] { equip.slot1Gid, equip.slot1Level };
                case 2: return new[] { equip.slot2Gid, equip.slot2Level };
                case 3: return new[] { equip.slot3Gid, equip.slot3Level };
                default: return null;
            }
        }

        private static void SetSocket(PBViewEquip equip, int slot, int gid, int level)
        {
            switch (slot)
            {
                case 0: equip.slot0Gid = gid; equip.slot0Level = level; break;
                case 1: equip.slot1Gid = gid; equip.slot1Level = level; break;
                case 2: equip.slot2Gid = gid; equip.slot2Level = level; break;
                case 3: equip.slot3Gid = gid; equip.slot3Level = level; break;
            }
        }

        // Adds count gems to the account's stack of that kind and level (updated), or as a new stack
        // (created).
        private void AddGems(Account account, int gid, int level, int count, PBCommonResponse common)
        {
            PBViewGem stack = account.city.gem.Find(g => g.gid == gid && g.level == level);
            if (stack != null)
            {
                stack.count += count;
                if (common.update == null) common.update = new PBViewUpdate();
                common.update.gems.Add(stack);
                return;
            }
            stack = new PBViewGem { id = nextId++, gid = gid, level = level, count = count };
            account.city.gem.Add(stack);
            account.city.hasGems = true;
            if (common.create == null) common.create = new PBViewCreate();
            common.create.gems.Add(stack);
        }

        // Takes count from a stack of gems: updated, or deleted once empty.
        private static void TakeGems(Account account, PBViewGem stack, int count, PBCommonResponse common)
        {
            stack.count -= count;
            if (stack.count > 0)
            {
                common.update.gems.Add(stack);
                return;
            }
            account.city.gem.Remove(stack);
            if (common.delete == null) common.delete = new PBViewDelete();
            common.delete.gems.Add(stack);
        }

        // A new artifact of the account at level 0 (created).
        private PBViewHeroArtifact AddArtifact(Account account, int gid, PBCommonResponse common)
        {
            PBViewHeroArtifact artifact = new PBViewHeroArtifact { id = nextId++, gid = gid, userId = account.city.userInfo.id };
            account.city.artifacts.Add(artifact);
            account.city.hasArtifact = true;
            if (common.create == null) common.create = new PBViewCreate();
            common.create.artfacts.Add(artifact);
            return artifact;
        }

        // An artifact of the account to the hero; the one the hero wore comes off, and a hero who
        // wore this one loses it.
        private bool WearArtifact(Account account, PBViewHero hero, long id, PBCommonResponse common)
        {
            PBViewHeroArtifact artifact = account.city.artifacts.Find(a => a.id == id);
            if (artifact == null) return Fail(common, ErrorNoSuchEquip);
            common.update = new PBViewUpdate();
            PBViewHero wearer = account.city.heroes.Find(h => h.id == artifact.heroId && h != hero);
            if (wearer != null)
            {
                wearer.artifactId = 0;
                common.update.heroes.Add(wearer);
            }
            PBViewHeroArtifact worn = account.city.artifacts.Find(a => a.id == hero.artifactId && a != artifact);
            if (worn != null)
            {
                worn.heroId = 0;
                common.update.artfacts.Add(worn);
            }
            hero.artifactId = artifact.id;
            artifact.heroId = hero.id;
            common.update.heroes.Add(hero);
            common.update.artfacts.Add(artifact);
            return true;
        }

        // An artifact absorbs unworn artifacts (all the exp they hold) and unworn equipment (its
        // config's absorbFactor), which are gone; the equipment pays back its enhance row's
        // returnGold times its enhanceFactor and its gems go back to the bag
        // (ArtifactEnhanceFrameWrapper.RefreshSelected). The exp raises the level through the
        // levels' levelUpXp, up to the last level (ConfigureMgr.GetArtifactLevelConfByTotalXP).
        private bool EnhanceArtifact(Account account, PBArtifactEnhanceMessage.PBRequest request, PBCommonResponse common)
        {
            PBViewHeroArtifact target = account.city.artifacts.Find(a => a.id == request.enhanceId);
            PBArtifactConf row = target == null ? null : conf.artifacts.Find(a => a.gid == target.gid);
            if (row == null) return Fail(common, ErrorNoSuchArtifact);
            if (target.level >= row.levelConfMap.Count - 1) return Fail(common, ErrorArtifactAtMaxLevel);
            List<PBViewHeroArtifact> artifacts = request.artifacts.Distinct().Select(id => account.city.artifacts.Find(a => a.id == id && a != target)).ToList();
            List<PBViewEquip> equips = request.equips.Distinct().Select(id => account.city.equips.Find(e => e.id == id)).ToList();
            if (artifacts.Contains(null) || equips.Contains(null) || artifacts.Count + equips.Count == 0) return Fail(common, ErrorNoSuchEquip);
            if (artifacts.Any(a => a.heroId != 0) || equips.Any(e => e.heroId != 0)) return Fail(common, ErrorMaterialWorn);
            int exp = ArtifactExp(target);
            common.update = new PBViewUpdate();
            common.delete = new PBViewDelete();
            foreach (PBViewHeroArtifact artifact in artifacts)
            {
                exp += ArtifactExp(artifact);
                account.city.artifacts.Remove(artifact);
                common.delete.artfacts.Add(artifact);
            }
            foreach (PBViewEquip equip in equips)
            {
                PBEquipConf equipRow = conf.equipConf.Find(e => e.gid == equip.gid);
                PBEquipEnhanceConf enhance = equipRow == null ? null : conf.equipEnhanceConfs.Find(e => e.equipType == equipRow.type && e.equipQuality == equipRow.quality && e.equipLevel == equip.level);
                exp += equipRow == null ? 0 : equipRow.absorbFactor;
                if (enhance != null) account.city.gold += (int)(enhance.returnGold * equipRow.enhanceFactor);
                for (int slot = 0; slot < 4; slot++)
                {
                    int[] socket = Socket(equip, slot);
                    if (socket[0] > 0) AddGems(account, socket[0], socket[1], 1, common);
                }
                account.city.equips.Remove(equip);
                common.delete.equips.Add(equip);
            }
            int level = 0;
            while (level < row.levelConfMap.Count - 1 && row.levelConfMap[level].levelUpXp <= exp) level++;
            target.level = level;
            target.xp = exp - (level == 0 ? 0 : row.levelConfMap[level - 1].levelUpXp);
            common.update.artfacts.Add(target);
            Counters(account, common);
            return true;
        }

        // All the exp an artifact holds: its level's starting exp and its xp (GetAbsorbTotalXP).
        private int ArtifactExp(PBViewHeroArtifact artifact)
        {
            PBArtifactConf row = conf.artifacts.Find(a => a.gid == artifact.gid);
            return (artifact.level == 0 || row == null ? 0 : row.levelConfMap[artifact.level - 1].levelUpXp) + artifact.xp;
        }

        // The players a fragment can be looted from: the other named accounts of the arena's list
        // (Arena.cs), each with its battle line. A won fight takes the fragment (the stand-in's own
        // rule, so each is shown with the best chance).
        private bool LootOpponents(Account account, int fragment, PBArenaGrabFindOppsMessage.PBResponse response, PBCommonResponse common)
        {
            if (conf.artiFragments.Find(f => f.gid == fragment) == null) return Fail(common, ErrorNoSuchFragment);
            foreach (Account player in ArenaRanking().Where(a => a != account))
            {
                PBViewPVPOpponent opponent = Opponent(player);
                opponent.grabProb = PBViewPVPOpponent.PBGrabProb.PBGpA;
                response.opps.Add(opponent);
            }
            return true;
        }

        // A loot fight for the globalConf's grabCostPower: the sent layout against the opponent's
        // defence layout (Arena.cs), each before its wall, replayed on the battle engine; a win gives the fragment,
        // which the opponent loses when it holds one.
        private bool LootFight(Account account, PBArenaGrabFightMessage.PBRequest request, PBArenaGrabFightMessage.PBResponse response, PBCommonResponse common)
        {
            Account opponent;
            if (conf.artiFragments.Find(f => f.gid == request.fragment) == null) return Fail(common, ErrorNoSuchFragment);
            if (!accountsById.TryGetValue(request.oppId, out opponent) || opponent == account || !opponent.city.userInfo.isSetName) return Fail(common, ErrorNoOpponent);
            if (account.city.power < conf.globalConf.grabCostPower) return Fail(common, ErrorNotEnoughPower);
            ArmyInfo left = LayoutArmy(account, request.layout);
            if (left == null) return Fail(common, ErrorBadLayout);
            ArmyInfo right = LayoutArmy(opponent, opponent.defenceLayout) ?? new ArmyInfo();
            // Each side stands before its city's wall (a fighting army has a base).
            left.SetWallHp(account.city.wallHp);
            right.SetWallHp(opponent.city.wallHp);
            LoadBattleTables();
            PlaybackData playback = new PlaybackData { configVersionId = conf.version, randomSeed = random.Next(), mode = (int)BattleMode.PVP };
            playback.leftArmyData.AddRange(PlaybackElem.ToInts(left.GetData()));
            playback.rightArmyData.AddRange(PlaybackElem.ToInts(right.GetData()));
            PBBattleSummaryMessage summary = Replay(playback);
            account.city.power -= conf.globalConf.grabCostPower;
            if (summary.leftWin)
            {
                PBViewArtifactFragment theirs = opponent.city.heroArtFragments.Find(f => f.gid == request.fragment && f.count > 0);
                if (theirs != null) theirs.count--;
                AddArtifactFragment(account, request.fragment, common);
                response.reward.Add(new PBViewReward { type = request.fragment, count = 1 });
            }
            response.playback = playback;
            response.summary = summary;
            if (common.city == null) common.city = new PBViewUser();
            common.city.power = account.city.power;
            return true;
        }

        // One of each fragment of an artifact's synthesisFragments becomes the artifact
        // (ArtifactCombiner.CanSynthesis).
        private bool CombineArtifact(Account account, int gid, PBCommonResponse common)
        {
            PBArtifactConf row = conf.artifacts.Find(a => a.gid == gid);
            if (row == null) return Fail(common, ErrorNoSuchArtifact);
            List<PBViewArtifactFragment> fragments = row.synthesisFragments.Select(f => account.city.heroArtFragments.Find(h => h.gid == f && h.count > 0)).ToList();
            if (fragments.Contains(null)) return Fail(common, ErrorNotEnoughFragments);
            common.update = new PBViewUpdate();
            foreach (PBViewArtifactFragment fragment in fragments)
            {
                fragment.count--;
                common.update.fragments.Add(fragment);
            }
            AddArtifact(account, gid, common);
            return true;
        }

        // The synthesisCount of an equipment fragment become the piece of equipment it makes
        // (EquipFragmentFrameWrapper.FragmentBarClick); the fragment is updated, or deleted once none
        // is left.
        private bool CombineEquip(Account account, int gid, PBCommonResponse common)
        {
            PBEquipFragmentConf row = conf.equipFragmentConfs.Find(f => f.gid == gid);
            PBEquipConf equip = row == null ? null : conf.equipConf.Find(e => e.gid == row.equipGid);
            PBViewEquipFragment fragment = account.city.equipFragments.Find(f => f.gid == gid);
            if (equip == null || fragment == null) return Fail(common, ErrorNoSuchFragment);
            if (fragment.count < row.synthesisCount) return Fail(common, ErrorNotEnoughEquipFragments);
            fragment.count -= row.synthesisCount;
            if (fragment.count > 0) (common.update = new PBViewUpdate()).equipFragments.Add(fragment);
            else
            {
                account.city.equipFragments.Remove(fragment);
                (common.delete = new PBViewDelete()).equipFragments.Add(fragment);
            }
            PBViewEquip piece = NewEquip(equip);
            account.city.equips.Add(piece);
            account.city.hasEquips = true;
            (common.create = new PBViewCreate()).equips.Add(piece);
            return true;
        }

        // One more of a fragment: the account's fragment updated, or a new one created.
        private void AddArtifactFragment(Account account, int gid, PBCommonResponse common)
        {
            PBViewArtifactFragment fragment = account.city.heroArtFragments.Find(f => f.gid == gid);
            if (fragment != null)
            {
                fragment.count++;
                if (common.update == null) common.update = new PBViewUpdate();
                common.update.fragments.Add(fragment);
                return;
            }
            fragment = new PBViewArtifactFragment { id = nextId++, gid = gid, count = 1 };
            account.city.heroArtFragments.Add(fragment);
            account.city.hasArtifactFragment = true;
            if (common.create == null) common.create = new PBViewCreate();
            common.create.fragments.Add(fragment);
        }
    }
}
