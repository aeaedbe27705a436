using System.Linq;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using UnityEngine;
using VALRORIO;
using VALRORIO.Data;
using VALRORIO.Highlord;
using Xunit;
using static LittleEmpire2.Tests.BuildingTests;

namespace LittleEmpire2.Tests
{
    /// <summary>
    /// The adventure chapters (their levels' fights, sweeps and star chests), the event raid and the
    /// battle they play, worked as a player does, against the stand-in.
    /// </summary>
    [Collection("Program")]
    public class AdventureTests
    {
        const string Levels = "Chapters/LevelCanvas/", Info = "AdventureLevelInfo/";
        const string Board = "BattleMainUI/Camera/MainPlane/";

        [Fact]
        public void TheMainMenuOpensTheChaptersAndAChaptersLevels()
        {
            NewPlayer();
            // The second chapter waits for the first one's levels; in the first, the second level
            // waits for the first.
            OpenChapter(() =>
            {
                Assert.NotNull(GameObject.Find("Chapters/ChapterButtonSet/ChapterButton81000002/Locked"));
                Assert.Null(GameObject.Find("Chapters/ChapterButtonSet/ChapterButton81000002/Open"));
                Assert.Equal("0/6", Label("Chapters/ChapterButtonSet/ChapterButton81000001/Open/Star").text);
                Press("Chapters/ChapterButtonSet/ChapterButton81000002");
                Program.RunUntil(() => GameObject.Find("ToastUI(Clone)/Camera/Message") != null && Label("ToastUI(Clone)/Camera/Message").text == "请先通关上一章");
                // A sync before a level is chosen leaves the level panel shown on entry as it is
                // (the user data's change reaches its listeners after the panel's).
                int changes = 0;
                System.Action<DataSysUser> count = user => changes++;
                DataSysUser users = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
                users.Change += count;
                LittleEmpire2.GameLogic.HttpMsgSender.HttpGeneralSender.SendSyncRequest();
                Program.RunUntil(() => changes > 0);
                users.Change -= count;
                Wait(1);
            });
            Assert.True(Locked(1002));
            Assert.False(Locked(1001));
            Assert.Equal("0", Label("Chapters/ChestInfoBoard/Earned").text);

            OpenLevel(1001);
            Assert.Equal("林间小路", Label(Info + "Level").text);
            Assert.Equal("3/3", Label(Info + "ChallengeCount").text);
            Assert.Equal("6", Label(Info + "Stamina").text);
        }

