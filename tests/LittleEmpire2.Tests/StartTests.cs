using System;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LittleEmpire2;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace LittleEmpire2.Tests
{
    /// <summary>
    /// The program as the engine runs it: one App, one engine loop, so these tests run one at a time.
    /// </summary>
    [CollectionDefinition("Program", DisableParallelization = true)]
    public class ProgramCollection
    {
    }

    public static class Program
    {
        private static bool s_started;

        /// <summary>
        /// Starts the game server stand-in on a free 127.0.0.1 port (LE2_SERVER_URL points at it)
        /// and Main on a GameObject, as the engine starts the first scene's script, and runs
        /// frames until the program is in the Login state (or gives up).
        /// </summary>
        public static void StartToLogin()
        {
            if (!s_started)
            {
                s_started = true;
                string root = AppContext.BaseDirectory;
                while (!File.Exists(Path.Combine(root, "LittleEmpire2.sln")))
                {
                    root = Path.GetDirectoryName(root);
                }
                Environment.SetEnvironmentVariable("LE2_DATA_DIR", Path.Combine(Path.GetTempPath(), "le2-tests-" + Guid.NewGuid().ToString("N")));
                Environment.SetEnvironmentVariable("LE2_RESOURCES_DIR", Path.Combine(root, "002_LittleEmpire2", "Resources"));
                // A copy of the bundle folder whose list names two bundles, which the start downloads.
                string bundles = Directory.CreateTempSubdirectory("le2-bundles-").FullName;
                using (ZipArchive list = ZipFile.Open(Path.Combine(bundles, "basechecksum.txt.bundle"), ZipArchiveMode.Create))
                using (StreamWriter text = new StreamWriter(list.CreateEntry("basechecksum.txt").Open()))
                {
                    text.Write("a.bundle=1=1=1\nb.bundle=2=1=1\n");
                }
                File.WriteAllText(Path.Combine(bundles, "a.bundle"), "a");
                File.WriteAllText(Path.Combine(bundles, "b.bundle"), "b");
                Environment.SetEnvironmentVariable("LE2_BUNDLE_URL", new Uri(bundles + "/").AbsoluteUri);
                StartServer();
                new GameObject("Main").AddComponent(typeof(App).Assembly.GetType("Main"));
            }
            // The bundle list is read in the background, so frames take real time, as the Player's do.
            for (int frame = 0; frame < 500 && !(App.Instance?.GameStateMgr?.CurrentState is LoginState); frame++)
            {
                PlayerLoop.Step(1f / 30f);
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// The program in the Login state: started, or sent back to login as the client does
        /// (UICommon.OnLogin) from wherever another test left it.
        /// </summary>
        public static void ToLogin()
        {
            StartToLogin();
            if (!(App.Instance.GameStateMgr.CurrentState is LoginState))
            {
                typeof(App).Assembly.GetType("LittleEmpire2.GameLogic.UI.UICommon").GetMethod("OnLogin").Invoke(null, new object[] { true });
                RunUntil(() => App.Instance.GameStateMgr.CurrentState is LoginState);
            }
        }

        /// <summary>
        /// A new account (the account screen's CD key) logged in through the client's login senders
        /// against the stand-in, and the city entered with its buildings loaded; gives the key.
        /// </summary>
        public static string ToCity()
        {
            ToLogin();
            string key = "key-" + Guid.NewGuid().ToString("N");
            Sender("SendGetServerListRequest", key, null);
            DataSysLocalAccount accounts = App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount) as DataSysLocalAccount;
            RunUntil(() => accounts.localUserAccounts.Values.Any(a => a.email == key) && App.Instance.GUIFrameMgr.IsActive(GUIFrameID.QuickLogin));
            Sender("SendLoginRequestByLocalData");
            RunUntil(() => App.Instance.GameStateMgr.CurrentState is BuildingState
                && App.Instance.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.BuildingType).TrueForAll(b => b.ResReady));
            return key;
        }

        public static void Sender(string method, params object[] args)
        {
            typeof(App).Assembly.GetType("LittleEmpire2.GameLogic.HttpMsgSender.Http_Login_Sender").GetMethod(method).Invoke(null, args);
        }

        /// <summary>
        /// Runs frames (the replies come over real HTTP) until the condition holds, for at most
        /// the given seconds.
        /// </summary>
        public static void RunUntil(Func<bool> condition, double seconds = 10)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(clock.Elapsed.TotalSeconds < seconds, "timed out");
                Frame();
            }
        }

        private static readonly Stopwatch s_frameClock = Stopwatch.StartNew();
        private static double s_lastFrame;

        /// <summary>
        /// One frame of about 1/30 s of real time, as the Player runs them (the game's clocks read both
        /// the engine's frame time and the wall clock, and the stand-in's timers the wall clock).
        /// </summary>
        public static void Frame()
        {
            // A fight runs on the engine's frame time alone, so its frames need not wait for the wall clock.
            if (Battle3DState.isFighting && App.Instance.GameStateMgr.CurrentState is Battle3DState)
            {
                Thread.Sleep(1);
                PlayerLoop.Step(1f / 30f);
                s_lastFrame = s_frameClock.Elapsed.TotalSeconds;
                return;
            }
            Thread.Sleep(Math.Max(0, (int)(1000 / 30.0 - (s_frameClock.Elapsed.TotalMilliseconds - s_lastFrame * 1000))));
            double now = s_frameClock.Elapsed.TotalSeconds;
            PlayerLoop.Step((float)(now - s_lastFrame));
            s_lastFrame = now;
        }

        private static void StartServer()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Environment.SetEnvironmentVariable("LE2_SERVER_URL", "http://127.0.0.1:" + port + "/");
            // No arena settlement within a run: its mails would join the boxes the tests count.
            new Thread(() => GameServerStandIn.Program.Main(new[] { "--port", port.ToString(), "--arena-period", "86400" })) { IsBackground = true }.Start();
            for (int i = 0; i < 100 && !Listening(port); i++)
            {
                Thread.Sleep(50);
            }
        }

        // The port in the listening state, seen without connecting: a connection that comes while
        // HttpListener.Start is still setting up its accept loop can crash the listener.
        private static bool Listening(int port)
        {
            if (!System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Any(e => e.Port == port))
            {
                return false;
            }
            Thread.Sleep(200);
            return true;
        }
    }

    [Collection("Program")]
    public class StartTests
    {
        [Fact]
        public void MainStartsTheAppAndReachesTheLoginState()
        {
            Program.StartToLogin();

            Assert.NotNull(App.Instance);
            Assert.IsType<LoginState>(App.Instance.GameStateMgr.CurrentState);
            Assert.Equal("b", File.ReadAllText(BundleMgr.m_strLocalBundlePath + "b.bundle"));
            Assert.Contains("b.bundle=2=1=1", File.ReadAllText(BundleChecksumMgr.m_strLocalBundleChecksumPath + "basechecksum.txt"));
        }

        [Fact]
        public void ABundleThatFailsToDownloadIsAskedForAgainUntilItComes()
        {
            Program.StartToLogin();
            // Its folder is not there yet: each try toasts the client's message and tries again.
            string folder = Path.Combine(Path.GetTempPath(), "le2-later-" + Guid.NewGuid().ToString("N"));
            WWW loaded = null;
            App.Instance.WWWFileMgr.LoadWWWFile(new Uri(folder + "/c.bundle").AbsoluteUri, new WWWListener(www => loaded = www));
            string retrying = App.Instance.TextMgr.GetMutiText("www_error_download_res");
            Program.RunUntil(() => GameObject.Find("ToastUI(Clone)/Camera/Message")?.GetComponent<UILabel>().text == retrying);
            for (int frame = 0; frame < 10; frame++)
            {
                Program.Frame();
            }
            Assert.Null(loaded);

            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "c.bundle"), "c");
            Program.RunUntil(() => loaded != null);
            Assert.Equal("c", System.Text.Encoding.ASCII.GetString(loaded.bytes));
        }
    }
}
