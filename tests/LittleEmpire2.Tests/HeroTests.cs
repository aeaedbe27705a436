/*
 * These tests drive the client through its screens with Select, Press and Click, then poll with
 * Program.RunUntil until the warrior data system or the user record shows the outcome, and only
 * then assert. Draw, Feed and Promote build each test's roster first: Draw repeats tavern gold
 * draws until a caller's predicate holds, Feed buys exp items and uses them on one hero, and
 * Promote spends one hero on another. Heroes and Souls read DataSysWarrior, and Souls reaches a
 * hero's fragments through the sfId in its conf. Every test starts from NewPlayer and shares the
 * "Program" xUnit collection, so the tests run one after another.
 */
using System;
using System.Linq;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using Xunit;
using static LittleEmpire2.Tests.BuildingTests;

namespace LittleEmpire2.Tests
{
    /// <summary>
    /// The temple's heroes (inherit, souls into heroes, the altar) and a look at another player's
    /// battle line from the arena's top list, worked as a player does, against the stand-in.
    /// </summary>
    [Collection("Program")]
    public class HeroTests
    {
        /// <summary>
        /// Tavern is the building type Draw builds, and ExpItem is the item gid that Feed and the
        /// last test buy and use.
        /// </summary>
        const int Tavern = 10000006, ExpItem = 50000010;
        const string Altar = "HeroAltarUI/";

        [Fact]
        public void AHeroInheritsTheExpOfTheHeroGivenForIt()
        {
            NewPlayer();
            // NewPlayer starts with a single hero, so a count of two means exactly one hero was
            // drawn.
            Draw(() => Heroes().Count == 2);
            // The last entry in the dictionary's enumeration is taken as the hero to give up.
            PBViewHero given = Heroes().Values.Last();
            Feed(given, 2);
            // Feed only waits for some level gain, so this pins it at exactly level 1 after two
            // items.
            Assert.Equal(1, Heroes()[given.id].level);

            Select(-20, 4);
            Press(Menu + "ButtonFeature3");
            Program.RunUntil(() => GameObject.Find("HeroListUI/Scroll/Grid/HeroItem(Clone)") != null);
            // The keeper's id comes from the first list row's HeroListItem, so the checks after
            // inheriting can index the dictionary by it.
            long keeper = GameObject.Find("HeroListUI/Scroll/Grid/HeroItem(Clone)").GetComponent<HeroListItem>().ID;
            Press("HeroListUI/Scroll/Grid/HeroItem(Clone)/Inherit");
            Program.RunUntil(() => GameObject.Find("HeroInheritUI/Scroll/Grid/HeroItem(Clone)") != null);
            // Labels show level plus one, so the keeper at level 0 reads Lv.1 and the fed hero at
            // level 1 reads Lv.2.
            Assert.Equal("Lv.1", Label("HeroInheritUI/CurHero/Level").text);
            Press("HeroInheritUI/Scroll/Grid/HeroItem(Clone)");
            Assert.Equal("Lv.2", Label("HeroInheritUI/InheritHero/Level").text);

            // Its 120 exp (level 1 and 20) go to the hero; the given hero is gone.
            Press("HeroInheritUI/Start");
            // The given hero leaving the dictionary is the sign that the inherit answer has
            // arrived.
            Program.RunUntil(() => Heroes().Count == 1);
            Assert.Equal(1, Heroes()[keeper].level);
            Assert.Equal(20, Heroes()[keeper].xp);
            // The open screen refreshes the keeper to level 1, shown as Lv.2.
            Assert.Equal("Lv.2", Label("HeroInheritUI/CurHero/Level").text);
            Press("HeroInheritUI/Close");
        }

