using System.Linq;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using Xunit;
using static LittleEmpire2.Tests.BuildingTests;

namespace LittleEmpire2.Tests
{
    /// <summary>
    /// Friends, visits, the profile and the alliance between accounts of the stand-in, worked as
    /// players do.
    /// </summary>
    [Collection("Program")]
    public class SocialTests
    {
        const string MainButtons = "MainUI/Camera/Panel/BottomRight/";

        static DataSysFriends Friends
        {
            get { return App.Instance.DataSysMgr.GetDataSys(DataSysID.Friends) as DataSysFriends; }
        }

        /// <summary>
        /// A new named player; gives its account key (the account screen's CD key).
        /// </summary>
        static string NewPlayerKey()
        {
            NewPlayer();
            return Accounts.GetLastLoginUserAccount().email;
        }

        /// <summary>
        /// The friends screen's row of that player on the current tab.
        /// </summary>
        static GameObject Row(long userId)
        {
            Transform grid = GameObject.Find("FriendsUI/Scroll/Grid").transform;
            for (int i = 0; i < grid.childCount; i++)
            {
                Transform row = grid.GetChild(i);
                if (row.gameObject.activeSelf && row.Find("Id").GetComponent<UILabel>().text == userId.ToString())
                {
                    return row.gameObject;
                }
            }
            return null;
        }

        /// <summary>
        /// The error dialog shown with that error's text (left up: its OK retries the refused
        /// request, its cancel goes back to login).
        /// </summary>
        static void ErrorShown(int code)
        {
            string text = App.Instance.TextMgr.GetMutiText("error_" + code);
            Program.RunUntil(() => GameObject.Find("CommonDialogUI/Message") != null && Label("CommonDialogUI/Message").text == text);
        }

