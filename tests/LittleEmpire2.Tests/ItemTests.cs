using System.Linq;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using Xunit;
using static LittleEmpire2.Tests.BuildingTests;

namespace LittleEmpire2.Tests
{
    /// <summary>
    /// The bag, the shops and the hero list's exp items, worked as a player does, against the
    /// stand-in (a new account: 1000 gold, 100 mojo, no items; the shop sells a bag of gold for 10
    /// mojo, a power potion for 5 and an exp book for 8 plus 2 more for each one bought that day).
    /// </summary>
    [Collection("Program")]
    public class ItemTests
    {
        const int GoldBag = 50000003, Potion = 50000004, ExpBook = 50000010;

        [Fact]
        public void TheShopSellsItemsForMojoAndRefusesWhatTheMojoCannotPay()
        {
            NewPlayer();
            Buy(0, 2);
            // Each row shows what it sells.
            Assert.All(GameObject.Find("ShopUI/Scroll/Grid").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf), t => Assert.NotEqual("", t.Find("Name").GetComponent<UILabel>().text));
            Buy(2, 1);
            Assert.Equal(2, Count(GoldBag));
            Assert.Equal(1, Count(ExpBook));
            Assert.Equal(100 - 20 - 10, User().mojo);
            // A row's icon shows the item and how many the player has.
            Click(Row("ShopUI/Scroll/Grid", 0), "Icon");
            Program.RunUntil(() => GameObject.Find("ItemInteractionUI/Close") != null);
            Assert.Equal(string.Format(App.Instance.TextMgr.GetMutiText("text_191"), 2), Label("ItemInteractionUI/Num").text);
            Press("ItemInteractionUI/Close");

            // 99 potions cost more than the mojo left: the client's own message, nothing sent.
            Click(Row("ShopUI/Scroll/Grid", 1), "Buy");
            Program.RunUntil(() => GameObject.Find("ShopCountUI/Window/Max") != null);
            Press("ShopCountUI/Window/Max");
            Assert.Equal("495", Label("ShopCountUI/Window/Cost").text);
            Press("ShopCountUI/Window/Ok");
            Assert.Equal(App.Instance.TextMgr.GetMutiText("text_431"), Toast());
            Wait(1);
            Assert.Equal(0, Count(Potion));

            // The stand-in's account holds the same: logged in again, the city brings them.
            Program.ToLogin();
            Program.Sender("SendLoginRequestByLocalData");
            Program.RunUntil(() => App.Instance.GameStateMgr.CurrentState is LittleEmpire2.GameLogic.GameState.BuildingState && User().items.Count == 2);
            Assert.Equal(2, Count(GoldBag));
            Assert.Equal(1, Count(ExpBook));
            Assert.Equal(70, User().mojo);
        }

        [Fact]
        public void TheBagUsesItemsAsTheirConfigSaysAndSortsThem()
        {
            NewPlayer();
            Buy(0, 2);
            Buy(1, 1);
            OpenBag();
            Assert.Equal(2, Rows("BagUI/Scroll/Grid"));
            Click(Row("BagUI/Scroll/Grid", 1), "Icon");
            Program.RunUntil(() => GameObject.Find("ItemInteractionUI/Name") != null);
            Assert.Equal(App.Instance.TextMgr.GetMutiText("item_name_" + GoldBag), Label("ItemInteractionUI/Name").text);
            Press("ItemInteractionUI/Close");
            int gold = User().gold, power = User().power;

            // Usable items first, the larger gid first: the potion, then the bag of gold.
            Click(Row("BagUI/Scroll/Grid", 1), "Use");
            Program.RunUntil(() => User().gold == gold + 100);
            Assert.Equal(1, Count(GoldBag));
            Assert.Equal(string.Format(App.Instance.TextMgr.GetMutiText("text_529"), 100), Toast());
            Click(Row("BagUI/Scroll/Grid", 0), "Use");
            Program.RunUntil(() => Count(Potion) == 0);
            Assert.Equal(power + 10, User().power);
            Program.RunUntil(() => Rows("BagUI/Scroll/Grid") == 1);

            Press("BagUI/Sort");
            Wait(1);
            Assert.Equal(1, Rows("BagUI/Scroll/Grid"));
            Assert.Equal(App.Instance.TextMgr.GetMutiText("item_name_" + GoldBag), Row("BagUI/Scroll/Grid", 0).Find("Name").GetComponent<UILabel>().text);
        }

