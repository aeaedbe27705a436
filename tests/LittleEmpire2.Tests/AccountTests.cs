/*
 * Drives the game's account, server, settings and task screens the way a player would. Each test
 * types into UILabel fields, presses buttons or sends OnClick to list rows, then runs frames
 * through Program.RunUntil until the expected screen, game state or stored value appears. It then
 * checks the local account records, the user data and the labels shown. Press, NewPlayer, User,
 * Label and Frames come from BuildingTests; the private helpers here find grid rows, click them,
 * post GUI messages and walk to the account, settings and server screens. All tests share the
 * running program and its saved account data, so they sit in the xUnit collection "Program", whose
 * tests run one at a time, and several close the dialogs or settings they opened before returning.
 */
using System;
using System.IO;
using System.Linq;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using Xunit;
using static LittleEmpire2.Tests.BuildingTests;

namespace LittleEmpire2.Tests
{
    /// <summary>
    /// Accounts, servers and settings, worked from the screens as a player does, against the stand-in.
    /// </summary>
    [Collection("Program")]
    public class AccountTests
    {
        [Fact]
        public void AnotherKeyOnTheAccountScreenLogsInOnTheServerPicked()
        {
            NewPlayer();
            ToAccountScreen();
            // A fresh GUID makes a key that no earlier run has used, so the Single lookup at the
            // end fails unless exactly one local account carries it.
            string key = "key-" + Guid.NewGuid().ToString("N");
            Label("AccountLoginUI/Account").text = key;
            Press("AccountLoginUI/Login");

            // The test expects Login with the new key to lead to the server list that PickServer
            // waits for; server 2 is then chosen, and the quick-login screen names it "local 2".
            PickServer(2);
            Assert.Equal("local 2", Label("AccountQuickLoginUI/ServerLabel").text);
            Press("AccountQuickLoginUI/Login");
            // RunUntil keeps stepping frames until the game state becomes BuildingState, that is,
            // until the login has gone through.
            Program.RunUntil(() => App.Instance.GameStateMgr.CurrentState is BuildingState);
            Assert.Equal(Accounts.localUserAccounts.Values.Single(a => a.email == key).id, Accounts.GetLastLoginedAccountID());
            Assert.Equal(2, Accounts.GetLastLoginUserAccount().lastServerId);
        }

        [Fact]
        public void AnEmptyKeyIsRefusedWithTheClientsMessage()
        {
            NewPlayer();
            ToAccountScreen();
            Label("AccountLoginUI/Account").text = "";
            Press("AccountLoginUI/Login");
            // The toast is waited for and read, and then the account login frame must still be the
            // active one.
            Program.RunUntil(() => GameObject.Find("ToastUI(Clone)/Camera/Message") != null);
            Assert.Equal("请输入激活码", Label("ToastUI(Clone)/Camera/Message").text);
            Assert.True(App.Instance.GUIFrameMgr.IsActive(GUIFrameID.AccountLogin));
        }

        [Fact]
        public void AnAccountOfTheListOfLocalAccountsLogsInAgain()
        {
            // Two new players give at least two entries in the local account list; current holds
            // the id of the later login, which the row chosen below must differ from.
            NewPlayer();
            NewPlayer();
            long current = Accounts.GetLastLoginedAccountID();
            ToAccountScreen();
            Press("AccountLoginUI/MoreAccounts");
            // MoreAccounts opens the list of logged-in accounts; the wait needs at least two rows
            // to be built before one is picked.
            Program.RunUntil(() => Rows("LoginedAccountListUI/Scroll/Grid").Count() >= 2);

            // A listed account other than the current one (a key names one account only).
            Transform row = Rows("LoginedAccountListUI/Scroll/Grid").First(r => Accounts.localUserAccounts.Values.Count(a => a.email == Email(r)) == 1
                && Accounts.GetLocalAccountByEmail(Email(r)).id != current);
            // The account is looked up before the click, so the final checks compare against the
            // record that the row stood for.
            PBViewUserAccount chosen = Accounts.GetLocalAccountByEmail(Email(row));
            // SendMessage reaches every script on the row that has an OnClick method, as a tap on
            // the row would; the server list then has to come up for PickServer.
            row.gameObject.SendMessage("OnClick");
            PickServer(1);
            Press("AccountQuickLoginUI/Login");
            Program.RunUntil(() => App.Instance.GameStateMgr.CurrentState is BuildingState);
            Assert.Equal(chosen.id, Accounts.GetLastLoginedAccountID());
            // Its row now reads its player's name, which the server list brought.
            Assert.Equal(User().userInfo.name, Accounts.GetLocalAccountByID(chosen.id).lastUserName);
        }

