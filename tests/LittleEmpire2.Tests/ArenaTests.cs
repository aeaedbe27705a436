using System.Linq;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using Xunit;
using static LittleEmpire2.Tests.BuildingTests;

namespace LittleEmpire2.Tests
{
    /// <summary>
    /// The arena between two accounts of the stand-in: the opponents list, the top list and a
    /// challenge, worked as a player does.
    /// </summary>
    [Collection("Program")]
    public class ArenaTests
    {
        const string Board = "BattleMainUI/Camera/MainPlane/";

        [Fact]
        public void AChallengeIsFoughtForPowerAndMovesTheScore()
        {
            string alice = Defender();
            // Her portrait, which her opponents see.
            User().userInfo.icon = 2;
            typeof(App).Assembly.GetType("LittleEmpire2.GameLogic.HttpMsgSender.HttpSocialSender").GetMethod("SendChangeHeadIconRequset").Invoke(null, null);
            Wait(1);
            NewPlayer();
            // Named, the player is ranked at once (after Alice, as the sync would rank him).
            Assert.NotEqual(0, User().arena.rank);
            HeroIntoTheLine();
            int power = User().power;
            bool won = Challenge(alice);

            // Two points spent, as the stand-in keeps them (the answer tells the time to the next point).
            Assert.Equal(power - 2, User().power);
            Assert.Equal(won ? 10 : 0, User().arena.score);
            // One attack counted; a win's score is its reward; the opponent's portrait; the time left
            // to the ranking's rewards.
            Assert.Equal(1, User().arena.attackNum);
            Assert.Equal(won ? new[] { 98000011, 10, 0 } : new int[0], ((System.Collections.Generic.List<int>)typeof(App).Assembly.GetType("LittleEmpire2.GameLogic.UI.BattleResultFrame").GetField("decompRewards").GetValue(null)).ToArray());
            Assert.Equal(2, DataSysBattleList.opponentBattleData.userSimple.icon);
            Assert.True((App.Instance.DataSysMgr.GetDataSys(DataSysID.BattleList) as DataSysBattleList).ArenaRewardLeftTime > 0);
            Press("BattleResultUI/Quit");
            Program.RunUntil(() => App.Instance.GameStateMgr.CurrentState is BuildingState, 20);
        }

        /// <summary>
        /// A new named player with its hero in the line and as its arena defence (the layout the
        /// defence formation screen sends); gives the name.
        /// </summary>
        internal static string Defender()
        {
            NewPlayer();
            PBViewHero hero = HeroIntoTheLine();
            PBViewLayout layout = new PBViewLayout();
            layout.heroLayoutData.AddRange(new long[] { hero.id, hero.gid, 1, 0 });
            typeof(App).Assembly.GetType("LittleEmpire2.GameLogic.HttpMsgSender.HttpBattleSender").GetMethod("SendLayoutArmyMessageRequset").Invoke(null, new object[] { layout });
            Program.RunUntil(() => User().layoutHeros.Any(h => h.id == hero.id));
            return User().userInfo.name;
        }

        /// <summary>
        /// The arena's challenge of that player, fought to its result screen; gives whether it was won.
        /// </summary>
        internal static bool Challenge(string name)
        {
            Press("MainUI/Camera/Panel/BottomRight/ButtonBattle");
            Program.RunUntil(() => Row("PvpBoard", name) != null);
            Row("PvpBoard", name).transform.Find("BattleBtn").gameObject.SendMessage("OnClick");
            Program.RunUntil(() => GameObject.Find(Board + "SmallControlBoard/AutoFormation") != null, 20);
            Wait(1);
            Press(Board + "SmallControlBoard/AutoFormation");
            Press(Board + "Confirm");
            Program.RunUntil(() => GameObject.Find("BattleResultUI/Quit") != null, 60);
            // The fight's summary as the result screen shows it.
            return ((PBBattleSummaryMessage)typeof(App).Assembly.GetType("LittleEmpire2.GameLogic.UI.BattleResultFrame").GetField("battleReport").GetValue(null)).leftWin;
        }

        static GameObject Row(string board, string name)
        {
            return GameObject.Find("BattleListUI/Panel/Contents/" + board + "/Grid")?.transform.Cast<Transform>()
                .Select(t => t.gameObject).FirstOrDefault(g => g.activeSelf && g.transform.Find("Name").GetComponent<UILabel>().text == name);
        }
    }
}
