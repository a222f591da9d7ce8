using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;

// The start: does what the Unity player would do. Builds the first scene, runs frames in real time
// and takes typed lines from standard input (see README.md for the commands).
public static class Program
{
    public static int Main(string[] args)
    {
        IAPPlugin channel = args.Length > 0 ? (IAPPlugin)Enum.Parse(typeof(IAPPlugin), args[0]) : IAPPlugin.None;
        Scenes.Start(channel);

        BlockingCollection<string> lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        clock = Stopwatch.StartNew();
        double last = 0;
        while (!Player.QuitRequested)
        {
            string line;
            if (clock.Elapsed.TotalSeconds < waitUntil)
            {
                Thread.Sleep(30);
            }
            else if (lines.TryTake(out line, 30))
            {
                Command(line.Trim());
            }
            else if (lines.IsCompleted)
            {
                break;
            }
            double now = clock.Elapsed.TotalSeconds;
            Player.RunFrame((float)(now - last));
            last = now;
        }
        return 0;
    }

    // Typed lines wait until then: "wait N" lets the game run N seconds on its own.
    static double waitUntil;
    static Stopwatch clock;

    static void Command(string line)
    {
        string[] words = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "click":
                // "click NAME N" clicks the Nth object on screen of that name (the shop's rows share one).
                int nth = words.Length > 2 ? int.Parse(words[2]) : 1;
                GameObject go = words.Length > 1 ? Player.Objects.Where(g => g.activeInHierarchy && g.name == words[1]).Skip(nth - 1).FirstOrDefault() : null;
                if (go == null) Console.WriteLine("> nothing on screen is named " + (words.Length > 1 ? words[1] : "''"));
                else go.SendMessage("OnClick");
                break;
            case "send":
                if (words.Length < 3) { Console.WriteLine("> send OBJECT METHOD [ARGUMENT]"); break; }
                // With an argument it comes from the phone; without one it is a button's message.
                GameObject target = GameObject.Find(words[1]);
                if (words.Length > 3) AndroidDevice.UnitySendMessage(words[1], words[2], words[3]);
                else if (target == null) Console.WriteLine("> nothing on screen is named " + words[1]);
                else target.SendMessage(words[2]);
                break;
            case "pause":
            case "resume":
                Player.Pause(words[0] == "pause");
                break;
            case "key":
                Player.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words.Length > 1 ? words[1] : "Escape", true));
                break;
            case "tap":
                Player.Tap();
                break;
            case "wait":
                waitUntil = clock.Elapsed.TotalSeconds + (words.Length > 1 ? double.Parse(words[1]) : 1);
                break;
            case "screen":
                Screen();
                break;
            default:
                Console.WriteLine("> commands: click NAME [N] | send OBJECT METHOD [ARG] | key Escape | tap | pause | resume | wait SECONDS | screen");
                break;
        }
    }

    // The stand-in for rendering: the active panels, buttons, labels and sprites.
    static void Screen()
    {
        Console.WriteLine("> level " + Application.loadedLevelName);
        foreach (GameObject go in Player.Objects.Where(g => g.activeInHierarchy))
        {
            UILabel label = go.GetComponent<UILabel>();
            UISprite sprite = go.GetComponent<UISprite>();
            if (go.GetComponent<UIPanel>() != null) Console.WriteLine(">  panel  " + go.name);
            if (go.GetComponent<UIButton>() != null || go.GetComponent<UIEventListener>() != null) Console.WriteLine(">   button " + go.name);
            if (label != null && label.enabled && label.alpha > 0 && !string.IsNullOrEmpty(label.text)) Console.WriteLine(">   label  " + go.name + ": " + label.text.Replace("\n", " / "));
            if (sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName)) Console.WriteLine(">   sprite " + go.name + ": " + sprite.spriteName);
        }
    }
}