        [Fact]
        public void RegisteringBindsAnEmailAndPasswordAndAnEmptyFieldIsRefused()
        {
            NewPlayer();
            // id is the account of the player just created; its local record is checked after each
            // register attempt.
            long id = Accounts.GetLastLoginedAccountID();
            // For this unregistered player the alliance button is expected to lead to the register
            // screen, which the wait below looks for.
            Press("MainUI/Camera/Panel/BottomRight/ButtonAlliance");
            Program.RunUntil(() => GameObject.Find("AccountRegisterUI/Register") != null);
            // A random 8-character local part keeps the address new on each run.
            string email = "p" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.com";
            Label("AccountRegisterUI/Email").text = email;
            Label("AccountRegisterUI/Password").text = "secret1";
            Press("AccountRegisterUI/Register");
            // Both sides must finish: the user info marks registration done and the local account
            // record stores the password typed.
            Program.RunUntil(() => User().userInfo.reg_finished && Accounts.GetLocalAccountByID(id).password == "secret1");
            Assert.Equal(email, User().userInfo.email);

            // Second attempt with the password field cleared: the dialog's message is checked, and
            // the stored password must still be secret1.
            Label("AccountRegisterUI/Password").text = "";
            Press("AccountRegisterUI/Register");
            Program.RunUntil(() => App.Instance.GUIFrameMgr.IsActive(GUIFrameID.CommonDialog) && GameObject.Find("CommonDialogUI/Message") != null);
            Assert.Equal("请填写完整", Label("CommonDialogUI/Message").text);
            Assert.Equal("secret1", Accounts.GetLocalAccountByID(id).password);
            // The cancel message closes the dialog, and the wait makes sure it is gone before the
            // test ends.
            Send("CommonDialogCancelMsg");
            Program.RunUntil(() => !App.Instance.GUIFrameMgr.IsActive(GUIFrameID.CommonDialog));
        }

        [Fact]
        public void AWrongOldPasswordIsRefusedAndTheNewOneLogsIn()
        {
            NewPlayer();
            // The account is read once here; its email serves as the key typed into the
            // change-password form.
            PBViewUserAccount account = Accounts.GetLastLoginUserAccount();
            ToAccountScreen();
            Press("AccountLoginUI/ChangePassword");
            Program.RunUntil(() => GameObject.Find("AccountChangePasswordUI/ChangePassword") != null);
            Label("AccountChangePasswordUI/Account").text = account.email;
            // A wrong old password must bring up the common dialog with the message checked below.
            Label("AccountChangePasswordUI/OldPassword").text = "wrong";
            Label("AccountChangePasswordUI/NewPassword").text = "secret2";
            Press("AccountChangePasswordUI/ChangePassword");
            Program.RunUntil(() => App.Instance.GUIFrameMgr.IsActive(GUIFrameID.CommonDialog) && GameObject.Find("CommonDialogUI/Message") != null);
            Assert.Equal("原密码错误", Label("CommonDialogUI/Message").text);

            // The test expects 123456 to be the account's password before the change; with it, the
            // local record's password becomes secret2.
            Label("AccountChangePasswordUI/OldPassword").text = "123456";
            Press("AccountChangePasswordUI/ChangePassword");
            Program.RunUntil(() => Accounts.GetLocalAccountByID(account.id).password == "secret2");
            // Close is expected to return to the account login screen, whose Account field is
            // filled next.
            Press("AccountChangePasswordUI/Close");
            // The key typed again without its new password is refused; the new password is kept.
            Label("AccountLoginUI/Account").text = account.email;
            Press("AccountLoginUI/Login");
            // Both conditions sit in one wait, so the toast's text is read only once the toast
            // exists.
            Program.RunUntil(() => GameObject.Find("ToastUI(Clone)/Camera/Message") != null && Label("ToastUI(Clone)/Camera/Message").text == "邀请码错误");
            Assert.Equal("secret2", Accounts.GetLocalAccountByID(account.id).password);

            // Back at login, the account logs in again with the new password.
            typeof(App).Assembly.GetType("LittleEmpire2.GameLogic.UI.UICommon").GetMethod("OnLogin").Invoke(null, new object[] { true });
            // UICommon.OnLogin, reached by reflection with true as its one argument, has to bring
            // up the quick-login screen this wait expects.
            Program.RunUntil(() => GameObject.Find("AccountQuickLoginUI/Login") != null);
            Press("AccountQuickLoginUI/Login");
            Program.RunUntil(() => App.Instance.GameStateMgr.CurrentState is BuildingState);
            // The login lands on the same account id as before the password change.
            Assert.Equal(account.id, Accounts.GetLastLoginedAccountID());
            // The error dialog (still up) is left for the login screen.
            Send("CommonDialogCancelMsg");
            Program.RunUntil(() => !App.Instance.GUIFrameMgr.IsActive(GUIFrameID.CommonDialog));
        }