        [Fact]
        public void ASoldStackBringsItsSellPriceInGold()
        {
            NewPlayer();
            Buy(0, 2);
            Buy(2, 1);
            OpenBag();
            int gold = User().gold;

            // The confirm screen shows the bag's first stack; Increase steps to the next one.
            Press("BagUI/Sell");
            Program.RunUntil(() => GameObject.Find("ItemConfirmUI/Ok") != null);
            Assert.Equal("1", Label("ItemConfirmUI/Num").text);
            Press("ItemConfirmUI/Increase");
            Assert.Equal("2", Label("ItemConfirmUI/Num").text);
            Press("ItemConfirmUI/Ok");
            Program.RunUntil(() => User().gold == gold + 2 * 20);
            Assert.Equal(0, Count(GoldBag));
            Program.RunUntil(() => Rows("BagUI/Scroll/Grid") == 1);

            // And the exp book, 15 gold.
            Press("BagUI/Sell");
            Program.RunUntil(() => GameObject.Find("ItemConfirmUI/Ok") != null);
            Press("ItemConfirmUI/Ok");
            Program.RunUntil(() => User().gold == gold + 40 + 15);
            Assert.Empty(User().items);
        }

        [Fact]
        public void ExpItemsLevelAHeroFromTheHeroListAndNoneLeftIsRefused()
        {
            NewPlayer();
            Buy(2, 2);
            OpenBag();
            PBViewHero hero = User().heroes.Single();

            // The bag's exp book opens the hero list, where each tap on the hero spends one.
            Click(Row("BagUI/Scroll/Grid", 0), "Use");
            Program.RunUntil(() => GameObject.Find("HeroListUI/Scroll/Grid/HeroItem(Clone)") != null);
            Press("HeroListUI/Scroll/Grid/HeroItem(Clone)");
            Press("HeroListUI/Scroll/Grid/HeroItem(Clone)");
            Press("HeroListUI/Scroll/Grid/HeroItem(Clone)");
            Wait(1.5);
            Assert.Equal(App.Instance.TextMgr.GetMutiText("text_700"), Toast());

            // Closing the list sends the two used: 120 exp, level 0 takes 100.
            Press("HeroListUI/Close");
            Program.RunUntil(() => Count(ExpBook) == 0);
            DataSysWarrior warriors = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
            Program.RunUntil(() => User().heroes.Single(h => h.id == hero.id).level == 1);
            Assert.Equal(20, User().heroes.Single(h => h.id == hero.id).xp);
            Assert.Equal(1, warriors.GetHero(hero.id).level);
        }

        [Fact]
        public void TheMysteryShopExchangesForAltarPointsAndRefreshesForFreeThenForMojo()
        {
            NewPlayer();
            Select(-20, 4);
            Press(Menu + "ButtonFeature2");
            Program.RunUntil(() => Rows("MysteryShopUI/Scroll/Grid") == 3);

            Click(Row("MysteryShopUI/Scroll/Grid", 0), "Exchange");
            Program.RunUntil(() => Count(ExpBook) == 2);
            Assert.Equal(App.Instance.TextMgr.GetMutiText("text_669"), Toast());
            Click(Row("MysteryShopUI/Scroll/Grid", 1), "Exchange");
            Program.RunUntil(() => Count(GoldBag) == 1);
            Wait(0.5);
            Assert.Equal("0", Row("MysteryShopUI/Scroll/Grid", 0).Find("Left").GetComponent<UILabel>().text);
            // The third needs 10 altar points.
            Click(Row("MysteryShopUI/Scroll/Grid", 2), "Exchange");
            Assert.Equal(App.Instance.TextMgr.GetMutiText("text_658"), Toast());

            // The free refresh, then two for 50 mojo each; a third is refused.
            Press("MysteryShopUI/Refresh");
            Program.RunUntil(() => User().mysteryItem.refreshCount == 0);
            Wait(0.5);
            Assert.Equal("1", Row("MysteryShopUI/Scroll/Grid", 0).Find("Left").GetComponent<UILabel>().text);
            for (int mojo = 50; mojo >= 0; mojo -= 50)
            {
                Press("MysteryShopUI/Refresh");
                Program.RunUntil(() => GameObject.Find("CommonDialogUI/Ok") != null);
                Press("CommonDialogUI/Ok");
                Program.RunUntil(() => User().mojo == mojo);
            }
            Wait(0.5);
            Press("MysteryShopUI/Refresh");
            Program.RunUntil(() => GameObject.Find("CommonDialogUI/Ok") != null);
            Press("CommonDialogUI/Ok");
            Assert.Equal(App.Instance.TextMgr.GetMutiText("text_431"), Toast());
        }