        [Fact]
        public void SoulsOfAHeroTheAccountLacksBecomeThatHeroOnceAndTooFewAreRefused()
        {
            NewPlayer();
            // Three to five souls of one of them: one conversion leaves too few for another.
            Draw(() => Heroes().Count == 2 && Heroes().Values.Any(h => Souls(h.gid) >= 3 && Souls(h.gid) <= 5));
            PBViewHero gone = Heroes().Values.First(h => Souls(h.gid) >= 3 && Souls(h.gid) <= 5);
            int souls = Souls(gone.gid);
            // The other hero absorbs gone, so the account keeps gone's souls but no longer has
            // that hero.
            Promote(Heroes().Values.First(h => h != gone), gone);

            Select(-20, 4);
            // The temple's fourth feature button opens the soul list; the wait ends when gone's
            // soul row is active.
            Press(Menu + "ButtonFeature4");
            Program.RunUntil(() => SoulItem(gone.gid) != null);
            // Tapped twice before the answer: the souls make the hero once; the second time too few
            // are left and the stand-in refuses with the client's message.
            GameObject item = SoulItem(gone.gid);
            // SendMessage calls OnClick straight on the row in the same frame as the next call, so
            // both requests go out before either answer.
            item.SendMessage("OnClick");
            item.SendMessage("OnClick");
            // Waits for both outcomes: the hero is back and the refusal dialog is up.
            Program.RunUntil(() => Heroes().Values.Any(h => h.gid == gone.gid) && GameObject.Find("CommonDialogUI/Message") != null);
            Assert.Equal(App.Instance.TextMgr.GetMutiText("error_77"), Label("CommonDialogUI/Message").text);
            // A conversion takes three souls, so holding 3 leaves 0 and holding 5 leaves 2, both
            // under the three another one would need.
            Assert.Equal(souls - 3, Souls(gone.gid));
            Assert.Single(Heroes().Values, h => h.gid == gone.gid);
            // The dialog's Ok would send the refused request again.
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.CommonDialog, false);
            // The result screen opens.
            Program.RunUntil(() => App.Instance.GUIFrameMgr.IsActive(GUIFrameID.BistroLottery));
        }

        [Fact]
        public void TheAltarResetsALevelledHeroAndTakesHeroesAndSoulsForItsPoints()
        {
            NewPlayer();
            // The first hero needs at least two souls here because its evolve is paid from them.
            Draw(() => Heroes().Count == 2 && Souls(Heroes().Values.First().gid) >= 2);
            PBViewHero levelled = Heroes().Values.First();
            Feed(levelled, 2);
            // The evolve goes out through the sender with the hero's soul fragment id, bypassing
            // the evolve screen; the wait on star 1 confirms the answer.
            Http_HeroManagemnet_Sender.SendHeroEvolveRequest(App.Instance.configMgr.GetHeroConf(levelled.gid).hero.sfId, 1);
            Program.RunUntil(() => Heroes()[levelled.id].star == 1);

            Select(-20, 4);
            Press(Menu + "ButtonFeature");
            // The temple's first feature button opens the altar, and its Sacrifice button marks
            // the screen as loaded.
            Program.RunUntil(() => GameObject.Find(Altar + "Sacrifice") != null);
            // Nothing chosen: the client's message.
            Press(Altar + "Sacrifice");
            Program.RunUntil(() => GameObject.Find("ToastUI(Clone)") != null && Label("ToastUI(Clone)/Camera/Message").text == App.Instance.TextMgr.GetMutiText("text_750"));

            // The levelled hero back to level 0 and star 0; its souls come back, shown with its icon.
            Press(Altar + "GOHeroReset");
            Program.RunUntil(() => GameObject.Find("HeroChooseUI/Panel/Grid/ChooseHeroItem(Clone)") != null);
            Press("HeroChooseUI/Panel/Grid/ChooseHeroItem(Clone)");
            Assert.Equal(App.Instance.TextMgr.GetMutiText("hero_name_" + levelled.gid), Label(Altar + "GOHeroReset/Name").text);
            Press(Altar + "Reset");
            // Reset is confirmed by level 0, and xp is then checked back at 0 too.
            Program.RunUntil(() => Heroes()[levelled.id].level == 0);
            Assert.Equal(0, Heroes()[levelled.id].xp);
            Program.RunUntil(() => GameObject.Find("ReceiveRewardPanel/Content/Items/Grid/RewardItem(Clone)/Icon") != null);
            // The reward row's sprite must equal the hero conf's icon.
            Assert.Equal(App.Instance.configMgr.GetHeroConf(levelled.gid).icon, GameObject.Find("ReceiveRewardPanel/Content/Items/Grid/RewardItem(Clone)/Icon").GetComponent<UISprite>().spriteName);
            Press("ReceiveRewardPanel/Close");
            // No hero left to reset: the client's message.
            Press(Altar + "GOHeroReset");
            // With the levelled hero now at level 0 and star 0, the chooser has no hero to offer,
            // so the altar answers with this toast.
            Program.RunUntil(() => GameObject.Find("ToastUI(Clone)") != null && Label("ToastUI(Clone)/Camera/Message").text == App.Instance.TextMgr.GetMutiText("text_749"));

            // Picked in the chooser: a hero and two souls of one kind, one point each.
            Press(Altar + "Slots/GOHero0");
            Program.RunUntil(() => GameObject.Find("HeroAltarChooseUI/Souls/Grid/SoulItem(Clone)") != null);
            // Hero and soul totals are taken before the picks so the sacrifice's losses can be
            // measured.
            int heroes = Heroes().Count;
            int souls = Warriors().GetSoulDic().Values.Sum(s => s.count);
            Press("HeroAltarChooseUI/Heroes/Grid/HeroItem(Clone)");
            // The first active soul row holding at least two is picked; First throws if none
            // qualifies, failing the test.
            GameObject soul = GameObject.Find("HeroAltarChooseUI/Souls/Grid").transform.Cast<Transform>().Select(t => t.gameObject)
                .First(g => g.activeSelf && int.Parse(g.transform.Find("SoulNumber").GetComponent<UILabel>().text) >= 2);
            Click(soul);
            Click(soul);
            Assert.Equal("2/6", Label("HeroAltarChooseUI/ChooseNumber").text);
            Press("HeroAltarChooseUI/Ok");
            // The soul pick sits in the second slot with its count of 2, and its name is matched
            // back to a held soul gid through the soul_name_ text key.
            Assert.Equal("2", Label(Altar + "Slots/GOHero1/Num").text);
            string soulName = Label(Altar + "Slots/GOHero1/Name").text;
            Assert.Contains(Warriors().GetSoulDic().Keys, gid => App.Instance.TextMgr.GetMutiText("soul_name_" + gid) == soulName);
            Press(Altar + "Sacrifice");
            // Points reach 3, one for the hero plus one for each of the two souls, and the hero
            // count drops by one.
            Program.RunUntil(() => User().altar.sacrificePoint == 3 && Heroes().Count == heroes - 1);
            // Both picked souls are gone from the soul dictionary's total.
            Assert.Equal(souls - 2, Warriors().GetSoulDic().Values.Sum(s => s.count));
        }