        [Fact]
        public void ANewAccountInPlaceOfTheLocalOneStartsAsANewPlayer()
        {
            NewPlayer();
            // old is the id of the account logged in just now; it must stay among the local
            // accounts after a new one takes its place.
            long old = Accounts.GetLastLoginedAccountID();
            Program.ToLogin();
            Program.RunUntil(() => GameObject.Find("AccountQuickLoginUI/NewAccount") != null);
            // NewAccount makes a new account in place of the current one before a server is
            // picked.
            Press("AccountQuickLoginUI/NewAccount");
            PickServer(1);
            Press("AccountQuickLoginUI/Login");
            // Reaching the city with the CreateName frame up shows the game treats the account as
            // a new player.
            Program.RunUntil(() => App.Instance.GameStateMgr.CurrentState is BuildingState && App.Instance.GUIFrameMgr.IsActive(GUIFrameID.CreateName));
            Assert.NotEqual(old, Accounts.GetLastLoginedAccountID());
            Assert.Contains(old, Accounts.localUserAccounts.Keys);
            Assert.NotEqual(Accounts.GetLocalAccountByID(old).email, Accounts.GetLastLoginUserAccount().email);
            // Its password is its own, not the code's fixed one that every key account gets.
            Assert.NotEqual(Accounts.GetLocalAccountByID(old).password, Accounts.GetLastLoginUserAccount().password);
        }

        [Fact]
        public void SettingsAreSavedOnCloseAndReadBackWhenTheDataIsLoadedAgain()
        {
            NewPlayer();
            OpenSettings();
            // MusicClose turns music off and SendOpen turns notifications on; the wait reads
            // MusicClose's sprite, which becomes icon_ok once that choice shows as selected.
            Press("SettingUI/MusicClose");
            Press("SettingUI/SendOpen");
            Program.RunUntil(() => GameObject.Find("SettingUI/MusicClose").GetComponent<UISprite>().spriteName == "icon_ok");
            // Closing the frame is what saves the choices, as the test's name says; nothing is
            // read back before it.
            Press("SettingUI/Close");
            Program.RunUntil(() => !App.Instance.GUIFrameMgr.IsActive(GUIFrameID.Setting));

            // Back at login the data systems are built again from what the program saved.
            Program.ToLogin();
            // After ToLogin the user data system is built again, so these values come from what
            // was saved: music off, sound untouched and on, notifications on.
            DataSysUser user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            Assert.False(user.musicOn);
            Assert.True(user.soundOn);
            Assert.True(user.notifyOn);

            // A second new player must see the same saved choices marked; the opposite buttons are
            // then pressed and the frame closed, so the saved settings are not left as this test
            // set them.
            NewPlayer();
            OpenSettings();
            Assert.Equal("icon_ok", GameObject.Find("SettingUI/MusicClose").GetComponent<UISprite>().spriteName);
            Assert.Equal("icon_ok", GameObject.Find("SettingUI/SendOpen").GetComponent<UISprite>().spriteName);
            Press("SettingUI/MusicOpen");
            Press("SettingUI/SendClose");
            Press("SettingUI/Close");
            Program.RunUntil(() => !App.Instance.GUIFrameMgr.IsActive(GUIFrameID.Setting));
        }

        [Fact]
        public void TheAccountRecordAndTheUsersFolderAreKeptOnDisk()
        {
            NewPlayer();
            PBViewUserAccount account = Accounts.GetLastLoginUserAccount();
            // The user folder is named by the account id and the last server id joined with @, as
            // in 12@1 for account 12 on server 1.
            Assert.True(Directory.Exists(LittleEmpire2.GameLogic.Storage.StorageConfig.me.GetUserPath(account.id + "@" + Accounts.GetLastLoginServerID())));
            // The account record is the file record/local.data under the local bundle path.
            Assert.True(File.Exists(BundleMgr.m_strLocalBundlePath + "record/local.data"));

            Program.ToLogin();
            PBViewUserAccount loaded = Accounts.GetLocalAccountByID(account.id);
            // ToLogin reloads the records, so the account comes back as a different object with
            // the same email, password and last login id.
            Assert.NotSame(account, loaded);
            Assert.Equal(account.email, loaded.email);
            Assert.Equal(account.password, loaded.password);
            Assert.Equal(account.id, Accounts.GetLastLoginedAccountID());
        }

