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
    /// Heroes from the tavern, their skills and their stars, worked as a player does, against the
    /// stand-in (the tavern's rows: a gold draw of 20 with 2 free draws a day, an elite draw of 10
    /// mojo with 1 free, ten elite draws for 90 mojo).
    /// </summary>
    [Collection("Program")]
    public class HeroRecruitTests
    {
        const string Lottery = "BistroLotteryUI/";

        [Fact]
        public void TheTavernsDrawsGiveHeroesOrSoulsForTheirCostAndADrawWithoutItsMojoIsRefused()
        {
            NewPlayer();
            OpenTavern();

            // Both of the day's free gold draws, the second from the draw's own Continue.
            int gold = User().gold;
            Press("BistroUI/Small");
            Program.RunUntil(() => Shown(Lottery + "Continue") && GameObject.Find(Lottery + "Continue").GetComponent<BoxCollider>().enabled, 20);
            Press(Lottery + "Continue");
            Program.RunUntil(() => DataSysHeroRecruit.DailyCustomCount == 2 && Shown(Lottery + "Continue") && GameObject.Find(Lottery + "Continue").GetComponent<BoxCollider>().enabled, 20);
            Assert.Equal(gold, User().gold);
            Wait(2);
            Press(Lottery + "Close");
            Program.RunUntil(() => !App.Instance.GUIFrameMgr.IsActive(GUIFrameID.BistroLottery));
            OpenTavern();

            // The first elite draw is free and a hero (one the player has comes as its souls).
            int heroesBefore = User().heroes.Count, soulsBefore = User().soulFragments.Sum(s => s.count);
            Press("BistroUI/Middle");
            Program.RunUntil(() => Shown(Lottery + "Continue"), 20);
            Assert.Equal(100, User().mojo);
            Assert.True(User().heroes.Count == heroesBefore + 1 || User().soulFragments.Sum(s => s.count) > soulsBefore);
            Assert.Contains(User().heroes, h => App.Instance.TextMgr.GetMutiText("hero_name_" + h.gid) == Label(Lottery + "Reward/Name").text);

            // Ten more for 90 mojo: each shown reward is in the account.
            Press(Lottery + "Close");
            Program.RunUntil(() => !App.Instance.GUIFrameMgr.IsActive(GUIFrameID.BistroLottery));
            int heroes = User().heroes.Count, souls = User().soulFragments.Sum(s => s.count);
            OpenTavern();
            Assert.Equal(App.Instance.TextMgr.GetMutiText("text_293"), Label("BistroUI/Middle/Info").text);
            Press("BistroUI/Big");
            Program.RunUntil(() => User().mojo == 10 && Shown(Lottery + "Continue"), 30);
            Transform[] shown = GameObject.Find(Lottery + "Ten/Grid").transform.Cast<Transform>().ToArray();
            Assert.Equal(10, shown.Length);
            int shownSouls = shown.Where(t => IsSoulName(t.Find("Name").GetComponent<UILabel>().text))
                .Sum(t => t.Find("Num").GetComponent<UILabel>().text == "" ? 1 : int.Parse(t.Find("Num").GetComponent<UILabel>().text));
            Assert.Equal(souls + shownSouls, User().soulFragments.Sum(s => s.count));
            Assert.Equal(heroes + 10 - shown.Count(t => IsSoulName(t.Find("Name").GetComponent<UILabel>().text)), User().heroes.Count);

            // Ten again with 10 mojo left: the stand-in refuses, the client shows its message.
            Press(Lottery + "Continue");
            Program.RunUntil(() => Shown("CommonDialogUI/Message"));
            Assert.Equal(App.Instance.TextMgr.GetMutiText("error_24"), Label("CommonDialogUI/Message").text);
            Assert.Equal(10, User().mojo);
            Press("CommonDialogUI/Ok");
        }

        [Fact]
        public void AHeroSkillGoesUpForItsGoldUntilTheHeroLevelItsNextStepNeeds()
        {
            NewPlayer();
            PBViewHero hero = OpenHeroInformation();
            Press("HeroInformationUI/TabSkill");
            Assert.Equal("Lv1", Label("HeroInformationUI/Skill/Lv").text);
            Assert.Equal("50", Label("HeroInformationUI/Skill/Cost/Gold").text);
            int gold = User().gold;

            Press("HeroInformationUI/Skill/Cost/Add");
            Program.RunUntil(() => Warriors().GetHero(hero.id).skill1Level == 1 && User().gold == gold - 50);
            Assert.Equal("Lv2", Label("HeroInformationUI/Skill/Lv").text);
            Assert.Equal("100", Label("HeroInformationUI/Skill/Cost/Gold").text);

            // The next step needs hero level 2 (1 counted from 0): refused by the client's check.
            Press("HeroInformationUI/Skill/Cost/Add");
            Program.RunUntil(() => Label("ToastUI(Clone)/Camera/Message").text == string.Format(App.Instance.TextMgr.GetMutiText("text_420"), "2"));
            Wait(1);
            Assert.Equal(1, Warriors().GetHero(hero.id).skill1Level);
            Assert.Equal(gold - 50, User().gold);
        }

        [Fact]
        public void AHeroEvolvesToItsNextStarForItsSoulsAndWithoutThemIsRefused()
        {
            NewPlayer();
            PBViewHero hero = OpenHeroInformation();
            int soul = App.Instance.configMgr.GetHeroConf(hero.gid, 0).hero.sfId;

            // No souls yet: the client's message, nothing sent.
            Press("HeroInformationUI/Attr/AdvButton");
            Program.RunUntil(() => Shown("ToastUI(Clone)/Camera/Message") && Label("ToastUI(Clone)/Camera/Message").text == App.Instance.TextMgr.GetMutiText("text_416"));
            Press("HeroInformationUI/Close");
            Press("HeroListUI/Close");

            // The tavern's gold draws until the hero's souls (2) are there.
            OpenTavern();
            Press("BistroUI/Small");
            for (int i = 0; i < 40 && Souls(soul) < 2; i++)
            {
                Program.RunUntil(() => Shown(Lottery + "Continue") && GameObject.Find(Lottery + "Continue").GetComponent<BoxCollider>().enabled, 20);
                Press(Lottery + "Continue");
            }
            Program.RunUntil(() => Shown(Lottery + "Continue"), 20);
            Press(Lottery + "Close");
            int souls = Souls(soul);

            OpenHeroInformation();
            Press("HeroInformationUI/Attr/AdvButton");
            Program.RunUntil(() => Warriors().GetHero(hero.id).star == 1 && Shown("HeroEvolveConformUI/Upgrade"));
            Assert.Equal("+1", Label("HeroEvolveConformUI/Upgrade").text);
            Assert.Equal(souls - 2, Souls(soul));
            Assert.EndsWith("+1", Label("HeroInformationUI/Model/Name").text);
            // The armour it had and has.
            Assert.Equal(new[] { "1", "2" }, new[] { "Before", "After" }.Select(c => Label("HeroEvolveConformUI/" + c + "/Def").text));
        }

        /// <summary>
        /// A tavern from the building list, its menu's function: the tavern screen.
        /// </summary>
        private static void OpenTavern()
        {
            PBViewBuilding tavern = Buildings().FirstOrDefault(b => b.type == 10000006)
                ?? ArmyTests.Build(10000006);
            Select((float)tavern.centerX, (float)tavern.centerY);
            Press(Menu + "ButtonFeature");
            Program.RunUntil(() => Shown("BistroUI/Small"));
        }

        /// <summary>
        /// The first hero's screen, from the temple's hero list; gives the hero.
        /// </summary>
        private static PBViewHero OpenHeroInformation()
        {
            Select(-20, 4);
            Press(Menu + "ButtonFeature3");
            Program.RunUntil(() => Shown("HeroListUI/Scroll/Grid/HeroItem(Clone)"));
            Press("HeroListUI/Scroll/Grid/HeroItem(Clone)");
            Program.RunUntil(() => Shown("HeroInformationUI/Attr/AdvButton"));
            return Warriors().GetHeroDic().Values.First();
        }

        private static bool Shown(string path) => GameObject.Find(path) != null;

        private static bool IsSoulName(string name) => new[] { "soul_name_28000001", "soul_name_28000002" }.Any(id => App.Instance.TextMgr.GetMutiText(id) == name);

        private static int Souls(int gid) => User().soulFragments.Where(s => s.gid == gid).Sum(s => s.count);

        private static DataSysWarrior Warriors() => App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
    }
}