        [Fact]
        public void AWonLevelShowsItsStarsAndALevelWithoutAttemptsOrStaminaIsRefused()
        {
            NewPlayer();
            var hero = HeroIntoTheLine();
            OpenChapter();

            // Each won level comes back to the chapter with its star; the next level opens. Its hero
            // has the row's hero experience.
            OpenLevel(1001);
            Fight(Info + "Difficult0/FightButton0");
            Assert.Equal(10, (App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior).GetHeroDic()[hero.id].xp);
            Assert.Equal("icon_pve_level", Sprite(Levels + "LevelBtn1001/Stars/Star1"));
            Assert.Equal("icon_pve_level_gray", Sprite(Levels + "LevelBtn1001/Stars/Star2"));
            Assert.False(Locked(1002));
            OpenLevel(1002);
            Fight(Info + "Difficult0/FightButton0");
            Assert.Equal("icon_pve_level", Sprite(Levels + "LevelBtn1002/Stars/Star1"));
            Assert.Equal("2", Label("Chapters/ChestInfoBoard/Earned").text);
            Assert.Equal(30 - 6 - 20, User().stamina);

            // The second level's one attempt is used; the first one's 6 stamina are not there.
            OpenLevel(1002);
            Press(Info + "Difficult0/FightButton0");
            Program.RunUntil(() => GameObject.Find("ToastUI(Clone)/Camera/Message") != null);
            Assert.Equal("今日挑战次数已用完", Label("ToastUI(Clone)/Camera/Message").text);
            OpenLevel(1001);
            Press(Info + "Difficult0/FightButton0");
            Program.RunUntil(() => GameObject.Find("CommonDialogUI/Message") != null);
            Assert.Equal("行动力不足，使用道具可恢复10点行动力", Label("CommonDialogUI/Message").text);
            Assert.True(App.Instance.GameStateMgr.CurrentState is AdventureChapterState);
            // Its buttons read their words; with none held the item is not used, one is bought
            // as often as asked.
            Assert.Equal("购买", Label("CommonDialogUI/Feature1/Label").text);
            Assert.Equal("使用道具", Label("CommonDialogUI/Feature2/Label").text);
            foreach (string[] step in new[] { new[] { "Feature2", "没有该道具" }, new[] { "Feature1", "购买成功" } })
            {
                Press("CommonDialogUI/" + step[0]);
                Program.RunUntil(() => GameObject.Find("ToastUI(Clone)/Camera/Message") != null && Label("ToastUI(Clone)/Camera/Message").text == step[1]);
                OpenLevel(1001);
                Press(Info + "Difficult0/FightButton0");
                Program.RunUntil(() => GameObject.Find("CommonDialogUI/Message") != null);
            }
            // A second one too: the bread has no daily limit.
            int mojo = User().mojo;
            Press("CommonDialogUI/Feature1");
            Program.RunUntil(() => User().mojo < mojo);

            // With the item's stamina, the second difficulty's win opens the third, which is lost:
            // its result lists no losses (the dead hero is not one), and it takes nothing.
            Press(Info + "Difficult0/FightButton0");
            Program.RunUntil(() => GameObject.Find("CommonDialogUI/Feature2") != null);
            int stamina = User().stamina;
            Press("CommonDialogUI/Feature2");
            Program.RunUntil(() => User().stamina >= stamina + 10);
            OpenLevel(1001);
            Fight(Info + "Difficult1/FightButton1");
            stamina = User().stamina;
            OpenLevel(1001);
            Fight(Info + "Difficult2/FightButton2", false);
            Assert.True(User().stamina >= stamina);

            // Closing the cleared chapter opens the next one, its lock faded out.
            Press("Chapters/LevelMapClose");
            Program.RunUntil(() => GameObject.Find("Chapters/ChapterButtonSet/ChapterButton81000002/Open") != null && GameObject.Find("Chapters/ChapterButtonSet/ChapterButton81000002/Locked") == null);
        }

        [Fact]
        public void ASweepOfAWonLevelPlaysItsAttemptsLeftForTheirRewards()
        {
            NewPlayer();
            HeroIntoTheLine();
            OpenChapter();
            OpenLevel(1001);
            Fight(Info + "Difficult0/FightButton0");
            int gold = User().gold;

            OpenLevel(1001);
            Press(Info + "Difficult0/SweepButton0");
            Program.RunUntil(() => GameObject.Find("AdventureSweepResult/Scroll/Round(Clone)/Gold") != null);
            Transform[] rounds = GameObject.Find("AdventureSweepResult/Scroll").transform.Cast<Transform>().ToArray();
            Assert.Equal(2, rounds.Length);
            Assert.All(rounds, r => Assert.Equal("10", r.Find("Gold").GetComponent<UILabel>().text));
            Assert.All(rounds, r => Assert.Equal("10", r.Find("Exp").GetComponent<UILabel>().text));
            Assert.Equal(gold + 20, User().gold);
            Assert.Equal(30 - 3 * 6, User().stamina);
            Press("AdventureSweepResult/Close");
            OpenLevel(1001);
            Assert.Equal("0/3", Label(Info + "ChallengeCount").text);
        }

