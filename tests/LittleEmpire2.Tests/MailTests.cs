/*
 * Drives the mail box through the client's own screens as players do, pressing buttons or sending
 * OnClick to rows, then waiting with Program.RunUntil until the client's state shows the server's
 * answer in MailController's lists, the friends data system or the current game state. Each test
 * starts from a new account. The letter and report tests make two accounts and move between them
 * with LoginAs, so everything one player does must finish before the login switches. Item and
 * FriendRow find shown rows and return null while their grid or row is absent. Click forwards
 * OnClick and then steps two frames before the next lookup.
 */
using System.Linq;
using LittleEmpire2.GameLogic.Controller;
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
    /// The mail box against the stand-in: the welcome mail and its attachments, letters between two
    /// accounts and the arena's battle reports, worked as players do.
    /// </summary>
    [Collection("Program")]
    public class MailTests
    {
        /// <summary>
        /// Shared prefix of the main screen's bottom-right buttons that open the mail box and the
        /// friends list.
        /// </summary>
        const string MainButtons = "MainUI/Camera/Panel/BottomRight/";

        [Fact]
        public void TheMailBoxSyncsTheWelcomeMailWhichIsReadAndRemoved()
        {
            NewPlayer();
            Press(MainButtons + "ButtonMail");
            // Item returns null until the System tab's grid exists and has a shown row, so this
            // wait also covers Mail2UI still being built.
            Program.RunUntil(() => Item("System") != null);
            Assert.Equal("Welcome", Item("System").transform.Find("Title").GetComponent<UILabel>().text);
            // Before the mail is opened, the single welcome mail counts as unread, both in general
            // and as system mail.
            Assert.True(MailController.Instance.HasUnreadMail());
            Assert.Equal(1, MailController.Instance.GetUnreadSysMailCount());

            // Opened it is read; removed it is gone from the box.
            Click(Item("System"));
            // Waits for the content screen and for the read flag together, because the read mark
            // can land after the screen shows, and the unread asserts below would then race it.
            Program.RunUntil(() => GameObject.Find("MailContentAttachUI/Remove") != null && MailController.Instance.MailList.Single().IsRead);
            Assert.False(MailController.Instance.HasUnreadMail());
            Assert.Equal(0, MailController.Instance.GetUnreadSysMailCount());
            Assert.Equal("Welcome", Label("MailContentAttachUI/Title").text);
            Assert.Equal("20", Label("MailContentAttachUI/Attachments/Attachment1/Count").text);
            Press("MailContentAttachUI/Remove");
            Program.RunUntil(() => GameObject.Find("CommonDialogUI/Ok") != null);
            Press("CommonDialogUI/Ok");
            // Removal counts as done only when the server mail list is empty and the tab's row is
            // gone, so the test waits for both.
            Program.RunUntil(() => MailController.Instance.ServerMailList.Count == 0 && Item("System") == null);
            Press("Mail2UI/Close");
        }

        [Fact]
        public void TheWelcomeMailsAttachmentsReachTheAccount()
        {
            NewPlayer();
            // Balances are taken before the claim so the asserts check the attachment's gain
            // rather than a new account's starting values.
            int gold = User().gold, mojo = User().mojo;
            Press(MainButtons + "ButtonMail");
            Program.RunUntil(() => Item("System") != null);
            Click(Item("System"));
            Program.RunUntil(() => GameObject.Find("MailContentAttachUI/GetAttachment") != null);
            Press("MailContentAttachUI/GetAttachment");
            // The asserts below rely on the account's gold and mojo already being updated when the
            // reward panel shows.
            Program.RunUntil(() => GameObject.Find("ReceiveRewardPanel/Close") != null);
            Assert.Equal(gold + 500, User().gold);
            Assert.Equal(mojo + 20, User().mojo);
            Press("ReceiveRewardPanel/Close");
            Press("Mail2UI/Close");
        }

        [Fact]
        public void ALetterWithoutTextIsRefusedAndTheOtherPlayerReadsAndAnswersIt()
        {
            NewPlayer();
            // Alice's login email is kept so LoginAs can return to her account later, and her id
            // finds her row in the other player's friends list.
            string alice = Accounts.GetLastLoginUserAccount().email;
            long aliceId = User().userInfo.id;

            // A second new account, Bob, is now logged in, and Alice's account stays on the
            // server.
            NewPlayer();
            string bob = User().userInfo.name;
            long bobId = User().userInfo.id;
            Press(MainButtons + "ButtonFriends");
            Press("FriendsUI/TabAround");
            Program.RunUntil(() => FriendRow(aliceId) != null);
            Click(FriendRow(aliceId));
            Program.RunUntil(() => GameObject.Find("PlayerInteractionUI/Mail") != null);
            Press("PlayerInteractionUI/Mail");
            Program.RunUntil(() => GameObject.Find("MailComposeUI/Send") != null);
            // Setting the label text fills the title as typing would; the content is left empty,
            // so the send is refused with the error_172 toast and no confirm dialog opens.
            Label("MailComposeUI/Title/Label").text = "Hello";
            Press("MailComposeUI/Send");
            Program.RunUntil(() => GameObject.Find("ToastUI(Clone)/Camera/Message") != null);
            Assert.Equal(App.Instance.TextMgr.GetMutiText("error_172"), Label("ToastUI(Clone)/Camera/Message").text);
            Assert.Null(GameObject.Find("CommonDialogUI/Ok"));
            Label("MailComposeUI/Content/Label").text = "Good fight";
            Press("MailComposeUI/Send");
            // The compose screen closing marks the letter as accepted; only then does the test
            // switch accounts.
            Program.RunUntil(() => GameObject.Find("MailComposeUI/Send") == null);

            LoginAs(alice);
            Press(MainButtons + "ButtonMail");
            Program.RunUntil(() => Item("Players") != null);
            Click(Item("Players"));
            Program.RunUntil(() => GameObject.Find("PlayerMailContentUI/Content") != null);
            // The letter shows Bob's display name as sender, while Bob is addressed by his account
            // name in the reply below.
            Assert.Equal(bob, Label("PlayerMailContentUI/Sender").text);
            Assert.Equal("Good fight", Label("PlayerMailContentUI/Content").text);
            Press("PlayerMailContentUI/Favorite");
            Program.RunUntil(() => GameObject.Find("CommonDialogUI/Ok") != null);
            Press("CommonDialogUI/Ok");
            // Favouring is checked on the player mail list's flag instead of the screen, since the
            // confirm dialog closes before the flag arrives.
            Program.RunUntil(() => MailController.Instance.PlayerMailList.Single().IsFavorite);
            Press("PlayerMailContentUI/Reply");
            Program.RunUntil(() => GameObject.Find("MailComposeUI/Send") != null);
            // Reply fills in the sender as the recipient.
            Assert.Equal(bob, Label("MailComposeUI/To").text);
            Label("MailComposeUI/Content/Label").text = "Thanks";
            Press("MailComposeUI/Send");
            Program.RunUntil(() => GameObject.Find("MailComposeUI/Send") == null);

            // The sender blocked.
            Click(Item("Players"));
            // The content screen closed with the reply, so the letter is opened again to reach its
            // Block button.
            Program.RunUntil(() => GameObject.Find("PlayerMailContentUI/Block") != null);
            Press("PlayerMailContentUI/Block");
            Program.RunUntil(() => GameObject.Find("CommonDialogUI/Ok") != null);
            Press("CommonDialogUI/Ok");
            // Blocking shows up as Bob's id in the friends data system's black list.
            Program.RunUntil(() => (App.Instance.DataSysMgr.GetDataSys(DataSysID.Friends) as DataSysFriends).BlackList.ContainsKey(bobId));
        }

        [Fact]
        public void AnArenaFightLeavesAReportWithBothPlayersThatReplaysTheFight()
        {
            // ArenaTests.Defender makes a defending account and returns its shown name. Alice's
            // login email must be read right away, because the second Defender call changes the
            // last login and leaves Bob logged in to challenge her.
            string alice = ArenaTests.Defender();
            string aliceKey = Accounts.GetLastLoginUserAccount().email;
            string bob = ArenaTests.Defender();
            // The outcome decides the expected texts below. If Bob won, Alice's report shows
            // text_648, "0(+0)" and icon_lost; otherwise it shows text_647, "0(+10)" and
            // icon_win1.
            bool won = ArenaTests.Challenge(alice);
            Press("BattleResultUI/Quit");
            Program.RunUntil(() => App.Instance.GameStateMgr.CurrentState is BuildingState, 20);
            Wait(1);

            LoginAs(aliceKey);
            Press(MainButtons + "ButtonMail");
            // Alice defended, so her report appears under the Defences tab.
            Program.RunUntil(() => Item("Defences") != null);
            // Favoured, the welcome mail and the report leave their tabs for the favourites, where
            // the report opens.
            Click(Item("System"));
            Program.RunUntil(() => GameObject.Find("MailContentAttachUI/Favorite") != null);
            Press("MailContentAttachUI/Favorite");
            Program.RunUntil(() => Item("System") == null);
            Press("MailContentAttachUI/Close");
            Click(Item("Defences"));
            Program.RunUntil(() => GameObject.Find("BattleReportUI/Favorite") != null);
            Press("BattleReportUI/Favorite");
            Program.RunUntil(() => Item("Defences") == null);
            Press("BattleReportUI/Close");
            // After both favourings, the Favorites tab's shown rows are the welcome mail and the
            // report.
            GameObject[] favorites = GameObject.Find("Mail2UI/Favorites/Scroll/Grid").transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.activeSelf).ToArray();
            Assert.Equal(2, favorites.Length);
            // The report is the favourite whose title is not "Welcome".
            Click(favorites.Single(g => g.transform.Find("Title").GetComponent<UILabel>().text != "Welcome"));
            Program.RunUntil(() => GameObject.Find("BattleReportUI/Playback") != null);
            // The defender's report shows the defender on the left.
            Assert.Equal(alice, Label("BattleReportUI/NameLeft").text);
            Assert.Equal(App.Instance.TextMgr.GetMutiText(won ? "text_648" : "text_647"), Label("BattleReportUI/Message").text);
            Assert.Equal(won ? "0(+0)" : "0(+10)", Label("BattleReportUI/Score").text);
            Assert.Equal(won ? "icon_lost" : "icon_win1", GameObject.Find("BattleReportUI/ResultLeft/Result").GetComponent<UISprite>().spriteName);
            Press("BattleReportUI/Playback");
            // Playback switches to the 3D battle state in report mode.
            Program.RunUntil(() => App.Instance.GameStateMgr.CurrentState is Battle3DState && Battle3DState.battleType == Battle3DState.EBattleType.eBattleReport, 20);
            Program.RunUntil(() => GameObject.Find("BattleMainUI/Camera/PlayBackQuit") != null, 60);
            // In the replay Alice shows in the enemy head, even though the report screen put her
            // on the left.
            Assert.Equal(alice, Label("BattleMainUI/Camera/EnemyHead/Name").text);
            Press("BattleMainUI/Camera/PlayBackQuit");
            Program.RunUntil(() => App.Instance.GameStateMgr.CurrentState is BuildingState, 20);
            Wait(1);

            // Challenging back: a lost fight's report shows no gain (not the score its loser gave up).
            bool wonBack = ArenaTests.Challenge(bob);
            // Both powers are read in Left, Right order before Quit closes the result screen. They
            // are compared later against the report's PowerLeft and PowerRight labels.
            string[] powers = new[] { "Left", "Right" }.Select(s => Label("BattleResultUI/FightingCapacity/" + s + "/Power").text).ToArray();
            Press("BattleResultUI/Quit");
            Program.RunUntil(() => App.Instance.GameStateMgr.CurrentState is BuildingState, 20);
            // The report comes with the next sync; the replay left the mail box and its report open.
            Program.RunUntil(() => MailController.Instance.AttackReportList.Count == 1 && GameObject.Find("BattleReportUI/Close") != null, 30);
            Press("BattleReportUI/Close");
            // Alice is logged in here and started this fight, so its report is in her Attacks tab.
            Press("Mail2UI/Attacks");
            Program.RunUntil(() => Item("Attacks") != null);
            Click(Item("Attacks"));
            Program.RunUntil(() => GameObject.Find("BattleReportUI/Playback") != null);
            // Example: if Alice won back, her report shows "0(+10)"; if she lost, "0(+0)".
            Assert.Equal(wonBack ? "0(+10)" : "0(+0)", Label("BattleReportUI/Score").text);
            // Each side's power, as the fight's result screen showed it.
            Assert.Equal(powers, new[] { "PowerLeft", "PowerRight" }.Select(l => Label("BattleReportUI/" + l).text));
        }

        /// <summary>
        /// The first shown row of a tab of the mail box.
        /// </summary>
        static GameObject Item(string tab)
        {
            // The null-conditional makes Item return null when the tab's grid does not exist, and
            // FirstOrDefault returns null for an empty tab. The RunUntil waits above depend on
            // both.
            return GameObject.Find("Mail2UI/" + tab + "/Scroll/Grid")?.transform.Cast<Transform>()
                .Select(t => t.gameObject).FirstOrDefault(g => g.activeSelf);
        }

        static GameObject FriendRow(long userId)
        {
            // Rows are matched by their Id label against the user id's decimal text; null until
            // such a row is shown.
            return GameObject.Find("FriendsUI/Scroll/Grid")?.transform.Cast<Transform>()
                .Select(t => t.gameObject).FirstOrDefault(g => g.activeSelf && g.transform.Find("Id").GetComponent<UILabel>().text == userId.ToString());
        }

        static void Click(GameObject item)
        {
            // DontRequireReceiver keeps a row without an OnClick handler from raising an error,
            // and the two frames let the opened screen build before the next find.
            item.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            Frames(2);
        }
    }
}