        [Fact]
        public void AFinishedTasksRewardIsTakenItsExperienceRaisesTheLevelWhichOpensTheDailyTasks()
        {
            NewPlayer();
            // Gold and mojo before any reward, for the +50 and +10 checks after the first task.
            int gold = User().gold;
            int mojo = User().mojo;
            // The daily tasks open at a level above a new player's.
            Press("MainUI/Camera/Panel/BottomRight/ButtonTaskday");
            // Below level 3 the daily task button only shows a toast; the task list must stay
            // closed.
            Program.RunUntil(() => GameObject.Find("ToastUI(Clone)/Camera/Message") != null);
            Assert.Equal("3级开启每日任务", Label("ToastUI(Clone)/Camera/Message").text);
            Assert.False(App.Instance.GUIFrameMgr.IsActive(GUIFrameID.TaskList));

            Press("MainUI/Camera/Panel/BottomRight/ButtonTask");
            // A new player's task list has four rows.
            Program.RunUntil(() => Rows("TaskListUI/Scroll/Grid").Count() == 4);

            // The unfinished task is not sent; the finished one pays its gold and experience.
            Click(Task("建造兵营"));
            // Clicking an unfinished task must change nothing: five frames later all four rows
            // remain.
            Frames(5);
            Assert.Equal(4, Rows("TaskListUI/Scroll/Grid").Count());
            Click(Task("拥有金矿"));
            // The reward screen and the level-up screen come up together, because the task's
            // experience takes the player to level 2.
            Program.RunUntil(() => GameObject.Find("TaskCompleteUI/Ok") != null && GameObject.Find("PlayerUpgradeUI/Close") != null);
            Assert.Equal("拥有金矿", Label("TaskCompleteUI/Desc").text);
            Assert.Equal(2, User().level);
            Assert.Equal(gold + 50, User().gold);
            Assert.Equal(mojo + 10, User().mojo);
            // The level-up screen lists two raised values by name, in this order.
            Assert.Equal(new[] { "等级", "城墙生命" }, Rows("PlayerUpgradeUI/Scroll/RegionUp").Select(r => r.Find("Name").GetComponent<UILabel>().text));
            // The level's reward slot: 10 mojo, its icon and name.
            Assert.Equal("10 icon_mojo 魔晶", Label("PlayerUpgradeUI/Scroll/RegionMiddle/RewardItem(Clone)/Num").text + " " + GameObject.Find("PlayerUpgradeUI/Scroll/RegionMiddle/RewardItem(Clone)/Icon").GetComponent<UISprite>().spriteName + " " + Label("PlayerUpgradeUI/Scroll/RegionMiddle/RewardItem(Clone)/Name").text);
            Press("TaskCompleteUI/Ok");
            Press("PlayerUpgradeUI/Close");
            // The rewarded task has left the list.
            Assert.Equal(3, Rows("TaskListUI/Scroll/Grid").Count());

            // The task's link button opens the building list and closes the task list in its
            // place.
            Click(Task("建造兵营").Find("BtnLink"));
            Program.RunUntil(() => App.Instance.GUIFrameMgr.IsActive(GUIFrameID.BuildingList) && !App.Instance.GUIFrameMgr.IsActive(GUIFrameID.TaskList));
            Press("BuildingList/Close");

            // A barracks built finishes its task.
            ArmyTests.Build(10000008);
            Press("MainUI/Camera/Panel/BottomRight/ButtonTask");
            // Reopened, the list still has three rows, now with the barracks task finished.
            Program.RunUntil(() => Rows("TaskListUI/Scroll/Grid").Count() == 3);
            Click(Task("建造兵营"));
            Program.RunUntil(() => GameObject.Find("TaskCompleteUI/Ok") != null);
            Assert.Equal("建造兵营", Label("TaskCompleteUI/Desc").text);
            Press("TaskCompleteUI/Ok");
            Press("TaskListUI/Close");

            // Three harvests of the gold mine finish the daily task 收获金币.
            const string Harvest = "GlobalPanel/m10000002_0.prefab(Clone)/HarvestMenu(Clone)";
            // Each pass waits for the harvest menu over the gold mine, presses it and waits until
            // gold rises, so the three harvests are counted one by one.
            for (int i = 0; i < 3; i++)
            {
                gold = User().gold;
                Program.RunUntil(() => GameObject.Find(Harvest) != null);
                Press(Harvest);
                Program.RunUntil(() => User().gold > gold);
            }

            // At the new level the daily tasks open; the finished ones pay and leave the list.
            gold = User().gold;
            Press("MainUI/Camera/Panel/BottomRight/ButtonTaskday");
            Program.RunUntil(() => Rows("TaskListUI/Scroll/Grid").Count() == 2);
            Assert.Equal("每日任务", Label("TaskListUI/Title").text);
            Click(Task("每日登录"));
            // The first claim must bring the reward screen and leave one row.
            Program.RunUntil(() => GameObject.Find("TaskCompleteUI/Ok") != null && Rows("TaskListUI/Scroll/Grid").Count() == 1);
            Assert.Equal("每日登录", Label("TaskCompleteUI/Desc").text);
            Press("TaskCompleteUI/Ok");
            Click(Task("收获金币"));
            Program.RunUntil(() => GameObject.Find("TaskCompleteUI/Ok") != null && !Rows("TaskListUI/Scroll/Grid").Any());
            Assert.Equal(gold + 30 + 60, User().gold);
            // The rewards left the level as it was: it is not taken as a level-up to show.
            Assert.False(PlayerUpgradeFrame.instance.GetShowUpgradeFlag());
            Press("TaskCompleteUI/Ok");
            Press("TaskListUI/Close");
        }

