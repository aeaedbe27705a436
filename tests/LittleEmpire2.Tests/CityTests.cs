/*
 * Checks a new player's first session: naming, the first hero, the periodic sync and the retry
 * after a network error. Each test enters the city through Program.ToCity and reads results from
 * the data systems and from UILabel texts found by scene path. This class's Press sends OnClick
 * without advancing frames, so each press is followed by Program.RunUntil, which runs the game
 * until the server's answer shows.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using Xunit;

namespace LittleEmpire2.Tests
{
    /// <summary>
    /// A new player's first steps in the city, against the stand-in, through the screens' views.
    /// </summary>
    [Collection("Program")]
    public class CityTests
    {
        /// <summary>
        /// The name field starts filled. An empty name shows a toast and keeps the dialog open, and
        /// a fresh random name closes it. The same name from a second new account gets error_7 in
        /// the dialog's tip.
        /// </summary>
        [Fact]
        public void ANewPlayerNamesThePlayerAnEmptyNameIsRefusedAndATakenOneGetsTheServersError()
        {
            Program.ToCity();
            Program.RunUntil(() => App.Instance.GUIFrameMgr.IsActive(GUIFrameID.CreateName) && GameObject.Find("CreateNameDialogUI") != null);
            UILabel field = Label("CreateNameDialogUI/Name/Label");
            Assert.NotEqual("", field.text);

            field.text = "";
            Press("CreateNameDialogUI/OK");
            Program.RunUntil(() => GameObject.Find("ToastUI(Clone)") != null);
            Assert.Equal(App.Instance.TextMgr.GetMutiText("Please_input_information_name"), Label("ToastUI(Clone)/Camera/Message").text);
            Assert.True(App.Instance.GUIFrameMgr.IsActive(GUIFrameID.CreateName));

            // n plus 8 hex digits of a new GUID makes a name no earlier run has taken.
            string name = "n" + Guid.NewGuid().ToString("N").Substring(0, 8);
            field.text = name;
            Press("CreateNameDialogUI/OK");
            Program.RunUntil(() => !App.Instance.GUIFrameMgr.IsActive(GUIFrameID.CreateName));
            Assert.Equal(name, Label("MainUI/Camera/Panel/ResBar/Name").text);

            // Another new player asking for the same name gets the stand-in's error text.
            Program.ToCity();
            Program.RunUntil(() => App.Instance.GUIFrameMgr.IsActive(GUIFrameID.CreateName) && GameObject.Find("CreateNameDialogUI") != null);
            // The second ToCity entered as another new account, which now asks for the name taken
            // above.
            Label("CreateNameDialogUI/Name/Label").text = name;
            Press("CreateNameDialogUI/OK");
            Program.RunUntil(() => Label("CreateNameDialogUI/ErrorTips").text != "");
            Assert.Equal(App.Instance.TextMgr.GetMutiText("error_7"), Label("CreateNameDialogUI/ErrorTips").text);
            Assert.True(App.Instance.GUIFrameMgr.IsActive(GUIFrameID.CreateName));
        }

        [Fact]
        public void ANewPlayerGetsTheFirstHeroWhichTheServerKeeps()
        {
            Program.ToCity();
            Program.RunUntil(() => Warriors().GetHeroDic().Count == 1);
            PBViewHero hero = Warriors().GetHeroDic().Values.Single();
            // The first hero has gid 20000001.
            Assert.Equal(20000001, hero.gid);

            // Logged in again, the city from the stand-in holds that hero and no other is chosen.
            Program.ToLogin();
            Program.Sender("SendLoginRequestByLocalData");
            Program.RunUntil(() => App.Instance.GameStateMgr.CurrentState is BuildingState);
            Program.RunUntil(() => !App.Instance.GUIFrameMgr.IsActive(GUIFrameID.NetWait));
            // After the new login the hero list holds exactly that hero's id, so no second first
            // hero was handed out.
            Assert.Equal(new[] { hero.id }, Warriors().GetHeroDic().Keys);
        }

        [Fact]
        public void TheSyncEveryTwentySecondsBringsBackTheServersCounters()
        {
            Program.ToCity();
            DataSysUser user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            int gold = user.user.gold;
            // Lowering the local gold by one makes the next sync visible, since only the server's
            // value brings it back.
            user.user.gold = gold - 1;

            // The limit of 30 passed to RunUntil is above the twenty seconds the test's name gives
            // for the sync.
            Program.RunUntil(() => user.user.gold == gold, 30);
            Assert.Equal(gold.ToString(), Label("MainUI/Camera/Panel/ResBar/Gold").text);
            // The level, unchanged, is not taken as a level-up to show after the next battle.
            Assert.False(PlayerUpgradeFrame.instance.GetShowUpgradeFlag());
        }

        [Fact]
        public void ANetworkErrorShowsTheRetryDialogAndRetryGoesOnOnceTheServerAnswers()
        {
            Program.ToCity();
            // The requests the login starts (the new mail) are answered first.
            BuildingTests.Wait(3);
            DataSysUser user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            int gold = user.user.gold;
            // The working domain is kept so it can be put back before the retry.
            string domain = App.Instance.HttpMgr.Domain;
            // Port 0 makes the listener take a free loopback port; stopping it at once leaves that
            // port closed, so the sync's connection fails.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            App.Instance.HttpMgr.Domain = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();

            // The sync is sent at once rather than waiting for its period.
            HttpGeneralSender.SendSyncRequest();
            Program.RunUntil(() => App.Instance.GUIFrameMgr.IsActive(GUIFrameID.CommonDialog) && GameObject.Find("CommonDialogUI") != null);
            Assert.Equal(App.Instance.TextMgr.GetMutiText("text_299"), Label("CommonDialogUI/Message").text);

            // The server answers again: retry sends the sync once more, and its answer is applied.
            App.Instance.HttpMgr.Domain = domain;
            // Gold is lowered again so the retried sync's answer is seen restoring it.
            user.user.gold = gold - 1;
            Press("CommonDialogUI/Ok");
            Program.RunUntil(() => user.user.gold == gold);
            // After the retry the dialog is gone and the game is still in the city.
            Assert.False(App.Instance.GUIFrameMgr.IsActive(GUIFrameID.CommonDialog));
            Assert.IsType<BuildingState>(App.Instance.GameStateMgr.CurrentState);
        }

        private static DataSysWarrior Warriors()
        {
            return App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
        }

        private static UILabel Label(string path)
        {
            return GameObject.Find(path).GetComponent<UILabel>();
        }

        /// <summary>
        /// Unlike BuildingTests.Press, this runs no frames; the RunUntil after each press drives
        /// the game.
        /// </summary>
        private static void Press(string path)
        {
            GameObject.Find(path).SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        }
    }
}