        [Fact]
        public void AChaptersStarChestOpensOnceItsStarsAreThere()
        {
            NewPlayer();
            HeroIntoTheLine();
            OpenChapter();
            OpenLevel(1001);
            Fight(Info + "Difficult0/FightButton0");
            Press("Chapters/ChestInfoBoard");
            Program.RunUntil(() => GameObject.Find("AdventureReward/Chest1/Withdraw") != null);

            // The second chest needs 3 stars, the first one 1.
            Press("AdventureReward/Chest1/Withdraw");
            Program.RunUntil(() => GameObject.Find("ToastUI(Clone)/Camera/Message") != null);
            Assert.Equal("星星不足", Label("ToastUI(Clone)/Camera/Message").text);
            int gold = User().gold;
            Press("AdventureReward/Chest0/Withdraw");
            Program.RunUntil(() => GameObject.Find("ReceiveRewardPanel/Content/Items/Grid/RewardItem(Clone)") != null);
            Assert.Equal("50", Label("ReceiveRewardPanel/Content/Items/Grid/RewardItem(Clone)/Count").text);
            Assert.Equal(gold + 50, User().gold);
            Assert.Null(GameObject.Find("AdventureReward/Chest0/Withdraw"));
            Assert.NotNull(GameObject.Find("AdventureReward/Chest0/Got"));
        }

        [Fact]
        public void TheAshlandsRaidIsFoughtForItsRewards()
        {
            NewPlayer();
            HeroIntoTheLine();
            Press("MainUI/Camera/Panel/BottomRight/ButtonCreate");
            Program.RunUntil(() => GameObject.Find("BuildingList/TabOrnament") != null);
            Press("BuildingList/TabOrnament");
            GameObject.Find("BuildingList/Scroll/Grid").transform.Cast<Transform>()
                .First(t => t.gameObject.activeSelf && t.Find("Name").GetComponent<UILabel>().text == "灰烬之地").gameObject.SendMessage("OnClick");
            Program.RunUntil(() => GameObject.Find(CreateMenu + "ButtonCreateOk") != null);
            Wait(2);
            Press(CreateMenu + "ButtonCreateOk");
            Program.RunUntil(() => Buildings().Any(b => b.type == 10000018 && b.status == 0), 30);
            if (GameObject.Find(CreateMenu + "ButtonCreateCancel") != null)
            {
                Press(CreateMenu + "ButtonCreateCancel");
            }
            Wait(1);
            var ashland = Buildings().Single(b => b.type == 10000018);
            Select(ashland.centerX, ashland.centerY);
            Press(Menu + "ButtonFeature");
            Program.RunUntil(() => GameObject.Find("EventAdventureUI/Raid0/Entry") != null);
            Assert.Equal("哥布林突袭", Label("EventAdventureUI/Raid0/Name").text);
            // The third raid is closed: its card tells its description.
            Press("EventAdventureUI/Raid2/Entry");
            Program.RunUntil(() => GameObject.Find("CommonDialogUI/Message") != null);
            Assert.Equal("周末开放：击败训练假人获得金币", Label("CommonDialogUI/Message").text);
            Press("CommonDialogUI/Ok");
            Press("EventAdventureUI/Raid0/Entry");
            Program.RunUntil(() => GameObject.Find("EventAdventureLevelInfo/FightButton0") != null);
            Assert.Equal("3/3", Label("EventAdventureLevelInfo/ChallengeCount").text);
            int gold = User().gold;

            Fight("EventAdventureLevelInfo/FightButton0");
            Assert.True(App.Instance.GameStateMgr.CurrentState is BuildingState);
            Assert.Equal(gold + 30, User().gold);
            Program.RunUntil(() => GameObject.Find("EventAdventureLevelInfo/ChallengeCount") != null);
            Assert.Equal("2/3", Label("EventAdventureLevelInfo/ChallengeCount").text);
        }