        [Fact]
        public void TheHeroScreenPutsTheHeroInTheLineAndBothHeroScreensShowItsAttributeDetails()
        {
            NewPlayer();
            // Single throws unless the new account holds exactly one hero.
            PBViewHero hero = Heroes().Values.Single();
            Press("MainUI/Camera/Panel/BottomRight/ButtonHero");
            Program.RunUntil(() => GameObject.Find("HeroToBattleUI/HeroListPanel/Grid/HeroItem(Clone)") != null);
            Press("HeroToBattleUI/HeroListPanel/Grid/HeroItem(Clone)");
            Program.RunUntil(() => GameObject.Find("HeroChooseUI/Panel/Grid/ChooseHeroItem(Clone)") != null);
            Press("HeroChooseUI/Panel/Grid/ChooseHeroItem(Clone)");
            // heroState 1 is how the data marks the chosen hero as placed in the line.
            Program.RunUntil(() => Heroes()[hero.id].heroState == 1);
            // No hero left at home to change it for: the client's message.
            Press("HeroToBattleUI/ChangeHero");
            Assert.Equal(App.Instance.TextMgr.GetMutiText("text_423"), Label("ToastUI(Clone)/Camera/Message").text);
            // Its power, and the line's, count its attributes by the conf's power factors.
            Assert.NotEqual("0", Label("HeroToBattleUI/HeroAttr/BattlePower").text);
            Assert.NotEqual("0", Label("HeroToBattleUI/HeroAttr/BattlePowerAll").text);
            // Its armour, magic power and magic armour; the first of its combinations is its artifact pair.
            Assert.Equal(new[] { "1", "5", "1" }, new[] { "Def", "Fq", "Mk" }.Select(l => Label("HeroToBattleUI/HeroAttr/" + l).text));
            Assert.Equal("骑士与战争号角", Label("HeroToBattleUI/HeroDesc/HeroCom1").text);

            // The conf's baseHp as plain text is what both detail screens must show at V8.
            string hp = App.Instance.configMgr.GetHeroConf(hero.gid).hero.baseHp.ToString();
            Press("HeroToBattleUI/Detail");
            Program.RunUntil(() => GameObject.Find("HeroDetailAttrUI/V8") != null);
            Assert.Equal(hp, Label("HeroDetailAttrUI/V8").text);
            // Hit, dodge, critical, tenacity and critical damage.
            Assert.Equal(new[] { "20", "10", "20", "10", "50.0%" }, new[] { 15, 16, 17, 18, 19 }.Select(v => Label("HeroDetailAttrUI/V" + v).text));
            Press("HeroDetailAttrUI/Close");
            Press("HeroToBattleUI/Close");
            Select(-20, 4);
            Press(Menu + "ButtonFeature3");
            Program.RunUntil(() => GameObject.Find("HeroListUI/Scroll/Grid/HeroItem(Clone)") != null);
            Press("HeroListUI/Scroll/Grid/HeroItem(Clone)");
            Program.RunUntil(() => GameObject.Find("HeroInformationUI/Detail") != null);
            Press("HeroInformationUI/Detail");
            Program.RunUntil(() => GameObject.Find("HeroDetailAttrUI/V8") != null);
            // The same hp is read through the temple's hero screen, so both routes to the detail
            // screen must agree.
            Assert.Equal(hp, Label("HeroDetailAttrUI/V8").text);
            // Its combinations: the artifact pair and the team.
            Press("HeroDetailAttrUI/Close");
            Press("HeroInformationUI/TabGroup");
            Program.RunUntil(() => GameObject.Find("HeroInformationUI/Group/Grid/ComponentItem(Clone)") != null);
            Assert.Equal(new[] { "骑士佩戴战争号角时战力提升", "骑士与弓箭手同时上阵，攻击提升10%" },
                GameObject.Find("HeroInformationUI/Group/Grid").GetComponentsInChildren<ComponentItem>().Select(i => i.Desc.text));
        }

