/*
 * Checks the main menu's panels and notices: menu handlers are called by name on
 * EventHandleFunction, through Menu, and the resulting view objects and label texts are looked up
 * by name. Several tests flip static game flags or the reported reachability first, to choose the
 * branch a handler takes. The notice tests call NotifyModule directly after a plain Boot and step
 * frames to see how long a notice stays.
 */
using UnityEngine;
using VelteLix;
using Xunit;

public class PanelTests : MenuTest
{
    [Fact]
    public void MenuButtonsOpenTheirPanels()
    {
        // GameTest's constructor does not reset this flag; clearing it lets the login reward pop
        // up as on a first login.
        GameData.recvGiftWin = false; // as a new process starts
        ToMainMenu();
        // A first login pops the login reward.
        Assert.NotNull(GameObject.Find("DailySignView"));

        Menu("AchieveClick");
        Assert.NotNull(GameObject.Find("AchievementView"));
        Menu("EgameAbout");
        Assert.Equal("关于我们", Shown("AboutUsPanel", "AboutUsStr_Title"));
        // The version shown here is the same one that names the save file in SaveTests.
        Assert.Contains("游戏版本：V1.8.8", Shown("AboutUsPanel", "Contents"));
        Menu("DuiHuanMaClick");
        Assert.NotNull(GameObject.Find("DuiHuanMaView"));
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void ClosingTheStarterGiftOpensTheRechargeRebate()
    {
        ToMainMenu();
        Menu("ExclusiveGiftClick");
        // The close button found under the gift view is passed to the handler as its argument.
        GameObject close = GameObject.Find("ExclusiveGiftView").transform.Find("Bg/btn_Close").gameObject;
        // The flag is set before closing; the close handler clears it and opens the recharge
        // rebate view in the gift's place.
        GameData.heroGiftPanelFlag = true;
        GameObject.Find("EventHandleFunction").SendMessage("CloseHeroGiftPanelClick", close);
        Assert.Null(GameObject.Find("ExclusiveGiftView"));
        Assert.NotNull(GameObject.Find("ChongZhiFanLiView"));
        Assert.False(GameData.heroGiftPanelFlag);
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void AUsedGiftCodeOrNoNetworkShowsAMessageInsteadOfThePanel()
    {
        ToMainMenu();
        // With the gift code already used, the handler shows a message and does not open the code
        // panel.
        PlayerStoreData.Instance.haveDuiHuanGift = true;
        Menu("DuiHuanMaClick");
        Assert.Null(GameObject.Find("DuiHuanMaView"));
        Assert.Equal("您已经领取过兑换码礼包了。", Shown("PushMessageView", "MessageLabel"));

        // With no network, the ranking handler shows a message instead of the ranking view.
        Player.Reachability = NetworkReachability.NotReachable;
        Menu("RankingList");
        Assert.Null(GameObject.Find("RankingListView"));
        Assert.Equal("网络不给力，暂时无法获取排行榜。", Shown("PushMessageView", "MessageLabel"));
    }

    [Fact]
    public void TaskProgressShowsUntilATap()
    {
        Boot();
        // A progress notice shows the task name, a tab and current/target: 3 and 10 give
        // "击杀僵尸\t3/10".
        NotifyModule.instance.TaskProcessNotify(new NotifyData { TaskName = "击杀僵尸", CurCount = 3, ObjectCount = 10 });
        Run(0.1f);
        Assert.Equal("击杀僵尸\t3/10", Shown("NotifyView", "Info"));
        // Only a progress layout is shown, without the finished-task container.
        Assert.Null(GameObject.Find("FinishNotifyContainer"));
        // A tap anywhere dismisses the progress notice.
        Player.Tap();
        Run(0.1f);
        Assert.Null(GameObject.Find("NotifyView"));
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void FinishedTasksAndAchievementsShowTheirRewardOneAtATime()
    {
        Boot();
        // A finished Task shows the gold icon and amount, and the notice is gone within 3 s.
        NotifyModule.instance.TaskFinishNotify(new NotifyData { TaskName = "通关", Type = TaskType.Task, Gold = 200 });
        Run(0.1f);
        Assert.Equal("任务完成", Shown("NotifyView", "Title"));
        Assert.Equal("200", Shown("NotifyView", "MoneyCount"));
        Assert.Equal("bg_gold", GameObject.Find("MoneyIcon").GetComponent<UISprite>().spriteName);
        Run(3);
        Assert.Null(GameObject.Find("NotifyView"));

        // An Achievement shows the diamond icon even though the data sets its amount through Gold.
        NotifyModule.instance.TaskFinishNotify(new NotifyData { TaskName = "百人斩", Type = TaskType.Achievement, Gold = 50 });
        Run(0.1f);
        Assert.Equal("成就达成", Shown("NotifyView", "Title"));
        Assert.Equal("百人斩", Shown("NotifyView", "FinishInfo"));
        Assert.Equal("bg_diamond", GameObject.Find("MoneyIcon").GetComponent<UISprite>().spriteName);
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void NoNoticeOverAFinishedBattle()
    {
        Boot();
        // Once the battle scene has been left with true, a finished task shows no notice.
        new GameObject("BattleSceneManager").AddComponent<BattleSceneManager>().OnExitBattleScene(true);
        NotifyModule.instance.TaskFinishNotify(new NotifyData { TaskName = "通关", Type = TaskType.Task });
        Run(0.1f);
        Assert.Null(GameObject.Find("NotifyView"));
    }
}
