/*
 * Tests what the server starts for a player rather than the player's own actions: the newbie guide
 * a level-up opens, and the notice a player gets when another player helped a building. It reuses
 * BuildingTests' helpers through using static, logs accounts back in through LoginAs and reads the
 * guide's state from App.Instance.NewbieGuideMgr.
 */
using System.Linq;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using Xunit;
using static LittleEmpire2.Tests.BuildingTests;

namespace LittleEmpire2.Tests
{
    /// <summary>
    /// What the stand-in starts on its own: the guide a new level opens, and the notification of
    /// another player's help.
    /// </summary>
    [Collection("Program")]
    public class GuideTests
    {
        /// <summary>
        /// A finished task raises the level, which starts guide 10. Changing account clears the
        /// guide, and logging back in restarts it. Following the task link the step points at
        /// completes the guide and opens the adventure chapters.
        /// </summary>
        [Fact]
        public void TheLevelATaskRaisesStartsItsGuideWhichIsBackAfterALogin()
        {
            NewPlayer();
            // The account's email is kept as the key LoginAs needs to come back to it.
            string key = Accounts.GetLastLoginUserAccount().email;
            // A new player's level opens no guide.
            Assert.Null(App.Instance.NewbieGuideMgr.currentGuides);

            Press("MainUI/Camera/Panel/BottomRight/ButtonTask");
            Program.RunUntil(() => GameObject.Find("TaskListUI/Scroll/Grid/TaskItem(Clone)") != null);
            // The finished task's row is picked among the active rows by its name label; Single
            // fails if none or several match.
            Transform finished = GameObject.Find("TaskListUI/Scroll/Grid").transform.Cast<Transform>().Single(r => r.gameObject.activeSelf && r.Find("Name").GetComponent<UILabel>().text == "拥有金矿");
            finished.gameObject.SendMessage("OnClick");
            // Waits for both the level-up screen and a current guide.
            Program.RunUntil(() => GameObject.Find("PlayerUpgradeUI/Close") != null && App.Instance.NewbieGuideMgr.currentNewbieGuide != null);
            // Level 2 opens guide 10: its one step points at the adventure button, not forced.
            Assert.Equal(10, App.Instance.NewbieGuideMgr.currentNewbieStep);
            // The step's arrow path is relative to the main screen's root.
            Assert.Equal("Camera/Panel/BottomRight/ButtonInstance", App.Instance.NewbieGuideMgr.currentNewbieGuide.mArrowDesc.ObjPath);
            Assert.Equal("点击冒险，去打第一关", App.Instance.NewbieGuideMgr.currentNewbieGuide.mTextDesc.PromptText);
            Assert.False(App.Instance.NewbieGuideMgr.isForce);
            // The task complete, level-up and task list screens are closed before the main screen
            // is checked.
            Press("TaskCompleteUI/Ok");
            Press("PlayerUpgradeUI/Close");
            Press("TaskListUI/Close");
            // On the main screen the step draws its ring and hand.
            Program.RunUntil(() => UnityEngine.Internal.PlayerLoop.Drawn.Any(d => d.StartsWith("icon_shou ")));

            // Changing account drops the running guide; the account's login starts it again.
            Press("MainUI/Camera/Panel/BottomRight/ButtonCastle");
            // The player info screen, opened from the castle button, holds the change account
            // button.
            Program.RunUntil(() => GameObject.Find("PlayerInfoUI/ChangeAccount") != null);
            Press("PlayerInfoUI/ChangeAccount");
            Program.RunUntil(() => App.Instance.GameStateMgr.CurrentState is LoginState);
            // Back at login, no guide is running.
            Assert.Null(App.Instance.NewbieGuideMgr.currentGuides);
            // Logging the same account in again brings guide 10 back.
            LoginAs(key);
            Program.RunUntil(() => App.Instance.NewbieGuideMgr.currentNewbieGuide != null);
            Assert.Equal(10, App.Instance.NewbieGuideMgr.currentNewbieStep);

            // The adventure task's link the step points at ends the guide and opens the chapters.
            Press("MainUI/Camera/Panel/BottomRight/ButtonTask");
            Program.RunUntil(() => GameObject.Find("TaskListUI/Scroll/Grid/TaskItem(Clone)") != null);
            // The link button of the adventure task is clicked, found through its row's name
            // label.
            GameObject.Find("TaskListUI/Scroll/Grid").transform.Cast<Transform>().Single(r => r.gameObject.activeSelf && r.Find("Name").GetComponent<UILabel>().text == "冒险第一关").Find("BtnLink").gameObject.SendMessage("OnClick");
            Program.RunUntil(() => App.Instance.NewbieGuideMgr.completed);
            Program.RunUntil(() => App.Instance.GameStateMgr.CurrentState is AdventureChapterState, 20);
            // The link names the chapter's first level, whose chapter opens on its levels.
            Program.RunUntil(() => GameObject.Find("Chapters/LevelCanvas/LevelBtn1001") != null);
        }