        /// <summary>
        /// An error dialog still up is cancelled, which goes back to login.
        /// </summary>
        static void CancelErrorDialog()
        {
            if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.CommonDialog))
            {
                App.Instance.GUIFrameMgr.MsgMgr.SendMsg(new GUIMsg("CommonDialogCancelMsg"));
                Program.RunUntil(() => App.Instance.GameStateMgr.CurrentState is LoginState);
            }
        }

        static void PressRow(long userId)
        {
            Program.RunUntil(() => Row(userId) != null);
            Row(userId).SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            Program.RunUntil(() => GameObject.Find("PlayerInteractionUI/Close") != null);
        }

        [Fact]
        public void AFoundPlayersInviteAcceptedMakesBothFriends()
        {
            string aliceKey = NewPlayerKey();
            string aliceName = User().userInfo.name;
            long alice = User().userInfo.id;
            string bobKey = NewPlayerKey();
            long bob = User().userInfo.id;

            Press(MainButtons + "ButtonFriends");
            Press("FriendsUI/FindUser");
            Program.RunUntil(() => GameObject.Find("FindUserUI/Anchor/Panel/Find") != null);
            // A name no player has is refused with the client's message.
            Label("FindUserUI/Anchor/Panel/InputName/Label").text = "nobody";
            Press("FindUserUI/Anchor/Panel/Find");
            ErrorShown(120);

            Label("FindUserUI/Anchor/Panel/InputName/Label").text = aliceName;
            Press("FindUserUI/Anchor/Panel/Find");
            Program.RunUntil(() => Label("FindUserUI/Anchor/Panel/Name").text == aliceName);
            Press("FindUserUI/Anchor/Panel/Add");
            Wait(1);

            // Alice finds the invite among her requests and agrees.
            LoginAs(aliceKey);
            Assert.Contains(bob, Friends.InviteUsers.Keys);
            Press(MainButtons + "ButtonFriends");
            Press("FriendsUI/TabRequest");
            PressRow(bob);
            Press("PlayerInteractionUI/Friend");
            Program.RunUntil(() => Friends.Friends.ContainsKey(bob) && Friends.InviteUsers.Count == 0);

            // Bob sees Alice among his friends and removes her; she loses him too.
            LoginAs(bobKey);
            Assert.Contains(alice, Friends.Friends.Keys);
            Press(MainButtons + "ButtonFriends");
            Assert.Equal("1/100", Label("FriendsUI/FriendNum").text);
            Press("FriendsUI/TabFriend");
            PressRow(alice);
            Press("PlayerInteractionUI/Delete");
            Program.RunUntil(() => Friends.Friends.Count == 0);
            LoginAs(aliceKey);
            Assert.Empty(Friends.Friends);
            CancelErrorDialog();
        }

        [Fact]
        public void ABlockedPlayerIsOnTheBlackListUntilRemoved()
        {
            NewPlayer();
            long alice = User().userInfo.id;
            NewPlayer();
            // The mail screen's block button sends this (PlayerMailContentFrame).
            typeof(App).Assembly.GetType("LittleEmpire2.GameLogic.HttpMsgSender.HttpSocialSender").GetMethod("SendAddBlackListRequset").Invoke(null, new object[] { alice, null });
            Program.RunUntil(() => Friends.BlackList.ContainsKey(alice));
            Press(MainButtons + "ButtonFriends");
            Press("FriendsUI/TabBlackList");
            PressRow(alice);
            Press("PlayerInteractionUI/Delete");
            Program.RunUntil(() => Friends.BlackList.Count == 0);
        }

        [Fact]
        public void AVisitorHelpsAnUpgradeAndGoesBackHome()
        {
            NewPlayer();
            long alice = User().userInfo.id;
            Select(-4, 4);
            Press(Menu + "ButtonUpgrade");
            Program.RunUntil(() => GameObject.Find("BuildingUpgradeInfoUI/Upgrade") != null);
            Press("BuildingUpgradeInfoUI/Upgrade");
            Program.RunUntil(() => Buildings().Single(b => b.key == 2).status == 4);

            NewPlayer();
            long bob = User().userInfo.id;
            Press(MainButtons + "ButtonFriends");
            Press("FriendsUI/TabAround");
            PressRow(alice);
            Press("PlayerInteractionUI/Visit");
            Program.RunUntil(() => App.Instance.GameStateMgr.CurrentState is ViewOtherState && GameObject.Find("VisitUserMainUI/Home") != null);
            Assert.Equal(alice, User().userInfo.id);

            // The upgrading mine offers the help.
            Program.RunUntil(() => GameObject.Find("HelpSpeedUpUI(Clone)") != null && Label("VisitUserMainUI/BeHelpedCount").text == "0/30");
            Press("HelpSpeedUpUI(Clone)");
            Program.RunUntil(() => Label("VisitUserMainUI/BeHelpedCount").text == "1/30");
            Press("VisitUserMainUI/Hero");
            Program.RunUntil(() => GameObject.Find("FightHeroUI/Close") != null);
            Press("FightHeroUI/Close");
            Program.RunUntil(() => !App.Instance.GUIFrameMgr.IsActive(GUIFrameID.FightHero));

            Press("VisitUserMainUI/Home");
            Program.RunUntil(() => App.Instance.GameStateMgr.CurrentState is BuildingState && User().userInfo.id == bob);
        }

        [Fact]
        public void TheProfileKeepsANewPortraitAndSignature()
        {
            string key = NewPlayerKey();
            Press(MainButtons + "ButtonCastle");
            Program.RunUntil(() => GameObject.Find("PlayerInfoUI/ChangeHead") != null);
            Press("PlayerInfoUI/ChangeHead");
            Program.RunUntil(() => GameObject.Find("ChangeHeadUI/Scroll/Grid").transform.childCount == 2);
            GameObject.Find("ChangeHeadUI/Scroll/Grid").transform.GetChild(1).SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            Program.RunUntil(() => GameObject.Find("PlayerInfoUI/HeadIcon").GetComponent<UISprite>().spriteName == "head_2");
            Label("PlayerInfoUI/Sign").text = "Hello there";
            Press("PlayerInfoUI/Close");
            Wait(1);

            LoginAs(key);
            Assert.Equal(2, User().userInfo.icon);
            Assert.Equal("Hello there", User().userInfo.sign);
        }

        /// <summary>
        /// The alliance screen through the alliance task's link in the task list
        /// (TaskListFrame.DoTaskLink): the list for a player in no alliance, the alliance's own
        /// screen for a member.
        /// </summary>
        static void OpenAlliance()
        {
            Press(MainButtons + "ButtonTask");
            string task = App.Instance.TextMgr.GetMutiText("task_name_3");
            System.Func<Transform> row = () => GameObject.Find("TaskListUI/Scroll/Grid")?.transform.Cast<Transform>()
                .FirstOrDefault(r => r.gameObject.activeSelf && r.Find("Name").GetComponent<UILabel>().text == task);
            Program.RunUntil(() => row() != null);
            row().Find("BtnLink").SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            Frames(2);
        }

        /// <summary>
        /// The request sent is answered (the client's wait screen is down).
        /// </summary>
        static void Answered()
        {
            Program.RunUntil(() => !App.Instance.GUIFrameMgr.IsActive(GUIFrameID.NetWait));
        }

        /// <summary>
        /// The tab is pressed on (a tab left on by an earlier screen is pressed off first).
        /// </summary>
        static void Tab(string path)
        {
            if (GameObject.Find(path).GetComponent<UIToggle>().value) Press(path);
            Press(path);
        }

        [Fact]
        public void AnAllianceNeedsANameAndTakesTheGoldItsMemberHas()
        {
            string key = NewPlayerKey();
            string name = "A" + User().userInfo.name;
            OpenAlliance();
            Program.RunUntil(() => GameObject.Find("AllianceListUI/Create") != null);
            Press("AllianceListUI/Create");
            Program.RunUntil(() => GameObject.Find("AllianceCreateUI/Next") != null);
            // An alliance without a name is refused with the client's message (the dialog goes
            // back to login).
            Label("AllianceCreateUI/Name/Label").text = "";
            Press("AllianceCreateUI/Next");
            Press("AllianceIconChooseUI/Create");
            ErrorShown(131);
            CancelErrorDialog();
            LoginAs(key);
            CreateAlliance(name);
            // A new alliance is ranked among the others at once.
            Assert.NotEqual("0", Label("AllianceMainUI/Content/Rank").text);

            // More gold than the player has is refused; 100 goes to the alliance.
            int gold = User().gold;
            Press("AllianceMainUI/Donate");
            Program.RunUntil(() => GameObject.Find("AllianceDonateUI/Gold") != null);
            Press("AllianceDonateUI/Gold");
            Label("AllianceDonateUI/ConfirmPanel/Number/Label").text = (gold + 1).ToString();
            Press("AllianceDonateUI/ConfirmPanel/Donate");
            ErrorShown(23);
            Label("AllianceDonateUI/ConfirmPanel/Number/Label").text = "100";
            Press("AllianceDonateUI/ConfirmPanel/Donate");
            Program.RunUntil(() => !App.Instance.GUIFrameMgr.IsActive(GUIFrameID.AllianceDonate));

            // After the next sync, opened again, the alliance screen shows its gold, the player's
            // contribution and the gift among its events (the mails asked for with the cached list's MD5).
            HttpGeneralSender.SendSyncRequest();
            Program.RunUntil(() => User().userInfo.allianceContribution == 100);
            Press("AllianceMainUI/Close");
            OpenAlliance();
            DataSysAlliance alliance = App.Instance.DataSysMgr.GetDataSys(DataSysID.Alliance) as DataSysAlliance;
            Program.RunUntil(() => alliance.dicAllianceMail.Count == 1 && GameObject.Find("AllianceMainUI/TabEvent") != null);
            Assert.Equal(new[] { "100", "100" }, new[] { "Gold", "Donate" }.Select(l => Label("AllianceMainUI/Content/" + l).text));
            Assert.Equal(407 << 4, alliance.dicAllianceMail.Values.Single().transferType);
            Tab("AllianceMainUI/TabEvent");
            Program.RunUntil(() => GameObject.Find("AllianceMainUI/Events/Grid").transform.childCount == 1);
            LoginAs(key);
            Assert.Equal(gold - 100, User().gold);
            Assert.Equal(100, (App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser).alliance.gold);
            Assert.Equal(100, User().userInfo.allianceContribution);
            CancelErrorDialog();
        }

        /// <summary>
        /// A new player creates an alliance of that name from the alliance list.
        /// </summary>
        static void CreateAlliance(string name)
        {
            OpenAlliance();
            Program.RunUntil(() => GameObject.Find("AllianceListUI/Create") != null);
            Press("AllianceListUI/Create");
            Program.RunUntil(() => GameObject.Find("AllianceCreateUI/Next") != null);
            Label("AllianceCreateUI/Name/Label").text = name;
            Press("AllianceCreateUI/Next");
            Press("AllianceIconChooseUI/Create");
            Program.RunUntil(() => GameObject.Find("AllianceMainUI/Content/Name") != null && Label("AllianceMainUI/Content/Name").text == name);
        }

        /// <summary>
        /// The member gives that much gold from the alliance screen.
        /// </summary>
        static void Donate(int gold)
        {
            Press("AllianceMainUI/Donate");
            Program.RunUntil(() => GameObject.Find("AllianceDonateUI/Gold") != null);
            Press("AllianceDonateUI/Gold");
            Label("AllianceDonateUI/ConfirmPanel/Number/Label").text = gold.ToString();
            Press("AllianceDonateUI/ConfirmPanel/Donate");
            Program.RunUntil(() => !App.Instance.GUIFrameMgr.IsActive(GUIFrameID.AllianceDonate));
        }

        [Fact]
        public void TheAllianceResearchesATechForItsGoldAndAMemberLearnsItForContribution()
        {
            NewPlayer();
            CreateAlliance("S" + User().userInfo.name);
            Donate(100);
            Press("AllianceMainUI/TabScience");
            Program.RunUntil(() => GameObject.Find("AllianceMainUI/Sciences/Grid").transform.childCount == 2);
            Transform tech = GameObject.Find("AllianceMainUI/Sciences/Grid").transform.GetChild(0);
            tech.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            Program.RunUntil(() => Label("AllianceMainUI/Science/GoldCost").text == "50" && Label("AllianceMainUI/Science/ContributionCost").text == "20");
            Assert.Equal("部落之力", Label("AllianceMainUI/Science/Name").text);
            Assert.Equal("提升部落成员部队的攻击", Label("AllianceMainUI/Science/Desc").text);

            // Not researched by the alliance yet, the tech cannot be learnt.
            Press("AllianceMainUI/Science/Learn");
            ErrorShown(138);

            Press("AllianceMainUI/Science/Research");
            Program.RunUntil(() => tech.Find("Limit").GetComponent<UILabel>().text == "1");
            Press("AllianceMainUI/Science/Learn");
            Program.RunUntil(() => tech.Find("Level").GetComponent<UILabel>().text == "1");
            CancelErrorDialog();
        }

        [Fact]
        public void AnAllowedApplicantIsPromotedMadeChiefAndQuits()
        {
            string aliceKey = NewPlayerKey();
            string name = "M" + User().userInfo.name;
            string alice = User().userInfo.name;
            CreateAlliance(name);
            string bobKey = NewPlayerKey();
            string bob = User().userInfo.name;
            OpenAlliance();
            Program.RunUntil(() => GameObject.Find("AllianceListUI/Find") != null);
            Label("AllianceListUI/Name/Label").text = name;
            Press("AllianceListUI/Find");
            Program.RunUntil(() => GameObject.Find("AllianceInformationUI/Apply") != null);
            Press("AllianceInformationUI/Apply");
            Program.RunUntil(() => !App.Instance.GUIFrameMgr.IsActive(GUIFrameID.AllianceInformation));

            LoginAs(aliceKey);
            OpenAlliance();
            Program.RunUntil(() => GameObject.Find("AllianceMainUI/ApplyList") != null);
            Press("AllianceMainUI/ApplyList");
            Program.RunUntil(() => GameObject.Find("AllianceApplyListUI/Scroll/Grid/ApplyItem(Clone)") != null);
            Press("AllianceApplyListUI/Scroll/Grid/ApplyItem(Clone)");
            Program.RunUntil(() => GameObject.Find("AllianceMemberInfoUI/Agree") != null);
            Assert.Null(GameObject.Find("AllianceMemberInfoUI/ControlPanel"));
            Press("AllianceMemberInfoUI/Agree");
            Program.RunUntil(() => !App.Instance.GUIFrameMgr.IsActive(GUIFrameID.AllianceMemberInfo));
            Press("AllianceApplyListUI/Close");

            // After the next sync, the alliance screen opened again lists Bob; the chief raises the
            // alliance's level (confirmed in the dialog, the sync after brings it), promotes Bob and
            // hands him the alliance; no longer chief, she may not raise the level again.
            DataSysUser user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            HttpGeneralSender.SendSyncRequest();
            Program.RunUntil(() => user.alliance.members.Count == 2);
            Press("AllianceMainUI/Close");
            OpenAlliance();
            Program.RunUntil(() => GameObject.Find("AllianceMainUI/LevelUp") != null);
            Press("AllianceMainUI/LevelUp");
            Program.RunUntil(() => GameObject.Find("CommonDialogUI/Ok") != null);
            Press("CommonDialogUI/Ok");
            Answered();
            HttpGeneralSender.SendSyncRequest();
            Program.RunUntil(() => user.alliance.allianceSimple.level == 2);
            Tab("AllianceMainUI/TabMember");
            System.Func<Transform> members = () => GameObject.Find("AllianceMainUI/Members/Grid").transform;
            Program.RunUntil(() => members().childCount == 2);
            members().GetChild(1).SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            Program.RunUntil(() => GameObject.Find("AllianceMemberInfoUI/ControlPanel/Appoint") != null);
            Press("AllianceMemberInfoUI/ControlPanel/Appoint");
            Answered();
            Press("AllianceMemberInfoUI/ControlPanel/Transfer");
            Answered();
            Press("AllianceMemberInfoUI/Close");
            Press("AllianceMainUI/LevelUp");
            Program.RunUntil(() => GameObject.Find("CommonDialogUI/Ok") != null);
            Press("CommonDialogUI/Ok");
            ErrorShown(137);
            CancelErrorDialog();

            // Bob sees the new level, his title and himself first, as the chief.
            LoginAs(bobKey);
            Assert.Equal(2, User().allianceSimple.level);
            Assert.Equal(1, User().userInfo.allianceTitle);
            OpenAlliance();
            Program.RunUntil(() => GameObject.Find("AllianceMainUI/TabMember") != null);
            Tab("AllianceMainUI/TabMember");
            Program.RunUntil(() => members().childCount == 2);
            Assert.Equal(new[] { bob, alice }, new[] { 0, 1 }.Select(i => members().GetChild(i).Find("Name").GetComponent<UILabel>().text));
            // Each at its last login.
            Assert.All(members().Cast<Transform>(), m => Assert.True(System.DateTime.Parse(m.Find("LastLoginTime").GetComponent<UILabel>().text) > System.DateTime.Now.AddHours(-1)));
            // Among the events (his joining, promotion and the new chief), the old chief and the new.
            Tab("AllianceMainUI/TabEvent");
            System.Func<Transform> events = () => GameObject.Find("AllianceMainUI/Events/Grid").transform;
            Program.RunUntil(() => events().childCount == 3);
            Assert.Contains(alice + " let " + bob + " become our cheif", events().Cast<Transform>().Select(e => e.Find("Content").GetComponent<UILabel>().text));

            // Bob cancels the question and stays; then quits (confirmed in the dialog) and is in no alliance.
            Press("AllianceMainUI/Quit");
            Program.RunUntil(() => GameObject.Find("CommonDialogUI/Cancel") != null);
            Press("CommonDialogUI/Cancel");
            Wait(2);
            Assert.True(App.Instance.GUIFrameMgr.IsActive(GUIFrameID.AllianceMain) && User().allianceSimple != null);
            Press("AllianceMainUI/Quit");
            Program.RunUntil(() => GameObject.Find("CommonDialogUI/Ok") != null);
            Press("CommonDialogUI/Ok");
            Program.RunUntil(() => !App.Instance.GUIFrameMgr.IsActive(GUIFrameID.AllianceMain) && User().allianceSimple == null);
            LoginAs(aliceKey);
            Assert.Equal(1, (App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser).alliance.allianceSimple.count);
        }
    }
}
