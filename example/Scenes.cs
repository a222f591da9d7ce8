using System;
using System.Collections.Generic;
using UnityEngine;
using VelteLix;

// What the Unity player's scenes hold, built on the engine stand-in: the first scene (the global
// player object and the boot agent of the pay channel) and the levels that the game loads by name.
public static class Scenes
{
    // The object and script of each channel's boot agent, named as BattleConversionModule and
    // GlobalPlayerInfo look them up. None and Test boot through IPayForUnlockAgent.
    static readonly Dictionary<IAPPlugin, string[]> agents = new Dictionary<IAPPlugin, string[]>
    {
        { IAPPlugin.None, new[] { "IPayForUnlockAgent", "IPayForUnlockAgent" } },
        { IAPPlugin.Test, new[] { "IPayForUnlockAgent", "IPayForUnlockAgent" } },
        { IAPPlugin.NbPay, new[] { "I91MobileAgent", "NbSdkPayAgent" } },
        { IAPPlugin.AndriodAppPay, new[] { "IMmAppPayAgent", "MmSdkAgent" } },
        { IAPPlugin.UnicomPay, new[] { "UnicomPayAgent", "UnicomPayAgent" } },
        { IAPPlugin.Unicom3Pay, new[] { "Unicom3PayAgent", "Unicom3PayAgent" } },
        { IAPPlugin.EgamePay, new[] { "EgamePayAgent", "EgamePayAgent" } },
        { IAPPlugin.Egame3Pay, new[] { "Egame3PayAgent", "Egame3PayAgent" } },
        { IAPPlugin.MobileMMPay, new[] { "MobileMMPayAgent", "MobileMMPayAgent" } },
        { IAPPlugin.MobileJDPay, new[] { "MobileJDPayAgent", "MobileJDPayAgent" } },
        { IAPPlugin.YinBeiKe, new[] { "YinBeiKePayAgent", "YinBeiKePayAgent" } },
        { IAPPlugin.YiXun, new[] { "YiXunPayAgent", "YiXunPayAgent" } },
        { IAPPlugin.WeiPai, new[] { "WeiPaiPayAgent", "WeiPaiPayAgent" } },
        { IAPPlugin.LeDong, new[] { "LeDongPayAgent", "LeDongPayAgent" } },
        { IAPPlugin.GooglePlay, new[] { "GooglePayAgent", "GooglePayAgent" } },
        { IAPPlugin.Payment, new[] { "PaymentPayAgent", "PaymentPayAgent" } },
        { IAPPlugin.XiaoMiPay, new[] { "XiaoMiSDK", "XiaoMiPayAgent" } },
        { IAPPlugin.ThreehundredAndSixty, new[] { "IThreeSixZeroAgent", "ThreeSixZeroAgent" } },
        { IAPPlugin.StoreKit, new[] { "IOSIAPAgent", "IOSIAPAgent" } },
    };

    // Levels that this code loads but whose scenes are not part of it.
    static readonly string[] emptyLevels = { "Loading", "SelectLevel", "ShopNew", "LuckyWheel",
        "SelectCharacter", "scene_3" };

    /// <summary>Registers the levels and builds the first scene for the given pay channel.</summary>
    public static void Start(IAPPlugin channel)
    {
        Player.RegisterLevel("MainMenu", MainMenu);
        Player.RegisterLevel("SelectHero", SelectHero);
        foreach (string level in emptyLevels)
        {
            Player.RegisterLevel(level, () => { Camera(); Debug.Log("Level " + level + " is not part of this code: it loads empty."); });
        }
        Camera();
        GameObject global = new GameObject("GlobalPlayerInfo");
        global.SetActive(false);
        global.AddComponent<SoundFXController>();
        GlobalPlayerInfo info = global.AddComponent<GlobalPlayerInfo>();
        info.payChannel = channel;
        info.payChannelOnlyPay = channel;
        global.SetActive(true);

        string[] agent = agents.ContainsKey(channel) ? agents[channel] : agents[IAPPlugin.None];
        new GameObject(agent[0]).AddComponent(typeof(GlobalPlayerInfo).Assembly.GetType(agent[1]));
    }

    static void MainMenu()
    {
        Camera();
        EventHandleFunction();
        new GameObject("StartSenceEventHandle").AddComponent<StartSenceEventHandle>();
        MainMenuModule.instance.show();
    }

    // The hero select screen: its module and the handlers of its buttons.
    static void SelectHero()
    {
        Camera();
        new GameObject("SelectHero").AddComponent<SelectHeroModule>();
        EventHandleFunction();
    }

    // The handlers of the menu's buttons, and the sign-in gift button that they flash.
    static void EventHandleFunction()
    {
        GameObject gift = new GameObject("GiftBack");
        new GameObject("GiftTexture").AddComponent<UITexture>().transform.parent = gift.transform;
        new GameObject("EventHandleFunction").AddComponent<EventHandleFunction>();
    }

    static void Camera()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
    }
}