        /// <summary>
        /// A first player starts a mine upgrade, and a second new player finds them among the
        /// players around, visits and helps speed it up. The helper sees no notice. The first
        /// player, logged back in, gets a dialog naming the helper.
        /// </summary>
        [Fact]
        public void APlayerWhoseBuildingWasHelpedIsToldAtHisNextLogin()
        {
            NewPlayer();
            // The first account's key and id are kept: the id finds its row in the friends list,
            // and the key logs it back in.
            string alice = Accounts.GetLastLoginUserAccount().email;
            long aliceId = User().userInfo.id;
            Select(-4, 4);
            Press(Menu + "ButtonUpgrade");
            Program.RunUntil(() => GameObject.Find("BuildingUpgradeInfoUI/Upgrade") != null);
            Press("BuildingUpgradeInfoUI/Upgrade");
            // Status 4 on the mine, key 2, is waited for before the second player is made.
            Program.RunUntil(() => Buildings().Single(b => b.key == 2).status == 4);

            // A second NewPlayer switches to a new account, whose name is expected in the first
            // player's notice.
            NewPlayer();
            string bob = User().userInfo.name;
            Press("MainUI/Camera/Panel/BottomRight/ButtonFriends");
            Press("FriendsUI/TabAround");
            // Rows are matched by their Id label against the first player's id as text.
            Program.RunUntil(() => GameObject.Find("FriendsUI/Scroll/Grid").transform.Cast<Transform>().Any(r => r.gameObject.activeSelf && r.Find("Id").GetComponent<UILabel>().text == aliceId.ToString()));
            GameObject.Find("FriendsUI/Scroll/Grid").transform.Cast<Transform>().First(r => r.gameObject.activeSelf && r.Find("Id").GetComponent<UILabel>().text == aliceId.ToString()).SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            Program.RunUntil(() => GameObject.Find("PlayerInteractionUI/Visit") != null);
            Press("PlayerInteractionUI/Visit");
            // Visiting puts the game in ViewOtherState, with the speed-up help button shown in the
            // visited city.
            Program.RunUntil(() => GameObject.Find("HelpSpeedUpUI(Clone)") != null && App.Instance.GameStateMgr.CurrentState is ViewOtherState);
            Press("HelpSpeedUpUI(Clone)");
            // The wait ends when the current user's helpUserInfo.beHelpedCount reaches 1.
            Program.RunUntil(() => User().helpUserInfo.beHelpedCount == 1);
            // The helper is told nothing.
            Assert.False(App.Instance.GUIFrameMgr.IsActive(GUIFrameID.DescriptionDialog));

            LoginAs(alice);
            Program.RunUntil(() => GameObject.Find("DescriptionDialogUI/Close") != null);
            Assert.Equal("好友帮助", Label("DescriptionDialogUI/Title").text);
            // The description is the helper's name followed by a fixed phrase.
            Assert.Equal(bob + "帮你的建筑加速了", Label("DescriptionDialogUI/Description").text);
            Press("DescriptionDialogUI/Close");
            // Closing it leaves no description dialog active.
            Assert.False(App.Instance.GUIFrameMgr.IsActive(GUIFrameID.DescriptionDialog));
        }
    }
}
