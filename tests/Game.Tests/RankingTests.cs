using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using VelteLix;
using Xunit;

public class RankingTests : GameTest
{

    /// <summary>
    /// Opens the weekly ranking and waits, up to RunUntil's 5 s, until the first row exists, since
    /// the rows come from the server.
    /// </summary>
    static void OpenRanking()
    {
        GameObject.Find("EventHandleFunction").SendMessage("RankingList");
        Assert.True(RunUntil(() => GameObject.Find("RankingItem0") != null), "no ranking rows");
    }

    /// <summary>
    /// Each row is an object named RankingItemN, with named child labels under it.
    /// </summary>
    static string Row(string row, string label)
    {
        return GameObject.Find(row).transform.Find(label).GetComponent<UILabel>().text;
    }

    [Fact]
    public void WeeklyRankingShowsServerRowsAndOwnPlace()
    {
        StartServer();
        ToMainMenu();
        // The name and points are set before opening, so the player's own row is built from them.
        PlayerStoreData.Instance.nickName = "测试玩家";
        PlayerStoreData.Instance.SelectedChar.endlessRecord.points = 13000;
        OpenRanking();

        Assert.Equal("暗夜猎手", Row("RankingItem0", "PlayerName"));
        Assert.Equal("firstplace", GameObject.Find("RankingItem0").transform.Find("RankingPic").GetComponent<UISprite>().spriteName);
        // The player's row at index 2 is third place, which matches Lab_MyPanking_Num "3".
        Assert.Equal("测试玩家", Row("RankingItem2", "PlayerName"));
        Assert.Equal("13000", Row("RankingItem2", "KillPoint"));
        Assert.Equal("4", Row("RankingItem3", "RankingId"));
        // Prize data is indexed by place minus one: row RankingItem3 is place 4 and shows
        // RankGiftDatas[3].
        Assert.Equal(StaticGameData.RankGiftDatas[3].diamond.ToString(), Row("RankingItem3", "diamondCount"));
        Assert.Equal("3", Text("Lab_MyPanking_Num"));
        Assert.Equal("13000", Text("Lab_ThisWeek_Num"));

        // 上周未上榜：奖励页显示未上榜、0 钻石，没有领奖按钮
        Click("btnRankGift");
        Assert.Equal("未上榜", Text("rankLable"));
        Assert.Equal("0", Text("diamondLable"));
        Assert.Null(GameObject.Find("btnGift"));
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void LastWeeksPrizeIsGrantedOnce()
    {
        StartServer();
        ToMainMenu();
        UseDevice("seed-03"); // 上周第一名
        int diamonds = PlayerStoreData.Instance.Diamond;
        // RankGiftDatas[0] is the first-place prize, the place this device held last week.
        int prize = StaticGameData.RankGiftDatas[0].diamond;
        OpenRanking();
        Click("btnRankGift");
        Assert.Equal("1", Text("rankLable"));
        Assert.Equal(prize.ToString(), Text("diamondLable"));

        // The reference is kept because the button is hidden after claiming and then Find no
        // longer returns it.
        GameObject gift = GameObject.Find("btnGift");
        Click("btnGift");
        Assert.True(RunUntil(() => PlayerStoreData.Instance.Diamond == diamonds + prize));
        Assert.False(gift.activeSelf);

        // 再领一次：服务器答已领，不再发放（之后的查询答复到达时，领奖答复已处理）
        gift.SetActive(true);
        Click("btnGift");
        // The label is cleared so that the wait below needs a fresh query answer, which arrives
        // only after the second claim's answer.
        GameObject.Find("rankLable").GetComponent<UILabel>().text = string.Empty;
        RankListManager.instance.QureyRankToServer();
        Assert.True(RunUntil(() => Text("rankLable") == "1"));
        Assert.Equal(diamonds + prize, PlayerStoreData.Instance.Diamond);
        Run(3); // 存档定时写入
        // Reloading from the file shows that the prize was written once and not added a second
        // time.
        ForgetSave();
        Assert.Equal(diamonds + prize, PlayerStoreData.Instance.Diamond);
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void PowerRankingWindowFillsRowsStrongestFirst()
    {
        StartServer();
        ToMainMenu();
        // The power ranking window asks the server for its rows when shown.
        RankModule.instance.show();
        Transform grid = GameObject.Find("RankView/ScrollView/Grid").transform;
        // Rows can exist before their text is set, so the wait also needs the first nickname to be
        // filled.
        Assert.True(RunUntil(() => grid.childCount == 4 && grid.GetChild(0).Find("NickName").GetComponent<UILabel>().text != string.Empty));
        string[] names = { "暗夜猎手", "爆头王", "钢铁萝莉", "无尽行者" };
        for (int i = 0; i < 4; i++)
        {
            // IndexLabel shows the 1-based place, 1 to 4.
            Assert.Equal((i + 1).ToString(), grid.GetChild(i).Find("IndexLabel").GetComponent<UILabel>().text);
            Assert.Equal(names[i], grid.GetChild(i).Find("NickName").GetComponent<UILabel>().text);
        }
        Assert.Equal("12500", grid.GetChild(0).Find("FightPower").GetComponent<UILabel>().text);
        Click("CloseButton");
        Assert.Null(GameObject.Find("RankView"));
        Assert.Empty(Player.Exceptions);
    }

    // 主菜单开始游戏前刷新战斗力排行（第一次读配置，之后读存的 FightRankData.txt）
    static void NpcFightUpdate()
    {
        GameObject.Find("MainMenuView").SendMessage("npcFightUpdate");
    }

    static string FightRow(Transform grid, int i, string label)
    {
        return grid.GetChild(i).Find(label).GetComponent<UILabel>().text;
    }

    [Fact]
    public void FightRankListIsBuiltSavedAndShown()
    {
        ToMainMenu();
        NpcFightUpdate();
        // The file holds one line per NPC, with rank, name and two scores; 40 lines put the player
        // at 41, below every NPC.
        string[] saved = File.ReadAllText(Path.Combine(dataDir, "FightRankData.txt")).Split("\r\n");
        Assert.Equal(40, saved.Length);
        Assert.Equal("1,暗夜猎手,120000,120000", saved[0]);
        Assert.Equal(41, PlayerStoreData.Instance.playerFightRank.rank);

        GameObject.Find("EventHandleFunction").SendMessage("RankingList");
        Click("btnFightRank");
        Transform grid = GameObject.Find("UIGridFightRankItem").transform;
        // 前十名，省略行，玩家之上的十名，玩家
        Assert.Equal(22, grid.childCount);
        Assert.Equal("暗夜猎手", FightRow(grid, 0, "PlayerName"));
        Assert.Equal("firstplace", grid.GetChild(0).Find("RankingPic").GetComponent<UISprite>().spriteName);
        Assert.Equal("4", FightRow(grid, 3, "RankingId"));
        Assert.Equal("....", FightRow(grid, 10, "PlayerName"));
        Assert.Equal("31", FightRow(grid, 11, "RankingId"));
        Assert.Equal(saved[30].Split(',')[1], FightRow(grid, 11, "PlayerName"));
        Assert.Equal("我", FightRow(grid, 21, "PlayerName"));
        // The player below all 40 NPCs shows "40+" and not 41.
        Assert.Equal("40+", FightRow(grid, 21, "RankingId"));
        Assert.Equal("9000", FightRow(grid, 21, "KillPoint"));
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void PassingAllButTheTopNpcPutsThePlayerSecond()
    {
        ToMainMenu();
        NpcFightUpdate();
        FightRankDataManager manager = FightRankDataManager.Instance;
        manager.selectHeroFinish = true; // 选完英雄之后战斗力才计入排行
        // The player gets the second NPC's score; after re-ranking the player is placed second.
        PlayerStoreData.Instance.playerFightRank.score = manager.fightRankList[1].score;
        manager.unLockHeroScore(2);
        Assert.Equal(2, PlayerStoreData.Instance.playerFightRank.rank);
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void SavedFightRankIsReadBackAndNpcScoresRiseAfterHalfAnHour()
    {
        ToMainMenu();
        NpcFightUpdate();
        string path = Path.Combine(dataDir, "FightRankData.txt");
        string first = File.ReadAllText(path);

        // 不到半小时：原样读回
        NpcFightUpdate();
        FightRankData[] list = FightRankDataManager.Instance.fightRankList;
        Assert.Equal(40, list.Length);
        // Within half an hour the file is read back unchanged and the top score stays at 120000.
        Assert.Equal(first, File.ReadAllText(path));
        Assert.Equal(120000, list[0].score);

        // 一个半小时后：NPC 分数上涨（最多 20 倍初始值），按分数排序并存回
        long before = list.Sum(f => (long)f.score);
        // Moves the last update back three half hours, so the next update counts as late enough to
        // raise scores.
        PlayerStoreData.Instance.updateFightRankTime -= 3 * GameConstants.halfHourMills;
        NpcFightUpdate();
        list = FightRankDataManager.Instance.fightRankList;
        Assert.True(list.Sum(f => (long)f.score) > before);
        // Each NPC score stays between its initial score and 20 times it, and the list is sorted
        // highest first.
        Assert.All(list, f => Assert.InRange(f.score, f.initScore, f.initScore * 20));
        for (int i = 1; i < list.Length; i++)
            Assert.True(list[i - 1].score >= list[i].score);
        // The update time is reset to now, within a minute.
        Assert.True(TimeUtil.currentTimeMillis() - PlayerStoreData.Instance.updateFightRankTime < 60000);
        string[] saved = File.ReadAllText(path).Split("\r\n");
        // Fields 1 and 2 of the first saved line are the top NPC's name and score, so the file is
        // saved in the new order.
        Assert.Equal(new[] { list[0].name, list[0].score.ToString() }, saved[0].Split(',')[1..3]);

        // 存档文件不见了：只记日志
        File.Delete(path);
        NpcFightUpdate();
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void RankingWindowsOpenWithoutServer()
    {
        // No StartServer: nothing listens on the free port the constructor chose.
        ToMainMenu();
        int diamonds = PlayerStoreData.Instance.Diamond;
        GameObject.Find("EventHandleFunction").SendMessage("RankingList");
        Run(0.5f);
        Assert.NotNull(GameObject.Find("RankingListView"));
        // With no answer, the window opens with no rows.
        Assert.Null(GameObject.Find("RankingItem0"));
        Click("btnRankGift");
        // The claim button is forced on so that claiming with no server can be tried; the diamonds
        // must not change.
        GameObject.Find("RankGiftView").transform.Find("btnGift").gameObject.SetActive(true);
        Click("btnGift");
        Click("btnClose");
        Assert.Null(GameObject.Find("RankingListView"));

        RankModule.instance.show();
        Run(0.5f);
        Transform grid = GameObject.Find("RankView/ScrollView/Grid").transform;
        // Every row in the power ranking keeps an empty nickname.
        for (int i = 0; i < grid.childCount; i++)
            Assert.Equal(string.Empty, grid.GetChild(i).Find("NickName").GetComponent<UILabel>().text);
        Click("CloseButton");
        Assert.Equal(diamonds, PlayerStoreData.Instance.Diamond);
        Assert.Empty(Player.Exceptions);
    }
}
