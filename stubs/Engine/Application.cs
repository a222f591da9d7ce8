// Stand-in for UnityEngine.Application: data folder, level loading, Quit, OpenURL, network reachability.
using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum RuntimePlatform { WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        internal static string levelName = "";
        internal static int levelIndex = -1;

        public static string loadedLevelName { get { return levelName; } }
        public static int loadedLevel { get { return levelIndex; } }
        public static bool isPlaying { get { return true; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        // $GAME_DATA_DIR, else a folder under the temp directory; created if missing.
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "game-data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        public static string dataPath { get { return Player.ResourcesPath; } }

        // Inside a frame the level loads at the end of it, as in Unity; outside a frame at once.
        public static void LoadLevel(string name)
        {
            Player.levelQueue.Add(new System.Collections.Generic.KeyValuePair<string, AsyncOperation>(name, null));
            if (!Player.inFrame) Player.LoadQueuedLevels();
        }
        public static void LoadLevel(int index) { if (index >= 0 && index < Player.levels.Count) LoadLevel(Player.levels[index].Key); }

        // Loads at the start of the next frame (or the end of this one); the operation is done then.
        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            Player.levelQueue.Add(new System.Collections.Generic.KeyValuePair<string, AsyncOperation>(name, op));
            return op;
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Player.QuitRequested = true;
            Player.SendToAll("OnApplicationQuit", null, false);
        }

        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        public static NetworkReachability internetReachability
        {
            get
            {
                if (Player.Reachability.HasValue) return Player.Reachability.Value;
                bool up = false;
                try
                {
                    up = NetworkInterface.GetIsNetworkAvailable() && NetworkInterface.GetAllNetworkInterfaces().Any(n =>
                        n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
                }
                catch (Exception) { }
                return up ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            }
        }
    }
}