        [Fact]
        public void TheArenasTopListShowsAnotherPlayersBattleLine()
        {
            NewPlayer();
            PBViewHero hero = HeroIntoTheLine();
            // The first player's shown name is what identifies their row on the second player's
            // top list.
            string other = Label("MainUI/Camera/Panel/ResBar/Name").text;

            // A second NewPlayer switches to a fresh account, so the first one is viewed as
            // another player.
            NewPlayer();
            Press("MainUI/Camera/Panel/BottomRight/ButtonBattle");
            Program.RunUntil(() => GameObject.Find("BattleListUI/TabTop") != null);
            Press("BattleListUI/TabTop");
            // TopItem returns null until the grid exists and holds an active row with that name,
            // so RunUntil keeps polling.
            Program.RunUntil(() => TopItem(other) != null);
            Click(TopItem(other));
            Program.RunUntil(() => App.Instance.GUIFrameMgr.IsActive(GUIFrameID.HeroToBattle) && GameObject.Find("HeroToBattleUI/HeroModel/Name") != null);
            // The opened line must show the hero the first player put into it.
            Assert.Equal(App.Instance.TextMgr.GetMutiText("hero_name_" + hero.gid), Label("HeroToBattleUI/HeroModel/Name").text);
        }

        [Fact]
        public void ExpItemsGoOnlyWhereTheyAreTappedWhenTheListMovesToAnotherHero()
        {
            NewPlayer();
            Draw(() => Heroes().Count == 2);
            // Three exp items are bought so one use per hero can be counted down.
            HttpItemSender.SendBuyItemRequset(ExpItem, 0, 3);
            Program.RunUntil(() => User().items.Any(i => i.gid == ExpItem && i.count == 3));
            Press("MainUI/Camera/Panel/BottomRight/ButtonInventroy");
            Program.RunUntil(() => GameObject.Find("BagUI/Scroll/Grid/BagItem(Clone)/Use") != null);
            Press("BagUI/Scroll/Grid/BagItem(Clone)/Use");
            Program.RunUntil(() => GameObject.Find("HeroListUI/Scroll/Grid/HeroItem(Clone)") != null);
            // Only active rows are kept, so rows[0] and rows[1] are the two heroes.
            Transform[] rows = GameObject.Find("HeroListUI/Scroll/Grid").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToArray();

            // One tap on each: the first hero's one is sent, and the second spends no more untapped.
            Click(rows[0].gameObject);
            Click(rows[1].gameObject);
            Wait(2);
            // The second row records one pending use of its own.
            Assert.Equal("X1", rows[1].Find("Exp/Used").GetComponent<UILabel>().text);
            // A count of 2 means only the first row's use has been sent so far.
            Program.RunUntil(() => User().items.Single(i => i.gid == ExpItem).count == 2);
            Press("HeroListUI/Close");
            // Closing the list sends the second row's pending use, leaving 3 − 1 − 1 = 1.
            Program.RunUntil(() => User().items.Single(i => i.gid == ExpItem).count == 1);
        }

