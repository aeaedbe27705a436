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
    /// Equipment, gems and artifacts, worked as a player does, against the stand-in (a new account:
    /// 1000 gold, 100 mojo, one hero; the shop sells an iron sword for 10 mojo and a steel sword
    /// for 20).
    /// </summary>
    [Collection("Program")]
    public class EquipmentTests
    {
        const int IronSword = 30000001, SteelSword = 30000002, Forge = 10000005;
        const int Ruby = 55000001, Sapphire = 55000002, GemFactory = 10000015;
        const int Horn = 31000001, Shield = 31000002, Ruins = 10000017;

        [Fact]
        public void AHeroWearsTheSwordsBoughtInTheShopAndTakesThemOff()
        {
            NewPlayer();
            PBViewHero hero = HeroIntoTheLine();
            OpenHeroes();

            // Nothing to wear yet: the client's own message.
            Press("HeroToBattleUI/HeroEquip/Weapon");
            Assert.Equal(App.Instance.TextMgr.GetMutiText("text_425"), Toast());
            Assert.False(App.Instance.GUIFrameMgr.IsActive(GUIFrameID.EquipChoose));

            Press("HeroToBattleUI/Close");
            BuyEquip(IronSword);
            BuyEquip(SteelSword);
            Assert.Equal(100 - 10 - 20, User().mojo);
            BuyEquip(Ruby);
            PBViewEquip iron = Equip(IronSword), steel = Equip(SteelSword);

            OpenHeroes();
            Press("HeroToBattleUI/HeroEquip/Weapon");
            Program.RunUntil(() => Rows("EquipChooseUI/Panel/Grid") == 2);
            Use(iron.gid);
            Program.RunUntil(() => Hero(hero.id).weaponId == iron.id);
            Assert.Equal(hero.id, Equip(IronSword).heroId);
            Assert.Equal("icon_equip_" + IronSword, GameObject.Find("HeroToBattleUI/HeroEquip/Weapon").GetComponent<UISprite>().spriteName);
            // Its attack (5) is added to the hero's (10).
            Program.RunUntil(() => Label("HeroToBattleUI/HeroAttr/Atk").text == "15");

            // The worn sword's screen changes it for the other one.
            Press("HeroToBattleUI/HeroEquip/Weapon");
            Program.RunUntil(() => GameObject.Find("EquipInfomationUI/Change") != null);
            Press("EquipInfomationUI/Change");
            Program.RunUntil(() => Rows("EquipChooseUI/Panel/Grid") == 1);
            Use(steel.gid);
            Program.RunUntil(() => Hero(hero.id).weaponId == steel.id);
            Assert.Equal(0, Equip(IronSword).heroId);

            // Its gem screen sets the ruby into a socket and takes it out.
            Press("HeroToBattleUI/HeroEquip/Weapon");
            Program.RunUntil(() => GameObject.Find("EquipInfomationUI/Inlay") != null);
            Press("EquipInfomationUI/Inlay");
            Program.RunUntil(() => GameObject.Find("GemInlayUI/Slot0/Inlay") != null);
            Assert.Equal("钢剑", Label("GemInlayUI/Name").text);
            Assert.Equal("攻击 + 10", Label("GemInlayUI/Att0").text);
            Press("GemInlayUI/Slot0/Inlay");
            Program.RunUntil(() => Rows("GemChooseUI/AllList/Scroll/Grid") == 1);
            Click("GemChooseUI/AllList/Scroll/Grid", "icon_gem_" + Ruby + "_0");
            Program.RunUntil(() => Equip(SteelSword).slot0Gid == Ruby && GameObject.Find("GemInlayUI/Slot0/Gem") != null);
            Press("GemInlayUI/Slot0/Unload");
            Program.RunUntil(() => Equip(SteelSword).slot0Gid == 0 && Label("GemInlayUI/Slot0/Att").text == App.Instance.TextMgr.GetMutiText("equip_gem_inlay_nogem"));
            Press("GemInlayUI/Close");

            // And takes it off.
            Press("HeroToBattleUI/HeroEquip/Weapon");
            Program.RunUntil(() => GameObject.Find("EquipInfomationUI/TakeOff") != null);
            Press("EquipInfomationUI/TakeOff");
            Program.RunUntil(() => Hero(hero.id).weaponId == 0);
            Assert.Equal(0, Equip(SteelSword).heroId);

            // The stand-in's account holds the same: logged in again, the city brings them.
            Program.ToLogin();
            Program.Sender("SendLoginRequestByLocalData");
            Program.RunUntil(() => App.Instance.GameStateMgr.CurrentState is LittleEmpire2.GameLogic.GameState.BuildingState && User().equips.Count == 2);
            Assert.Equal(0, Hero(hero.id).weaponId);
            Assert.All(User().equips, e => Assert.Equal(0, e.heroId));
        }

        [Fact]
        public void TheForgeEnhancesEachSwordForGoldAndSendsToTheShopWhenTheGoldIsShort()
        {
            NewPlayer();
            BuyEquip(IronSword);
            BuyEquip(SteelSword);
            BuyEquip(IronSword);
            PBViewBuilding forge = ArmyTests.Build(Forge);
            Assert.Equal(950, User().gold);
            Select(forge.centerX, forge.centerY);
            Press(Menu + "ButtonFeature");
            Program.RunUntil(() => Rows("EquipUpgradeUI/AllList/Scroll/Grid") == 3);
            long[] ids = User().equips.OrderBy(e => e.id).Select(e => e.id).ToArray();

            // The first iron sword, once: the player's level caps it (the client's own message).
            Choose(ids[0]);
            Enhance();
            Assert.Equal(850, User().gold);
            Enhance();
            Assert.Equal(App.Instance.TextMgr.GetMutiText("text_209"), Toast());

            // The steel sword (choosing it sends the iron sword's enhance).
            Choose(ids[1]);
            Assert.Equal("钢剑", Label("EquipUpgradeUI/Upgrade/Name").text);
            // Its attack now and after the enhance: the growth (3) apart.
            Assert.Equal(new[] { "攻击", "+10", "+13" }, new[] { "Name", "Before", "After" }.Select(l => Label("EquipUpgradeUI/Upgrade/Att0/" + l).text));
            Program.RunUntil(() => User().equips.Single(e => e.id == ids[0]).level == 1);
            Enhance();
            Assert.Equal(50, User().gold);

            // The other iron sword costs more than the gold left: the shop offers gold.
            Choose(ids[2]);
            Program.RunUntil(() => User().equips.Single(e => e.id == ids[1]).level == 1);
            Enhance();
            Program.RunUntil(() => GameObject.Find("ShopCountUI/Window/Ok") != null);
            Assert.Equal(0, User().equips.Single(e => e.id == ids[2]).level);
            Press("ShopCountUI/Window/Ok");
            Program.RunUntil(() => User().gold == 550);
            Enhance();
            Press("EquipUpgradeUI/Close");
            Program.RunUntil(() => User().equips.Single(e => e.id == ids[2]).level == 1);

            // The stand-in's account holds the same.
            Program.ToLogin();
            Program.Sender("SendLoginRequestByLocalData");
            Program.RunUntil(() => App.Instance.GameStateMgr.CurrentState is LittleEmpire2.GameLogic.GameState.BuildingState && User().equips.Count == 3);
            Assert.All(User().equips, e => Assert.Equal(1, e.level));
            Assert.Equal(450, User().gold);
        }

        [Fact]
        public void TheGemFactoryCombinesGemsThatAreThenSetIntoASwordAndTakenOut()
        {
            NewPlayer();
            BuyEquip(Ruby, 3);
            BuyEquip(Sapphire, 3);
            BuyEquip(IronSword);
            PBViewBuilding factory = ArmyTests.Build(GemFactory);
            Select(factory.centerX, factory.centerY);
            Press(Menu + "ButtonFeature");
            Program.RunUntil(() => Rows("GemUI/AllList/Scroll/Grid") == 2);

            // Three gems of a level make one of the next, for 50 gold each time.
            foreach (int gid in new[] { Ruby, Sapphire })
            {
                Click("GemUI/AllList/Scroll/Grid", "icon_gem_" + gid + "_0");
                Wait(0.3);
                Press("GemUI/Synthesis/Combine");
                Program.RunUntil(() => User().gem.Any(g => g.gid == gid && g.level == 1 && g.count == 1) && !User().gem.Any(g => g.gid == gid && g.level == 0));
            }
            Assert.Equal(1000 - 50 - 50 - 50, User().gold);

            // One gem cannot be combined: the client's own message.
            Click("GemUI/AllList/Scroll/Grid", "icon_gem_" + Ruby + "_1");
            Wait(0.3);
            Press("GemUI/Synthesis/Combine");
            Assert.Equal(string.Format(App.Instance.TextMgr.GetMutiText("text_214"), 3), Toast());
            Press("GemUI/Close");

            // In the forge's inlay screen, the sword's sockets take the ruby and the sapphire; the
            // ruby comes out again.
            PBViewBuilding forge = ArmyTests.Build(Forge);
            Select(forge.centerX, forge.centerY);
            Press(Menu + "ButtonFeature2");
            Program.RunUntil(() => Rows("EquipInlayUI/AllList/Scroll/Grid") == 1);
            Press("EquipInlayUI/AllList/Scroll/Grid/EquipItem(Clone)");
            Press("EquipInlayUI/Slot0");
            Program.RunUntil(() => Rows("GemChooseUI/AllList/Scroll/Grid") == 2);
            Click("GemChooseUI/AllList/Scroll/Grid", "icon_gem_" + Ruby + "_1");
            Program.RunUntil(() => Equip(IronSword).slot0Gid == Ruby && Have(Ruby) == 0);
            Press("EquipInlayUI/Slot1");
            Program.RunUntil(() => Rows("GemChooseUI/AllList/Scroll/Grid") == 1);
            Click("GemChooseUI/AllList/Scroll/Grid", "icon_gem_" + Sapphire + "_1");
            Program.RunUntil(() => Equip(IronSword).slot1Gid == Sapphire);
            Assert.Equal("icon_gem_" + Sapphire + "_1", GameObject.Find("EquipInlayUI/Slot1/Gem").GetComponent<UISprite>().spriteName);
            Press("EquipInlayUI/Slot0");
            Program.RunUntil(() => GameObject.Find("GemChooseUI/AllList/Scroll/Grid/Unload(Clone)") != null);
            Press("GemChooseUI/AllList/Scroll/Grid/Unload(Clone)");
            Program.RunUntil(() => Equip(IronSword).slot0Gid == 0 && Have(Ruby) == 1);

            // The stand-in's account holds the same.
            Program.ToLogin();
            Program.Sender("SendLoginRequestByLocalData");
            Program.RunUntil(() => App.Instance.GameStateMgr.CurrentState is LittleEmpire2.GameLogic.GameState.BuildingState && User().equips.Count == 1);
            Assert.Equal(Sapphire, Equip(IronSword).slot1Gid);
            Assert.Equal(1, Equip(IronSword).slot1Level);
            Assert.Equal(0, Equip(IronSword).slot0Gid);
            Assert.Equal(1, Have(Ruby));
            Assert.Equal(0, Have(Sapphire));
        }

        [Fact]
        public void AHeroWearsEachArtifactInTurnAndTakesItOff()
        {
            NewPlayer();
            PBViewHero hero = HeroIntoTheLine();
            long horn = Artifact(Horn).id, shield = Artifact(Shield).id;
            OpenHeroes();
            Press("HeroToBattleUI/HeroEquip/Artifact");
            Wear(Horn);
            Program.RunUntil(() => Hero(hero.id).artifactId == horn);
            Assert.Equal(hero.id, Artifact(Horn).heroId);
            Assert.Equal("icon_artifact_" + Horn, GameObject.Find("HeroToBattleUI/HeroEquip/Artifact").GetComponent<UISprite>().spriteName);
            // The knight and the horn are a pair: its bonus (20) counts in the hero's power.
            Program.RunUntil(() => Label("HeroToBattleUI/HeroAttr/BattlePower").text == "137");

            // The worn artifact's screen changes it for the other one, then takes that off.
            Press("HeroToBattleUI/HeroEquip/Artifact");
            Program.RunUntil(() => GameObject.Find("ArtifactInfoUI/Buttons/Change") != null);
            Press("ArtifactInfoUI/Buttons/Change");
            Wear(Shield);
            Program.RunUntil(() => Hero(hero.id).artifactId == shield && Artifact(Horn).heroId == 0);
            Program.RunUntil(() => Label("HeroToBattleUI/HeroAttr/BattlePower").text == "117");
            Press("HeroToBattleUI/HeroEquip/Artifact");
            Program.RunUntil(() => GameObject.Find("ArtifactInfoUI/Middle") != null && Label("ArtifactInfoUI/Title").text == App.Instance.TextMgr.GetMutiText("artifact_name_" + Shield));
            Press("ArtifactInfoUI/Middle");
            Program.RunUntil(() => Hero(hero.id).artifactId == 0 && Artifact(Shield).heroId == 0);

            // The stand-in's account holds the same.
            Program.ToLogin();
            Program.Sender("SendLoginRequestByLocalData");
            Program.RunUntil(() => App.Instance.GameStateMgr.CurrentState is LittleEmpire2.GameLogic.GameState.BuildingState && User().artifacts.Count == 2);
            Assert.Equal(0, Hero(hero.id).artifactId);
            Assert.All(User().artifacts, a => Assert.Equal(0, a.heroId));

            // The ruins' second function lists them; a row's icon opens its screen.
            Wait(1);
            PBViewBuilding ruins = ArmyTests.Build(Ruins);
            Select(ruins.centerX, ruins.centerY);
            Press(Menu + "ButtonFeature2");
            Program.RunUntil(() => Rows("ArtifactUI/Scroll/Grid") == 2);
            Transform row = GameObject.Find("ArtifactUI/Scroll/Grid/ArtifactListItem(Clone)").transform;
            Assert.Equal(App.Instance.TextMgr.GetMutiText("artifact_name_" + Shield), row.Find("Name").GetComponent<UILabel>().text);
            row.Find("IconView").gameObject.SendMessage("OnClick");
            Program.RunUntil(() => GameObject.Find("ArtifactInfoUI/Title") != null);
            Assert.Equal(App.Instance.TextMgr.GetMutiText("artifact_name_" + Shield), Label("ArtifactInfoUI/Title").text);
        }

        [Fact]
        public void AWornArtifactAbsorbsTheEquipmentChosenForIt()
        {
            NewPlayer();
            BuyEquip(IronSword);
            BuyEquip(SteelSword);
            PBViewHero hero = HeroIntoTheLine();
            OpenHeroes();
            Press("HeroToBattleUI/HeroEquip/Artifact");
            Wear(Horn);
            Program.RunUntil(() => Hero(hero.id).artifactId == Artifact(Horn).id);
            OpenEnhance(Horn);

            // Nothing chosen yet: the client's own message.
            Press("ArtifactEnhanceUI/Enhance");
            Assert.Equal(App.Instance.TextMgr.GetMutiText("text_327"), Toast());

            // Both swords (60 and 120 exp) take the horn past its first level's 100; they pay
            // back half their enhance gold (50, and 400 times 1.5).
            Press("ArtifactEnhanceUI/AutoSelect");
            Assert.Equal(App.Instance.TextMgr.GetMutiText("text_335") + ": 180", Label("ArtifactEnhanceUI/XP").text);
            Press("ArtifactEnhanceUI/Enhance");
            Program.RunUntil(() => Artifact(Horn).level == 1 && User().equips.Count == 0);
            Assert.Equal(80, Artifact(Horn).xp);
            // The bar's second layer draws the xp the horn has.
            Assert.NotNull(GameObject.Find("ArtifactEnhanceUI/Bar/Current"));
            Assert.Equal(1000 + 50 + 600, User().gold);
            Press("ArtifactEnhanceUI/Close");

            // The shield, worn instead, takes a new sword; then nothing is left to choose.
            Press("HeroToBattleUI/HeroEquip/Artifact");
            Program.RunUntil(() => GameObject.Find("ArtifactInfoUI/Buttons/Change") != null);
            Press("ArtifactInfoUI/Buttons/Change");
            Wear(Shield);
            Program.RunUntil(() => Hero(hero.id).artifactId == Artifact(Shield).id);
            Press("HeroToBattleUI/Close");
            BuyEquip(IronSword);
            OpenHeroes();
            OpenEnhance(Shield);
            Press("ArtifactEnhanceUI/AutoSelect");
            Press("ArtifactEnhanceUI/Enhance");
            Program.RunUntil(() => Artifact(Shield).xp == 60 && User().equips.Count == 0);
            Press("ArtifactEnhanceUI/AutoSelect");
            Assert.Equal(App.Instance.TextMgr.GetMutiText("text_625"), Toast());

            // The stand-in's account holds the same.
            Program.ToLogin();
            Program.Sender("SendLoginRequestByLocalData");
            Program.RunUntil(() => App.Instance.GameStateMgr.CurrentState is LittleEmpire2.GameLogic.GameState.BuildingState && User().artifacts.Count == 2);
            Assert.Equal(1, Artifact(Horn).level);
            Assert.Equal(80, Artifact(Horn).xp);
            Assert.Equal(60, Artifact(Shield).xp);
            Assert.Empty(User().equips);
        }

        [Fact]
        public void TheLootScreenListsOtherPlayersWhoseFragmentsAreWonAndCombined()
        {
            // Another player, with no battle line set up: its wall alone defends it.
            NewPlayer();
            string other = User().userInfo.name;

            NewPlayer();
            HeroIntoTheLine();
            Press("MainUI/Camera/Panel/BottomRight/ButtonLoot");
            Program.RunUntil(() => GameObject.Find("LootUI/CombinePanel/CombineGrid/ArtifactCombineItem(Clone)/NewguideFragmentPiece0") != null);
            Assert.Equal(2, GameObject.Find("LootUI/CombinePanel/CombineGrid").transform.childCount);

            // No fragments yet: the client's own message.
            Press("LootUI/Combine");
            Assert.Equal(App.Instance.TextMgr.GetMutiText("text_638"), Toast());

            // Each fragment's screen looks for players to loot it from; the other player is fought
            // and the fragment won.
            int power = User().power, cost = App.Instance.configMgr._gameConfig.globalConf.grabCostPower;
            foreach (int piece in new[] { 0, 1 })
            {
                Press("LootUI/CombinePanel/CombineGrid/ArtifactCombineItem(Clone)/NewguideFragmentPiece" + piece);
                Program.RunUntil(() => GameObject.Find("ArtifactFragmentInfoUI/Confirm") != null);
                Assert.Equal(App.Instance.TextMgr.GetMutiText("fragment_name_3200000" + (piece + 1)), Label("ArtifactFragmentInfoUI/Name").text);
                Press("ArtifactFragmentInfoUI/Confirm");
                Program.RunUntil(() => GameObject.Find("LootListUI/Region/Grid/Item(Clone)") != null);
                Transform row = GameObject.Find("LootListUI/Region/Grid").transform.Cast<Transform>().Single(t => t.gameObject.activeSelf && t.Find("Name").GetComponent<UILabel>().text == other);
                Assert.Equal(App.Instance.TextMgr.GetMutiText("text_635"), row.Find("Probability").GetComponent<UILabel>().text);
                row.Find("Loot").gameObject.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
                Fight();
                Program.RunUntil(() => GameObject.Find("BattleResultUI/Quit") != null, 60);
                Assert.Equal(other, Label("BattleResultUI/FightingCapacity/Right/Name").text);
                Assert.Equal(piece + 1, User().heroArtFragments.Count(f => f.count == 1));
                // The power paid stays as the stand-in keeps it (the answer tells the time to its next point).
                Assert.Equal(power - (piece + 1) * cost, User().power);
                Press("BattleResultUI/Quit");
                Program.RunUntil(() => App.Instance.GameStateMgr.CurrentState is LittleEmpire2.GameLogic.GameState.BuildingState, 20);
                Program.RunUntil(() => GameObject.Find("LootListUI/Close") != null);
                Press("LootListUI/Close");
                Program.RunUntil(() => GameObject.Find("LootUI/Combine") != null);
            }

            // Both of the horn's fragments make the horn.
            Press("LootUI/Combine");
            Program.RunUntil(() => User().artifacts.Count == 3);
            Assert.Equal(2, User().artifacts.Count(a => a.gid == Horn));
            Assert.All(User().heroArtFragments, f => Assert.Equal(0, f.count));
        }

        [Fact]
        public void TheForgeCombinesEachKindOfEquipmentFragmentOnceThereAreEnough()
        {
            // A new account holds three iron sword fragments (two make one) and three steel sword
            // fragments (three make one).
            NewPlayer();
            PBViewBuilding forge = ArmyTests.Build(Forge);
            Select(forge.centerX, forge.centerY);
            Press(Menu + "ButtonFeature3");
            Program.RunUntil(() => Rows("EquipFragmentUI/Scroll/Grid") == 2);
            Assert.Equal(App.Instance.TextMgr.GetMutiText("text_76"), Label("EquipFragmentUI/Scroll/Grid/Item(Clone)/Progress/Num").text);

            // The steel sword's fragments come first (the better sword) and are used up.
            Press("EquipFragmentUI/Scroll/Grid/Item(Clone)/Progress");
            Program.RunUntil(() => Have(SteelSword) == 1 && Rows("EquipFragmentUI/Scroll/Grid") == 1);
            Assert.Equal(string.Format(App.Instance.TextMgr.GetMutiText("text_822"), "钢剑"), Toast());

            // Two of the iron sword's make one; the one left is not enough, and its bar sends nothing.
            Press("EquipFragmentUI/Scroll/Grid/Item(Clone)/Progress");
            Program.RunUntil(() => Have(IronSword) == 1 && User().equipFragments.Single().count == 1);
            Frames(2);
            Assert.Equal("1/2", Label("EquipFragmentUI/Scroll/Grid/Item(Clone)/Progress/Num").text);
            Press("EquipFragmentUI/Scroll/Grid/Item(Clone)/Progress");
            Wait(0.5);
            Assert.Equal(1, Have(IronSword));
            Press("EquipFragmentUI/Close");

            // The stand-in's account holds the same.
            Program.ToLogin();
            Program.Sender("SendLoginRequestByLocalData");
            Program.RunUntil(() => App.Instance.GameStateMgr.CurrentState is LittleEmpire2.GameLogic.GameState.BuildingState && User().equips.Count == 2);
            Assert.Equal(1, User().equipFragments.Single(f => f.gid == 33000001).count);
            Assert.Single(User().equipFragments);
        }

        private static void OpenHeroes()
        {
            Press("MainUI/Camera/Panel/BottomRight/ButtonHero");
            Program.RunUntil(() => App.Instance.GUIFrameMgr.IsActive(GUIFrameID.HeroToBattle) && GameObject.Find("HeroToBattleUI/HeroModel/Name") != null);
        }

        /// <summary>
        /// count of the shop's row selling that equipment or gem (its buy button, the count
        /// screen's add and OK).
        /// </summary>
        private static void BuyEquip(int gid, int count = 1)
        {
            Press("MainUI/Camera/Panel/BottomRight/ButtonShop");
            Program.RunUntil(() => Rows("ShopUI/Scroll/Grid") == App.Instance.configMgr._gameConfig.storeItems.Count);
            int row = App.Instance.configMgr._gameConfig.storeItems.OrderBy(s => s.showOrder).ToList().FindIndex(s => s.itemGid == gid);
            int had = Have(gid);
            Row("ShopUI/Scroll/Grid", row).Find("Buy").gameObject.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            Program.RunUntil(() => GameObject.Find("ShopCountUI/Window/Ok") != null);
            for (int i = 1; i < count; i++)
            {
                Press("ShopCountUI/Window/Add");
            }
            Press("ShopCountUI/Window/Ok");
            Program.RunUntil(() => Have(gid) == had + count);
            Press("ShopUI/Close");
        }

        private static int Have(int gid)
        {
            return User().equips.Count(e => e.gid == gid) + User().gem.Where(g => g.gid == gid).Sum(g => g.count) + User().artifacts.Count(a => a.gid == gid);
        }

        /// <summary>
        /// The use button of the chooser's row showing that equipment.
        /// </summary>
        private static void Use(int gid)
        {
            Transform row = GameObject.Find("EquipChooseUI/Panel/Grid").transform.Cast<Transform>()
                .Single(t => t.gameObject.activeSelf && t.Find("Icon").GetComponent<UISprite>().spriteName == "icon_equip_" + gid);
            row.Find("Use").gameObject.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            Frames(2);
        }

        /// <summary>
        /// The enhance button (it takes a press once in 0.2 s).
        /// </summary>
        private static void Enhance()
        {
            Wait(0.3);
            Press("EquipUpgradeUI/Upgrade/Enhance");
        }

        /// <summary>
        /// The enhance list's row of that piece of equipment.
        /// </summary>
        private static void Choose(long id)
        {
            GameObject.Find("EquipUpgradeUI/AllList/Scroll/Grid").GetComponentsInChildren<EquipItem>()
                .Single(i => i.etm.Equip.id == id).gameObject.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            Frames(2);
        }

        /// <summary>
        /// OnClick to the shown row of a grid whose icon is that sprite.
        /// </summary>
        private static void Click(string grid, string icon)
        {
            GameObject.Find(grid).transform.Cast<Transform>().Single(t => t.gameObject.activeSelf && t.Find("Icon").GetComponent<UISprite>().spriteName == icon)
                .gameObject.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            Frames(2);
        }

        /// <summary>
        /// The wear button of the artifact list's entry of that artifact.
        /// </summary>
        private static void Wear(int gid)
        {
            Program.RunUntil(() => GameObject.Find("ArtifactWearUI/Scroll/Grid") != null && GameObject.Find("ArtifactWearUI/Scroll/Grid").GetComponentsInChildren<ArtifactListItem>()
                .Any(i => i.NameLabel.text == App.Instance.TextMgr.GetMutiText("artifact_name_" + gid)));
            GameObject.Find("ArtifactWearUI/Scroll/Grid").GetComponentsInChildren<ArtifactListItem>()
                .First(i => i.NameLabel.text == App.Instance.TextMgr.GetMutiText("artifact_name_" + gid)).transform.Find("Wear").gameObject.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            Frames(2);
        }

        /// <summary>
        /// The enhance screen of the artifact the hero wears (the hero screen's artifact, its
        /// screen's enhance button).
        /// </summary>
        private static void OpenEnhance(int gid)
        {
            Press("HeroToBattleUI/HeroEquip/Artifact");
            Program.RunUntil(() => GameObject.Find("ArtifactInfoUI/Buttons/Enhance") != null);
            Press("ArtifactInfoUI/Buttons/Enhance");
            Program.RunUntil(() => GameObject.Find("ArtifactEnhanceUI/Title") != null && Label("ArtifactEnhanceUI/Title").text == App.Instance.TextMgr.GetMutiText("artifact_name_" + gid));
        }

        /// <summary>
        /// The battle screen's automatic formation and its confirm.
        /// </summary>
        private static void Fight()
        {
            const string Board = "BattleMainUI/Camera/MainPlane/";
            Program.RunUntil(() => GameObject.Find(Board + "SmallControlBoard/AutoFormation") != null, 20);
            Wait(1);
            Press(Board + "SmallControlBoard/AutoFormation");
            Wait(1);
            Press(Board + "Confirm");
        }

        private static PBViewHeroArtifact Artifact(int gid)
        {
            return User().artifacts.Single(a => a.gid == gid);
        }

        private static PBViewEquip Equip(int gid)
        {
            return User().equips.Single(e => e.gid == gid);
        }

        private static PBViewHero Hero(long id)
        {
            return (App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior).GetHeroDic()[id];
        }

        private static int Rows(string grid)
        {
            GameObject found = GameObject.Find(grid);
            return found == null ? 0 : found.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf);
        }

        private static Transform Row(string grid, int index)
        {
            return GameObject.Find(grid).transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).ElementAt(index);
        }

        private static string Toast()
        {
            Program.RunUntil(() => GameObject.Find("ToastUI(Clone)/Camera/Message") != null);
            return Label("ToastUI(Clone)/Camera/Message").text;
        }
    }
}