        private static Transform Task(string name)
        {
            // Single throws if no row or several rows show that name, so a missing task fails the
            // test here.
            return Rows("TaskListUI/Scroll/Grid").Single(r => r.Find("Name").GetComponent<UILabel>().text == name);
        }

        private static void Click(Transform target)
        {
            // Sends OnClick to the target's scripts as a tap would, then calls Frames(2) before
            // the caller reads the screen.
            target.gameObject.SendMessage("OnClick");
            Frames(2);
        }

        private static void Send(string message)
        {
            // Posts a GUIMsg of that name through the GUI frame manager's message manager, then
            // calls Frames(2).
            App.Instance.GUIFrameMgr.MsgMgr.SendMsg(new GUIMsg(message));
            Frames(2);
        }

        /// <summary>
        /// From the city to the account screen through the player screen's account switch.
        /// </summary>
        private static void ToAccountScreen()
        {
            // OpenCastleFrameMsg brings up the player screen, whose ChangeAccount button must lead
            // back to the login state.
            Send("OpenCastleFrameMsg");
            Program.RunUntil(() => GameObject.Find("PlayerInfoUI/ChangeAccount") != null);
            Press("PlayerInfoUI/ChangeAccount");
            Program.RunUntil(() => App.Instance.GameStateMgr.CurrentState is LoginState && GameObject.Find("AccountLoginUI/Login") != null);
        }

        private static void OpenSettings()
        {
            Send("OpenCastleFrameMsg");
            Program.RunUntil(() => GameObject.Find("PlayerInfoUI/Setting") != null);
            Press("PlayerInfoUI/Setting");
            Program.RunUntil(() => GameObject.Find("SettingUI/Close") != null);
            // Two more frames pass after the close button appears, before callers press or read
            // the toggles.
            Frames(2);
        }

        /// <summary>
        /// The server of that id from the server list's rows of all servers, then the login screen.
        /// </summary>
        private static void PickServer(int id)
        {
            // The wait needs at least four rows in the server list before one is picked.
            Program.RunUntil(() => Rows("ServerSelectUI/Scroll/Grid").Count() >= 4);
            string name = Accounts.GetServerNameByID(id);
            // The last active row holds the entries for all servers; among its children, only an
            // active one whose Name label matches the server's name gets the click, and Single
            // fails if none or several match.
            Transform row = Rows("ServerSelectUI/Scroll/Grid").Last();
            row.Cast<Transform>().Single(t => t.gameObject.activeSelf && t.Find("Name") != null && t.Find("Name").GetComponent<UILabel>().text == name).gameObject.SendMessage("OnClick");
            // Done once the quick-login screen is back and the server list has closed.
            Program.RunUntil(() => GameObject.Find("AccountQuickLoginUI/Login") != null && !App.Instance.GUIFrameMgr.IsActive(GUIFrameID.ServerSelect));
            Frames(2);
        }

        private static string Email(Transform row)
        {
            // The row's Email label, which the tests match against the local account records.
            return row.Find("Email").GetComponent<UILabel>().text;
        }

        private static System.Collections.Generic.IEnumerable<Transform> Rows(string grid)
        {
            // When the grid is not found, an empty sequence is returned, so RunUntil conditions on
            // row counts read 0 rather than throwing while a screen is still opening.
            GameObject found = GameObject.Find(grid);
            // Only children that are active themselves count; the query is lazy, so the children
            // are read each time the result is enumerated.
            return found == null ? Enumerable.Empty<Transform>() : found.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf);
        }
    }
}