        /// <summary>
        /// A tavern from the building list, then its gold draws (the free ones, then paid) until the
        /// account holds what the test needs.
        /// </summary>
        private static void Draw(Func<bool> enough)
        {
            // Each call builds a new tavern through ArmyTests.Build and opens it by selecting its
            // centre.
            PBViewBuilding tavern = ArmyTests.Build(Tavern);
            Select((float)tavern.centerX, (float)tavern.centerY);
            Press(Menu + "ButtonFeature");
            Program.RunUntil(() => GameObject.Find("BistroUI/Small") != null);
            Press("BistroUI/Small");
            // At most 40 rounds, so a predicate that never holds still ends the loop; enough is
            // checked before each Continue.
            for (int i = 0; i < 40 && !enough(); i++)
            {
                // Continue is pressed only after RecruitReqeustFlag clears, so no draw is
                // requested while another is still unanswered.
                Program.RunUntil(() => !Http_HeroManagemnet_Sender.RecruitReqeustFlag && GameObject.Find("BistroLotteryUI/Continue") != null);
                Press("BistroLotteryUI/Continue");
            }
            // The last draw's answer must land and the predicate hold before the screen is closed.
            Program.RunUntil(() => !Http_HeroManagemnet_Sender.RecruitReqeustFlag && enough());
            Wait(1);
            Press("BistroLotteryUI/Close");
        }

        /// <summary>
        /// Exp items bought in the shop's sender and used on the hero, as the hero list uses them.
        /// </summary>
        private static void Feed(PBViewHero hero, int count)
        {
            // The level is captured before the items so the wait can detect any rise.
            int level = hero.level;
            HttpItemSender.SendBuyItemRequset(ExpItem, 0, count);
            // The wait needs the stack to equal count exactly, so it relies on the account holding
            // no earlier stack of this item.
            Program.RunUntil(() => User().items.Any(i => i.gid == ExpItem && i.count == count));
            // The first stack of the item is used with all count items on the hero.
            HttpItemSender.SendPBItemUseMessage(User().items.First(i => i.gid == ExpItem).id, count, hero.id);
            Program.RunUntil(() => Heroes()[hero.id].level > level);
        }

        private static void Promote(PBViewHero keeper, PBViewHero given)
        {
            Http_HeroManagemnet_Sender.SendHeroPromoteRequest(keeper.id, given.id);
            // The promote counts as done once the given hero leaves the dictionary.
            Program.RunUntil(() => !Heroes().ContainsKey(given.id));
        }

        private static DataSysWarrior Warriors() => App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;

        private static System.Collections.Generic.Dictionary<long, PBViewHero> Heroes() => Warriors().GetHeroDic();

        private static int Souls(int heroGid)
        {
            int soul = App.Instance.configMgr.GetHeroConf(heroGid).hero.sfId;
            // A soul id with no entry counts as 0 souls.
            return Warriors().GetSoulDic().TryGetValue(soul, out PBViewSoulFragment held) ? held.count : 0;
        }

        private static GameObject SoulItem(int heroGid)
        {
            int soul = App.Instance.configMgr.GetHeroConf(heroGid).hero.sfId;
            // The null-conditional yields null while the list isn't open, and only active rows are
            // matched against the soul id from the hero's conf.
            return GameObject.Find("HeroSoulList/Scroll/Grid")?.transform.Cast<Transform>()
                .Select(t => t.gameObject).FirstOrDefault(g => g.activeSelf && g.GetComponent<HeroImprintItem>().ID == soul);
        }

        private static GameObject TopItem(string name)
        {
            return GameObject.Find("BattleListUI/Panel/Contents/TopBoard/Grid")?.transform.Cast<Transform>()
                .Select(t => t.gameObject).FirstOrDefault(g => g.activeSelf && g.transform.Find("Name").GetComponent<UILabel>().text == name);
        }

        private static void Click(GameObject item)
        {
            // DontRequireReceiver means an object without an OnClick handler raises no error, and
            // the two frames let the handlers run before the next step.
            item.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            Frames(2);
        }
    }
}
