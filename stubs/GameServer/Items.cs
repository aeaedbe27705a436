// Stand-in for the game server (not the real one): the bag's items (use, sell, sort) and the shops
// (buying with mojo, the mystery shop's refresh and exchange for altar points, the arena shop's
// exchange for arena score), checked against the account and the config as the client's own
// screens check them.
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
        public const int ErrorNoSuchItem = 90;
        public const int ErrorNotEnoughItems = 91;
        public const int ErrorCannotUse = 92;
        public const int ErrorNoHeroToFeed = 93;
        public const int ErrorNoSuchGoods = 94;
        public const int ErrorSoldOut = 95;
        public const int ErrorNotEnoughAltarPoints = 96;
        public const int ErrorNotEnoughScore = 97;

        // The item types whose use the bag knows (BagFrame.BagUseItem): stamina (sp), power, gold,
        // mojo, and exp for a hero (the hero list's use).
        private const int ItemStamina = 1, ItemPower = 2, ItemGold = 3, ItemMojo = 4, ItemHeroExp = 14;

        partial void AddItemHandlers()
        {
            accountHandlers["itemUse"] = (account, req, resp, common) => UseItem(account, (PBItemUseMessage.PBRequest)req, common);
            accountHandlers["itemSell"] = (account, req, resp, common) => SellItem(account, (PBItemSellMessage.PBRequest)req, common);
            accountHandlers["resortBag"] = (account, req, resp, common) => ResortBag(account, (PBResortBagMessage.PBRequest)req, common);
            accountHandlers["itemBuy"] = (account, req, resp, common) => BuyItem(account, (PBItemBuyMessage.PBRequest)req, common);
            accountHandlers["mysteryRefresh"] = (account, req, resp, common) => MysteryRefresh(account, common);
            accountHandlers["mysteryExchange"] = (account, req, resp, common) => MysteryExchange(account, ((PBMysteryExchangeMessage.PBRequest)req).gid, common);
            accountHandlers["arenaShopExchange"] = (account, req, resp, common) => ArenaShopExchange(account, ((PBArenaShopExchangeMessage.PBRequest)req).gid, common);
        }

        // Uses count items of a stack: its config's effect times count on the city's counters, or
        // its exp on the target hero (levelled as DataSysWarrior.AddHeroExp does).
        private bool UseItem(Account account, PBItemUseMessage.PBRequest request, PBCommonResponse common)
        {
            PBViewItem item = account.city.items.Find(i => i.id == request.id);
            PBItemConf row = item == null ? null : ItemConf(item.gid);
            if (row == null) return Fail(common, ErrorNoSuchItem);
            if (request.count < 1 || item.count < request.count) return Fail(common, ErrorNotEnoughItems);
            if (!row.canUse) return Fail(common, ErrorCannotUse);
            PBViewUser city = account.city;
            common.update = new PBViewUpdate();
            switch (row.type)
            {
                case ItemStamina: city.stamina += Number(row.sp) * request.count; break;
                case ItemPower: city.power += Number(row.power) * request.count; break;
                case ItemGold: city.gold += row.gold * request.count; break;
                case ItemMojo: city.mojo += Number(row.mojo) * request.count; break;
                case ItemHeroExp:
                    PBViewHero hero = city.heroes.Find(h => h.id == request.targetId);
                    if (hero == null) return Fail(common, ErrorNoHeroToFeed);
                    AddHeroExp(hero, row.exp * request.count);
                    common.update.heroes.Add(hero);
                    break;
                default: return Fail(common, ErrorCannotUse);
            }
            TakeItems(account, item, request.count, common);
            ItemCounters(account, common);
            return true;
        }

        // Sells count items of a stack for the gold of its config's sell price.
        private bool SellItem(Account account, PBItemSellMessage.PBRequest request, PBCommonResponse common)
        {
            PBViewItem item = account.city.items.Find(i => i.id == request.id);
            PBItemConf row = item == null ? null : ItemConf(item.gid);
            if (row == null) return Fail(common, ErrorNoSuchItem);
            if (request.count < 1 || item.count < request.count) return Fail(common, ErrorNotEnoughItems);
            account.city.gold += row.sellPrice.Where(p => p.type == (int)LittleEmpire2.GameLogic.CurrencyType.Gold).Sum(p => p.count) * request.count;
            common.update = new PBViewUpdate();
            TakeItems(account, item, request.count, common);
            ItemCounters(account, common);
            return true;
        }

        // The bag's stacks get their show order by gid, ascending for category 1 and descending
        // otherwise (the bag shows the larger order first among stacks of one item).
        private bool ResortBag(Account account, PBResortBagMessage.PBRequest request, PBCommonResponse common)
        {
            List<PBViewItem> items = account.city.items.Where(i => i.active == 0).OrderBy(i => i.gid).ThenBy(i => i.id).ToList();
            if ((int)request.category != 1) items.Reverse();
            for (int i = 0; i < items.Count; i++) items[i].order = items.Count - i;
            common.city = new PBViewUser { hasItems = true };
            common.city.items.AddRange(account.city.items);
            return true;
        }

        // Buys count of a store row's goods (an item) for mojo: the item's buy price plus the row's
        // addPrice for each buy of the day (DataSysShop.CalMultiShopItemMojo), within the row's daily
        // quantity or the shop's most at once.
        private bool BuyItem(Account account, PBItemBuyMessage.PBRequest request, PBCommonResponse common)
        {
            PBStoreConf row = conf.storeItems.Find(s => s.itemGid == request.gid && s.goodsLevel == request.level);
            PBItemConf item = row == null ? null : ItemConf(row.itemGid);
            if (item == null || request.count < 1) return Fail(common, ErrorNoSuchGoods);
            PBViewUserBuyRecord record = BuyRecord(account, row.itemGid);
            int most = row.dailyQuantity == 0 ? conf.globalConf.shopMaxBuyCount : row.dailyQuantity - record.dailyCount;
            if (request.count > most) return Fail(common, ErrorSoldOut);
            int n = request.count;
            int cost = (int)Math.Ceiling(1.0f * n * (item.buyPrice + row.addPrice) + 1.0f * (n * (n + 2 * record.dailyCount - 1)) * row.addPrice / 2.0f);
            if (account.city.mojo < cost) return Fail(common, ErrorNotEnoughMojo);
            account.city.mojo -= cost;
            record.dailyCount += n;
            record.totalCount += n;
            // Gold that is not kept in the bag (ShopFrame.DealInsufficientGold's purchase, whose gold
            // the client shows as received) is paid out at once.
            if (item.type == ItemGold && !item.canUse) account.city.gold += item.gold * n;
            else AddItems(account, row.itemGid, n, common);
            ItemCounters(account, common);
            common.city.buyRecord.AddRange(account.city.buyRecord);
            return true;
        }

        // A refresh takes a free refresh, else one refresh item (the global mysteryItemGid), else the
        // global mysteryMojoCount in mojo; the mystery rows can then be exchanged again.
        private bool MysteryRefresh(Account account, PBCommonResponse common)
        {
            PBViewUser city = account.city;
            PBViewItem refreshItem = city.items.Find(i => i.gid == conf.globalConf.mysteryItemGid && conf.globalConf.mysteryItemGid != 0 && i.count > 0);
            common.update = new PBViewUpdate();
            if (city.mysteryItem.refreshCount > 0)
            {
                city.mysteryItem.refreshCount--;
            }
            else if (refreshItem != null)
            {
                TakeItems(account, refreshItem, 1, common);
            }
            else
            {
                if (city.mojo < conf.globalConf.mysteryMojoCount) return Fail(common, ErrorNotEnoughMojo);
                city.mojo -= conf.globalConf.mysteryMojoCount;
            }
            foreach (PBViewUserBuyRecord record in city.buyRecord.Where(r => conf.mysteryShopConfs.Any(m => m.gid == r.gid)))
            {
                record.dailyCount = 0;
            }
            ItemCounters(account, common);
            common.city.mysteryItem = new PBViewUserMysteryItem { refreshCount = city.mysteryItem.refreshCount };
            common.city.buyRecord.AddRange(city.buyRecord);
            return true;
        }

        // A mystery row, once until the next refresh, for its altar points (MysteryShopItem's check).
        private bool MysteryExchange(Account account, int gid, PBCommonResponse common)
        {
            PBMysteryShopConf row = conf.mysteryShopConfs.Find(m => m.gid == gid);
            if (row == null || ItemConf(row.itemGid) == null) return Fail(common, ErrorNoSuchGoods);
            PBViewUserBuyRecord record = BuyRecord(account, gid);
            if (record.dailyCount > 0) return Fail(common, ErrorSoldOut);
            if (account.city.altar.sacrificePoint < row.altarCount) return Fail(common, ErrorNotEnoughAltarPoints);
            account.city.altar.sacrificePoint -= row.altarCount;
            record.dailyCount++;
            record.totalCount++;
            AddItems(account, row.itemGid, row.itemCount, common);
            ItemCounters(account, common);
            common.city.altar = new PBViewUserAltar { sacrificePoint = account.city.altar.sacrificePoint };
            common.city.buyRecord.AddRange(account.city.buyRecord);
            return true;
        }

        // An arena shop row for its arena score, from its user level on, within its total or daily
        // quantity (BattleShopItem's checks).
        private bool ArenaShopExchange(Account account, int gid, PBCommonResponse common)
        {
            PBArenaShopConf row = conf.arenaShopConfs.Find(a => a.gid == gid);
            if (row == null || ItemConf(row.itemGid) == null) return Fail(common, ErrorNoSuchGoods);
            if (account.city.level < row.userLevel) return Fail(common, ErrorLevelTooLow);
            PBViewUserBuyRecord record = BuyRecord(account, gid);
            if ((row.totalQuantity > 0 && record.totalCount >= row.totalQuantity) || (row.totalQuantity == 0 && row.dailyQuantity > 0 && record.dailyCount >= row.dailyQuantity)) return Fail(common, ErrorSoldOut);
            if (account.city.arena.score < row.scoreCount) return Fail(common, ErrorNotEnoughScore);
            account.city.arena.score -= row.scoreCount;
            record.dailyCount++;
            record.totalCount++;
            AddItems(account, row.itemGid, row.itemCount, common);
            ItemCounters(account, common);
            common.city.arena = account.city.arena;
            common.city.buyRecord.AddRange(account.city.buyRecord);
            return true;
        }

        // Takes count from a stack: the stack is updated, or deleted once empty.
        private static void TakeItems(Account account, PBViewItem item, int count, PBCommonResponse common)
        {
            item.count -= count;
            if (item.count > 0)
            {
                common.update.items.Add(item);
                return;
            }
            account.city.items.Remove(item);
            if (common.delete == null) common.delete = new PBViewDelete();
            common.delete.items.Add(item);
        }

        // Adds count of an item to the account's stack of it (updated), or as a new stack (created).
        private void AddItems(Account account, int gid, int count, PBCommonResponse common)
        {
            PBViewItem item = account.city.items.Find(i => i.gid == gid && i.active == 0);
            if (item != null)
            {
                item.count += count;
                if (common.update == null) common.update = new PBViewUpdate();
                common.update.items.Add(item);
                return;
            }
            item = new PBViewItem { id = nextId++, gid = gid, count = count };
            account.city.items.Add(item);
            account.city.hasItems = true;
            common.create = new PBViewCreate();
            common.create.items.Add(item);
        }

        // The account's buy record of a goods gid, made when there is none.
        private static PBViewUserBuyRecord BuyRecord(Account account, int gid)
        {
            PBViewUserBuyRecord record = account.city.buyRecord.Find(r => r.gid == gid);
            if (record == null) account.city.buyRecord.Add(record = new PBViewUserBuyRecord { gid = gid });
            return record;
        }

        // Exp for a hero, levelling it while the exp covers its level's share of the hero level
        // rows' running xp, up to its config's maxLevel or the last row; the top level keeps a full bar.
        private void AddHeroExp(PBViewHero hero, int exp)
        {
            PBWarriorConf row = conf.warriorConf.Find(w => w.gid == hero.gid && w.hero != null && w.hero.upgrade == hero.star);
            Func<bool> atMax = () => (row != null && hero.level >= row.hero.maxLevel) || !conf.heroLevelConf.Any(l => l.level == hero.level + 1);
            hero.xp += exp;
            int need = HeroExpOfLevel(hero.level);
            while (need > 0 && hero.xp >= need && !atMax())
            {
                hero.xp -= need;
                hero.level++;
                need = HeroExpOfLevel(hero.level);
            }
            if (atMax() && hero.xp > need) hero.xp = need;
        }

        private int HeroExpOfLevel(int level)
        {
            PBHeroLevelConf row = conf.heroLevelConf.Find(l => l.level == level);
            PBHeroLevelConf before = conf.heroLevelConf.Find(l => l.level == level - 1);
            return row == null ? 0 : (int)(before == null ? row.xp : row.xp - before.xp);
        }

        private static void ItemCounters(Account account, PBCommonResponse common)
        {
            Counters(account, common);
            common.city.power = account.city.power;
            common.city.stamina = account.city.stamina;
        }

        private PBItemConf ItemConf(int gid) => conf.items.Find(i => i.gid == gid);

        // An item config's number kept as text (sp, power, mojo).
        private static int Number(string text)
        {
            int value;
            return int.TryParse(text, out value) ? value : 0;
        }
    }
}
