using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using VelteLix;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: a fresh engine, a temporary GAME_DATA_DIR and a fresh save for each test;
/// the first scene is built as the example builds it.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    Process server;
    string ownDevice;

    protected GameTest()
    {
        Directory.CreateDirectory(dataDir);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
        Player.Reset();
        Player.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        ForgetSave();
        // What lives as long as the process starts again, as in a new process.
        GameData.buyTypeGlobal = BuyType.Null;
        typeof(RankModule).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(FightRankDataManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        GameConstants.ServerPort = FreePort();
        GameData.socket = new GameSocket();
    }

    /// <summary>The player moves to another device that the server's records know (the id is read once; it is put back after the test).</summary>
    protected void UseDevice(string id)
    {
        ownDevice = GameData.DeviceID;
        GameData.DeviceID = id;
    }

    public virtual void Dispose()
    {
        if (ownDevice != null) GameData.DeviceID = ownDevice;
        // The shop leaves the channel's static pay events in OnDestroy, reading GlobalPlayerInfo,
        // which Player.Reset may destroy first: the shop goes before it.
        foreach (GameObject go in Player.Objects.Where(g => g.GetComponent<BattleConversionModule>() != null))
            UnityEngine.Object.DestroyImmediate(go);
        Player.Reset();
        if (server != null && !server.HasExited) server.Kill();
        try { Directory.Delete(dataDir, true); } catch (IOException) { }
    }

    /// <summary>Drops the loaded save, as a new process would start.</summary>
    protected static void ForgetSave()
    {
        typeof(PlayerStoreData).GetField("m_StoredData", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    /// <summary>The first scene for a pay channel, and a few frames so that Start runs.</summary>
    protected void Boot(IAPPlugin channel = IAPPlugin.None)
    {
        Scenes.Start(channel);
        Run(0.2f);
    }

    /// <summary>Boots and lets the story play through to the main menu.</summary>
    protected static void ToMainMenu(IAPPlugin channel = IAPPlugin.None)
    {
        Scenes.Start(channel);
        // The story lasts 13 seconds, and some channels show the company two seconds first.
        Run(16);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    /// <summary>A handler that an NGUI button calls by name on the menu's EventHandleFunction.</summary>
    protected static void Menu(string handler)
    {
        GameObject.Find("EventHandleFunction").SendMessage(handler);
        Run(0.1f);
    }

    protected static void Run(float seconds, float step = 0.1f)
    {
        for (float t = 0; t < seconds - 0.0001f; t += step) Player.RunFrame(step);
    }

    protected static void Click(string name)
    {
        GameObject go = GameObject.Find(name);
        Assert.True(go != null, name + " is not on screen");
        go.SendMessage("OnClick");
        Run(0.1f);
    }

    protected static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<UILabel>().text;
    }

    /// <summary>Starts the server stand-in on this test's port and waits until it listens.</summary>
    protected void StartServer()
    {
        string dll = Path.Combine(AppContext.BaseDirectory, "GameServer.dll");
        server = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" " + GameConstants.ServerPort)
        {
            RedirectStandardOutput = true,
            UseShellExecute = false,
            WorkingDirectory = AppContext.BaseDirectory
        });
        Assert.Contains("listening", server.StandardOutput.ReadLine());
        server.StandardOutput.ReadToEndAsync();
    }

    /// <summary>Runs frames until the condition holds or the time is up (answers come from another process).</summary>
    protected static bool RunUntil(Func<bool> condition, float seconds = 5)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!condition())
        {
            if (clock.Elapsed.TotalSeconds > seconds) return false;
            Player.RunFrame(0.05f);
            System.Threading.Thread.Sleep(10);
        }
        return true;
    }

    static int FreePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }
}
