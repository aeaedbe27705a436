/*
 * Logs in through the client's own login senders, called by name through Program.Sender, and
 * checks what the reply handlers leave in the data systems, game state and dialogs. Each test
 * starts and ends at the login screen with Program.ToLogin and uses a new random key, so a fresh
 * account is made. The first test briefly swaps the mail handler to watch the request that follows
 * the login, then restores it.
 */
using System;
using System.Linq;
using com.zenmera.highlordserver.proto.rpc;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.Base.NetWork;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgHandle;
using LittleEmpire2.GameLogic.UI;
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
            Program.ToLogin();
            // A new key per run; the account the server list request creates carries it as its
            // email.
            string key = "key-" + Guid.NewGuid().ToString("N");

            Program.Sender("SendGetServerListRequest", key, null);
            PBViewUserAccount account = null;
            // account is assigned inside the predicate, so the matching account is kept once it
            // appears.
            Program.RunUntil(() => (account = LocalAccounts.localUserAccounts.Values.FirstOrDefault(a => a.email == key)) != null);
            Assert.True(LocalAccounts.localSeverlist.Count > 0);

            Program.RunUntil(() => App.Instance.GUIFrameMgr.IsActive(GUIFrameID.QuickLogin));
            // The mail download that handling the login's reply sends carries the new token.
            HttpMsgMgr msgs = HttpMgr.Instance.MsgMgr;
            bool? mailDownloaded = null;
            msgs.UnRegisterHandler(PBBaseMessage.Action._mailOperation);
            // The wrapper records only the first reply's success through ??= and still hands every
            // reply to the real handler, so login continues as normal.
            msgs.RegisterHandler(PBBaseMessage.Action._mailOperation, m => { mailDownloaded ??= m.mailOperation.commonResponse.success; HttpMailHandler.HandleMailOperationResponse(m); });
            Program.Sender("SendLoginRequestByLocalData");
            // Waits for both the city state and the mail reply, which may arrive in either order.
            Program.RunUntil(() => App.Instance.GameStateMgr.CurrentState is BuildingState && mailDownloaded != null);
            // The real handler is restored before the assertion, so a failure does not leave the
            // wrapper in place for later tests.
            msgs.UnRegisterHandler(PBBaseMessage.Action._mailOperation);
            msgs.RegisterHandler(PBBaseMessage.Action._mailOperation, HttpMailHandler.HandleMailOperationResponse);
            Assert.True(mailDownloaded);

            Assert.False(string.IsNullOrEmpty(DataSysUser.Token));
            Assert.Equal(account.id, LocalAccounts.GetLastLoginedAccountID());
            Assert.NotNull(App.Instance.configMgr.GetBuildingConf(10000001));
            DataSysBuildings buildings = App.Instance.DataSysMgr.GetDataSys(DataSysID.Buildings) as DataSysBuildings;
            // Keys and types are compared sorted, so the list's order does not matter.
            Assert.Equal(new[] { 1L, 2L, 3L, 4L }, buildings.buildingList.Select(b => b.key).OrderBy(k => k));
            Assert.Equal(new[] { 10000001, 10000002, 10000003, 10000014 }, buildings.buildingList.Select(b => b.type).OrderBy(t => t));

            Program.ToLogin();
        }

        [Fact]
        public void AWrongPasswordGetsTheErrorCodeWhoseTextIsShown()
        {
            Program.ToLogin();
            string key = "key-" + Guid.NewGuid().ToString("N");
            Program.Sender("SendGetServerListRequest", key, null);
            Program.RunUntil(() => LocalAccounts.localUserAccounts.Values.Any(a => a.email == key));
            // Kept to check that the refused login leaves the token unchanged.
            string token = DataSysUser.Token;

            // The first server in the list, with a password that does not match.
            Program.Sender("SendLoginRequest", key, "not-the-password", LocalAccounts.localSeverlist.Keys.First());
            // Comparing with error_3's text makes the wait end on this dialog and not on another.
            Program.RunUntil(() => App.Instance.GUIFrameMgr.IsActive(GUIFrameID.CommonDialog) && DialogText() == App.Instance.TextMgr.GetMutiText("error_3"));

            Assert.Equal("密码错误", DialogText());
            Assert.IsType<LoginState>(App.Instance.GameStateMgr.CurrentState);
            Assert.Equal(token, DataSysUser.Token);

            // Cancel on the error dialog goes back to login.
            App.Instance.GUIFrameMgr.MsgMgr.SendMsg(new GUIMsg("CommonDialogCancelMsg"));
            Program.RunUntil(() => !App.Instance.GUIFrameMgr.IsActive(GUIFrameID.CommonDialog));
            Program.ToLogin();
        }

        private static DataSysLocalAccount LocalAccounts
        {
            get { return App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount) as DataSysLocalAccount; }
        }

        private static string DialogText()
        {
            // Reflection reads the static instance field of CommonDialogFrame, then its message
            // field.
            object dialog = typeof(App).Assembly.GetType("LittleEmpire2.GameLogic.UI.CommonDialogFrame").GetField("instance").GetValue(null);
            return (string)dialog.GetType().GetField("message").GetValue(dialog);
        }
    }
}
