using System;
using System.IO;
using LittleEmpire2;
using LittleEmpire2.GameLogic.GameState;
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
        /// Starts Main on a GameObject, as the engine starts the first scene's script, and runs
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
                Environment.SetEnvironmentVariable("LE2_BUNDLE_URL", new Uri(Path.Combine(root, "002_LittleEmpire2", "Bundles") + "/").AbsoluteUri);
                new GameObject("Main").AddComponent(typeof(App).Assembly.GetType("Main"));
            }
            for (int frame = 0; frame < 100 && !(App.Instance?.GameStateMgr?.CurrentState is LoginState); frame++)
            {
                PlayerLoop.Step(1f / 30f);
            }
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
        }
    }
}
