// Stands in for the engine's application and device queries: Application (platform, data folders under
// LE2_DATA_DIR or ./PlayerData, Quit, LoadLevel, ...), SystemInfo, Screen (a fixed 1280x720) and
// their enums.
using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using UnityEngine.Internal;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        OSXWebPlayer = 3,
        WindowsWebPlayer = 5,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2
    }

    public sealed class Application
    {
        static string s_dataDir;

        // The folder that holds what the program keeps (PlayerPrefs, downloads): LE2_DATA_DIR or ./PlayerData.
        internal static string DataDir
        {
            get
            {
                if (s_dataDir == null)
                {
                    string dir = Environment.GetEnvironmentVariable("LE2_DATA_DIR");
                    if (string.IsNullOrEmpty(dir))
                    {
                        dir = "PlayerData";
                    }
                    dir = Path.GetFullPath(dir);
                    Directory.CreateDirectory(dir);
                    s_dataDir = dir.Replace('\\', '/');
                }
                return s_dataDir;
            }
        }

        public static RuntimePlatform platform
        {
            get
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    return RuntimePlatform.WindowsPlayer;
                }
                if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                {
                    return RuntimePlatform.OSXPlayer;
                }
                return RuntimePlatform.LinuxPlayer;
            }
        }

        public static string dataPath
        {
            get
            {
                string path = DataDir + "/Data";
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string persistentDataPath
        {
            get { return DataDir; }
        }

        public static int targetFrameRate { get; set; } = -1;

        public static NetworkReachability internetReachability
        {
            get
            {
                return NetworkInterface.GetIsNetworkAvailable()
                    ? NetworkReachability.ReachableViaLocalAreaNetwork
                    : NetworkReachability.NotReachable;
            }
        }

        // The program stops at the end of the frame.
        public static void Quit()
        {
            PlayerLoop.RequestQuit();
        }

        // There are no scenes: at the end of the frame every object not kept by DontDestroyOnLoad goes.
        public static void LoadLevel(string name)
        {
            PlayerLoop.RequestLoadLevel(name);
        }

        // A level asked for is loading until the end of the frame.
        public static bool isLoadingLevel
        {
            get { return PlayerLoop.LoadingLevel; }
        }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }
    }

    public sealed class SystemInfo
    {
        static string s_deviceId;

        public static string deviceModel
        {
            get { return Environment.MachineName; }
        }

        public static string operatingSystem
        {
            get { return RuntimeInformation.OSDescription; }
        }

        // Made once and kept in the data folder, so it stays the same from run to run.
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_deviceId == null)
                {
                    string file = Path.Combine(Application.DataDir, "device-id");
                    if (File.Exists(file))
                    {
                        s_deviceId = File.ReadAllText(file).Trim();
                    }
                    if (string.IsNullOrEmpty(s_deviceId))
                    {
                        s_deviceId = Guid.NewGuid().ToString("N");
                        File.WriteAllText(file, s_deviceId);
                    }
                }
                return s_deviceId;
            }
        }

        // Nothing is drawn.
        public static bool supportsImageEffects
        {
            get { return false; }
        }
    }

    public sealed class Screen
    {
        public static int width
        {
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }

        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public sealed class SleepTimeout
    {
        public const int SystemSetting = -2;
    }
}