        [Fact]
        public void AHeroSkillTappedInTheBattleChangesItAndItsPlaybackReplaysToTheSameEnd()
        {
            NewPlayer();
            HeroIntoTheLine();
            OpenChapter();
            OpenLevel(1001);
            Press(Info + "Difficult0/FightButton0");
            Program.RunUntil(() => GameObject.Find(Board + "SmallControlBoard/AutoFormation") != null, 20);
            Wait(1);
            Press(Board + "SmallControlBoard/AutoFormation");
            Wait(1);
            Press(Board + "Confirm");
            // The battle runs frame by frame; once the hero's skill has charged, the hero is tapped.
            Program.RunUntil(() => GameObject.Find("BattleMainUI/Camera/Heroes/Hero1") != null, 20);
            Wait(3);
            Press("BattleMainUI/Camera/Heroes/Hero1");
            Program.RunUntil(() => GameObject.Find("BattleResultUI/Quit") != null, 60);
            Assert.NotNull(GameObject.Find("BattleResultUI/Win"));

            // The tap is in the playback, and the same battle without it ends on another frame.
            PlaybackData played = DataSysPlayBackData.CACHE_AdventureInstancePlayBackData;
            Assert.NotEmpty(played.manipulationsData);
            PlaybackData untapped = new PlaybackData { versionId = played.versionId, configVersionId = played.configVersionId, randomSeed = played.randomSeed, mode = played.mode };
            untapped.leftArmyData.AddRange(played.leftArmyData);
            untapped.rightArmyData.AddRange(played.rightArmyData);
            BattleManager tapped = Replay(played), plain = Replay(untapped);
            Assert.True(tapped.result.Win);
            Assert.NotEqual(plain.Frame, tapped.Frame);

            // The result screen's replay plays it to the same end: the enemy's wall down.
            Press("BattleResultUI/PlayPlayBack");
            Program.RunUntil(() => GameObject.Find("BattleMainUI/Camera/PlayBackQuit") != null, 60);
            Assert.Equal("0/100", Label("BattleMainUI/Camera/EnemyHead/WallNum").text);
        }

        // A playback run to its end on the battle engine, as the game steps it.
        private static BattleManager Replay(PlaybackData playback)
        {
            BattleManager manager = new BattleManager(0.62f, 6, 5, 2, 0, 0);
            bool finished = false;
            manager.OnFinish += () => finished = true;
            manager.PrepareReplay(PlaybackUtils.Decode(playback), false);
            manager.Fight();
            for (int i = 0; !finished && i < 3600 * 30; i++) manager.Update(1f / 30f);
            Assert.True(finished);
            return manager;
        }

        // From the main menu to the first chapter's levels (checking the chapters on the way).
        private static void OpenChapter(System.Action chapters = null)
        {
            Press("MainUI/Camera/Panel/BottomRight/ButtonInstance");
            Program.RunUntil(() => GameObject.Find("Chapters/ChapterButtonSet/ChapterButton81000001") != null);
            Wait(1.5);
            chapters?.Invoke();
            Press("Chapters/ChapterButtonSet/ChapterButton81000001");
            Program.RunUntil(() => GameObject.Find(Levels + "LevelBtn1002") != null);
        }

        private static void OpenLevel(int levelId)
        {
            Press(Levels + "LevelBtn" + levelId);
            Program.RunUntil(() => GameObject.Find(Info + "Level") != null && Label(Info + "Level").text == App.Instance.TextMgr.GetMutiText("instance_level_" + levelId));
        }

        // A fight button's battle, the line set up by the battle screen, to its won (or lost) result,
        // with none of the player's units listed dead, and back to the screen the battle came from.
        private static void Fight(string button, bool win = true)
        {
            Press(button);
            Program.RunUntil(() => GameObject.Find(Board + "SmallControlBoard/AutoFormation") != null, 20);
            Wait(1);
            Press(Board + "SmallControlBoard/AutoFormation");
            Wait(1);
            Press(Board + "Confirm");
            Program.RunUntil(() => GameObject.Find("BattleResultUI/DeadWarriors") != null, 60);
            Assert.NotNull(GameObject.Find(win ? "BattleResultUI/Win" : "BattleResultUI/Fail"));
            Assert.Null(GameObject.Find("BattleResultUI/DeadWarriors/MyScroll/Grid/MyDeadItem(Clone)"));
            Press("BattleResultUI/Quit");
            Program.RunUntil(() => !(App.Instance.GameStateMgr.CurrentState is Battle3DState) && !(App.Instance.GameStateMgr.CurrentState is LoadingState), 20);
            Wait(1);
        }

        private static bool Locked(int levelId)
        {
            return GameObject.Find(Levels + "LevelBtn" + levelId).transform.Find("Lock").gameObject.activeSelf;
        }

        private static string Sprite(string path)
        {
            return GameObject.Find(path).GetComponent<UISprite>().spriteName;
        }
    }
}
