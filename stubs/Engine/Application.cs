// Stand-in for UnityEngine.Application: data folder, level loading, Quit, OpenURL, network reachability.
using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        internal static string levelName = "";

        public static string loadedLevelName { get { return levelName; } }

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

        // Inside a frame the level loads at the end of it, as in Unity; outside a frame at once.
        public static void LoadLevel(string name)
        {
            Player.levelQueue.Add(new System.Collections.Generic.KeyValuePair<string, AsyncOperation>(name, null));
            if (!Player.inFrame) Player.LoadQueuedLevels();
        }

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