        [Fact]
        public void TheHonorArenasShopExchangesForArenaScore()
        {
            NewPlayer();
            PBViewBuilding arena = ArmyTests.Build(10000019);
            Select((float)arena.centerX, (float)arena.centerY);
            Press(Menu + "ButtonFeature");
            Program.RunUntil(() => Rows("ArenaShopUI/Scroll/Grid") == 3);

            Click(Row("ArenaShopUI/Scroll/Grid", 0), "Exchange");
            Program.RunUntil(() => Count(Potion) == 2);
            Assert.Equal(App.Instance.TextMgr.GetMutiText("text_669"), Toast());
            Click(Row("ArenaShopUI/Scroll/Grid", 1), "Exchange");
            Program.RunUntil(() => Count(GoldBag) == 1);
            Wait(0.5);
            // The second could be had once.
            Assert.Equal("0", Row("ArenaShopUI/Scroll/Grid", 1).Find("Count/Left").GetComponent<UILabel>().text);
            Assert.False(Row("ArenaShopUI/Scroll/Grid", 1).Find("Exchange").GetComponent<UIButton>().isEnabled);
            // The third needs 10 arena score.
            Click(Row("ArenaShopUI/Scroll/Grid", 2), "Exchange");
            Assert.Equal(App.Instance.TextMgr.GetMutiText("text_668"), Toast());
            Wait(1);
            Assert.Equal(0, Count(ExpBook));
        }

        /// <summary>
        /// Buys count of the shop's row at that place (the main screen's shop button, the row's buy
        /// button, the count screen's add and OK).
        /// </summary>
        private static void Buy(int row, int count)
        {
            if (GameObject.Find("ShopUI/Close") == null)
            {
                Press("MainUI/Camera/Panel/BottomRight/ButtonShop");
                Program.RunUntil(() => Rows("ShopUI/Scroll/Grid") == App.Instance.configMgr._gameConfig.storeItems.Count);
            }
            int gid = App.Instance.configMgr._gameConfig.storeItems.OrderBy(s => s.showOrder).ElementAt(row).itemGid;
            int had = Count(gid);
            Click(Row("ShopUI/Scroll/Grid", row), "Buy");
            Program.RunUntil(() => GameObject.Find("ShopCountUI/Window/Ok") != null);
            for (int i = 1; i < count; i++)
            {
                Press("ShopCountUI/Window/Add");
            }
            Press("ShopCountUI/Window/Ok");
            Program.RunUntil(() => Count(gid) == had + count);
        }

        private static void OpenBag()
        {
            if (GameObject.Find("ShopUI/Close") != null)
            {
                Press("ShopUI/Close");
            }
            Press("MainUI/Camera/Panel/BottomRight/ButtonInventroy");
            Program.RunUntil(() => GameObject.Find("BagUI/Close") != null);
            Frames(2);
        }

        private static int Count(int gid)
        {
            return User().items.Where(i => i.gid == gid).Sum(i => i.count);
        }

        private static int Rows(string grid)
        {
            return GameObject.Find(grid).transform.Cast<Transform>().Count(t => t.gameObject.activeSelf);
        }

        /// <summary>
        /// The shown row at that place of a grid.
        /// </summary>
        private static Transform Row(string grid, int index)
        {
            return GameObject.Find(grid).transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).ElementAt(index);
        }

        /// <summary>
        /// OnClick to a row's object, as a press on it sends.
        /// </summary>
        private static void Click(Transform row, string path)
        {
            row.Find(path).gameObject.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            Frames(2);
        }

        private static string Toast()
        {
            return Label("ToastUI(Clone)/Camera/Message").text;
        }
    }
}
