/*
 * Checks main-menu behaviour: each test boots the first scene through GameTest, drives it with
 * clicks, key presses, pause events and fixed frame steps, then reads the loaded scene name, save
 * fields and shown labels. The game's state is static and tests run one at a time, so each test
 * starts from what GameTest's constructor resets. Four of the five tests end by asserting that
 * Player.Exceptions is empty, so an exception thrown inside a frame fails the test even when the
 * visible result is right.
 */
using UnityEngine;
using VelteLix;
using Xunit;

public class MainMenuTests : MenuTest
{
    [Fact]
    public void FirstStartGoesToBattleThenTheExpiredGameAsksForAnUpgrade()
    {
        ToMainMenu();
        Click("ButtonGo");
        Run(0.2f);
        // Click already ran 0.1 s and these 0.2 s more are enough for the start button to leave
        // MainMenu for the Loading scene.
        Assert.Equal("Loading", Application.loadedLevelName);
        // Starting once clears firstPlayGame, and the next press of ButtonGo takes a different
        // path because of it.
        Assert.False(PlayerStoreData.Instance.firstPlayGame);
        // These are the map and scene the first start hands to Loading as the first battle's
        // target.
        Assert.Equal(6601, GlobalPlayerInfo.instance.currentMapID);
        Assert.Equal("scene_3", GlobalPlayerInfo.instance.nextLevelName);
        // The first hero's trial gun 14 is given for the first battle.
        Assert.Equal(14, PlayerStoreData.Instance.SelectedChar.outfit.currentGunID);
        Assert.True(PlayerStoreData.Instance.HasGun(14));
        Assert.NotNull(CommonFunction.getMainPlayer(true));

        // Back on the title screen, the next start meets the game's end date.
        Application.LoadLevel("MainMenu");
        Run(0.2f);
        // firstPlayGame is now false, so this press does not go to battle; it stays on MainMenu
        // and shows the upgrade message.
        Click("ButtonGo");
        Run(1);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.StartsWith("有新版本的游戏，请升级游戏!", Shown("PushMessageView", "MessageLabel"));
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void TheDayAfterTheLastSignInIsANewDay()
    {
        Boot();
        // lastSignTime is stored as a formatted string: a stamp one day back counts as a new day,
        // and a stamp of now does not.
        PlayerStoreData.Instance.lastSignTime = System.DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss");
        Assert.True(CommonFunction.CheckNewDay());
        PlayerStoreData.Instance.lastSignTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        Assert.False(CommonFunction.CheckNewDay());
    }

    /// <summary>
    /// One Escape press followed by a 0.1 s frame, so the handler's alert or pause is in place
    /// before the next assertion.
    /// </summary>
    static void Escape()
    {
        Player.PressKey(KeyCode.Escape);
        Run(0.1f);
    }

    [Fact]
    public void EscapeAsksBeforeQuittingAndNoKeepsTheGame()
    {
        ToMainMenu();
        Escape();
        Assert.Equal("确定要退出游戏吗？", Shown("AlertView", "MessageLabel"));
        // Answering no closes the alert without asking to quit; a second Escape must open the
        // alert again for Yes to quit.
        Click("btnNo");
        Assert.Null(GameObject.Find("AlertView"));
        Assert.False(Player.QuitRequested);

        Run(1);
        Escape();
        Click("btnYes");
        Assert.True(Player.QuitRequested);
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void EscapeInBattlePausesInsteadOfAskingToQuit()
    {
        ToMainMenu();
        // A battle manager and battle UI made by hand are enough for Escape to pause the game
        // (timeScale 0) instead of asking to quit.
        new GameObject("BattleSceneManager").AddComponent<BattleSceneManager>();
        GameObject ui = new GameObject("BattleUI");
        ui.AddComponent<BattleSceneNGUI>();
        ui.AddComponent<SingleBattleEventHandler>();
        Escape();
        Assert.Equal(0, Time.timeScale);
        Assert.Null(GameObject.Find("AlertView"));
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void PauseLetsThePhoneSleepAndResumeWithoutNetworkQuits()
    {
        Boot();
        // While paused the screen may sleep as the system sets; on resume the game sets NeverSleep
        // again.
        Player.Pause(true);
        Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);

        Player.Pause(false);
        Run(0.2f);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.False(Player.QuitRequested);

        // With no network, a pause and resume ends in a quit request.
        Player.Reachability = NetworkReachability.NotReachable;
        Player.Pause(true);
        Player.Pause(false);
        Run(0.2f);
        Assert.True(Player.QuitRequested);
        Assert.Empty(Player.Exceptions);
    }
}
