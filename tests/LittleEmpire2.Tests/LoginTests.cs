using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.UI;
using UnityEngine.Internal;
using Xunit;

namespace LittleEmpire2.Tests
{
    /// <summary>
    /// Logging in against the game server stand-in (started by Program.StartToLogin), through the
    /// client's own login senders, HttpMgr and reply handlers.
    /// </summary>
    [Collection("Program")]
    public class LoginTests
    {
        [Fact]
        public void ANewAccountLogsInLoadsTheConfigAndEntersTheCityWithItsBuildings()
        {
            ToLogin();
            string key = "key-" + Guid.NewGuid().ToString("N");

            Sender("SendGetServerListRequest", key, null);
            PBViewUserAccount account = null;
            RunUntil(() => (account = LocalAccounts.localUserAccounts.Values.FirstOrDefault(a => a.email == key)) != null);
            Assert.True(LocalAccounts.localSeverlist.Count > 0);

            RunUntil(() => App.Instance.GUIFrameMgr.IsActive(GUIFrameID.QuickLogin));
            Sender("SendLoginRequestByLocalData");
            RunUntil(() => App.Instance.GameStateMgr.CurrentState is BuildingState);

            Assert.False(string.IsNullOrEmpty(DataSysUser.Token));
            Assert.Equal(account.id, LocalAccounts.GetLastLoginedAccountID());
            Assert.NotNull(App.Instance.configMgr.GetBuildingConf(10000001));
            DataSysBuildings buildings = App.Instance.DataSysMgr.GetDataSys(DataSysID.Buildings) as DataSysBuildings;
            Assert.Equal(new[] { 1L, 2L }, buildings.buildingList.Select(b => b.key).OrderBy(k => k));
            Assert.Equal(new[] { 10000001, 10000002 }, buildings.buildingList.Select(b => b.type).OrderBy(t => t));

            ToLogin();
        }

        [Fact]
        public void AWrongPasswordGetsTheErrorCodeWhoseTextIsShown()
        {
            ToLogin();
            string key = "key-" + Guid.NewGuid().ToString("N");
            Sender("SendGetServerListRequest", key, null);
            RunUntil(() => LocalAccounts.localUserAccounts.Values.Any(a => a.email == key));
            string token = DataSysUser.Token;

            Sender("SendLoginRequest", key, "not-the-password", LocalAccounts.localSeverlist.Keys.First());
            RunUntil(() => App.Instance.GUIFrameMgr.IsActive(GUIFrameID.CommonDialog) && DialogText() == App.Instance.TextMgr.GetMutiText("error_3"));

            Assert.Equal("密码错误", DialogText());
            Assert.IsType<LoginState>(App.Instance.GameStateMgr.CurrentState);
            Assert.Equal(token, DataSysUser.Token);

            // Cancel on the error dialog goes back to login.
            App.Instance.GUIFrameMgr.MsgMgr.SendMsg(new GUIMsg("CommonDialogCancelMsg"));
            RunUntil(() => !App.Instance.GUIFrameMgr.IsActive(GUIFrameID.CommonDialog));
            ToLogin();
        }

        private static DataSysLocalAccount LocalAccounts
        {
            get { return App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount) as DataSysLocalAccount; }
        }

        private static string DialogText()
        {
            object dialog = typeof(App).Assembly.GetType("LittleEmpire2.GameLogic.UI.CommonDialogFrame").GetField("instance").GetValue(null);
            return (string)dialog.GetType().GetField("message").GetValue(dialog);
        }

        private static void Sender(string method, params object[] args)
        {
            typeof(App).Assembly.GetType("LittleEmpire2.GameLogic.HttpMsgSender.Http_Login_Sender").GetMethod(method).Invoke(null, args);
        }

        /// <summary>
        /// The program in the Login state: started, or sent back to login as the client does
        /// (UICommon.OnLogin) from wherever another test left it.
        /// </summary>
        private static void ToLogin()
        {
            Program.StartToLogin();
            if (!(App.Instance.GameStateMgr.CurrentState is LoginState))
            {
                typeof(App).Assembly.GetType("LittleEmpire2.GameLogic.UI.UICommon").GetMethod("OnLogin").Invoke(null, new object[] { true });
                RunUntil(() => App.Instance.GameStateMgr.CurrentState is LoginState);
            }
        }

        /// <summary>
        /// Runs frames (the replies come over real HTTP) until the condition holds, for at most 10 s.
        /// </summary>
        private static void RunUntil(Func<bool> condition)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(clock.Elapsed.TotalSeconds < 10, "timed out");
                PlayerLoop.Step(1f / 30f);
                Thread.Sleep(5);
            }
        }
    }
}
