/*
 * Exercises the battle's revive flow and map unlocking through the game's own objects and views.
 * Revive tests start from DeadPlayerIn, then click the revive view's buttons and check diamonds,
 * HP, the loaded level and the battle-finished flag; all but the last test also assert that
 * Player.Exceptions stayed empty.
 */
using UnityEngine;
using VelteLix;
using Xunit;

public class BattleTests : MenuTest
{
    /// <summary>A battle on the map as the battle scene holds it (the scene itself is not part of this code), the main player dead.</summary>
    static GameObject DeadPlayerIn(int mapID)
    {
        // Set first, before the manager and the role exist; the tests pass map 101 or
        // CsConst.ENDLESS_MAPID, whose revive prices and close targets differ.
        GlobalPlayerInfo.instance.currentMapID = mapID;
        new GameObject("BattleSceneManager").AddComponent<BattleSceneManager>();
        GameObject player = SceneTalkUtils.createMainRole(false, 0, 0);
        // HP 0 marks the role as dead before the revive request, and the tests later read
        // CurrentHp to see whether a revive happened.
        player.GetComponent<CharacterStatus>().CurrentHp = 0;
        ResurrectionModule.instance.resurrection(player);
        Run(0.1f);
        return player;
    }

    [Fact]
    public void ReviveTakesDiamondsAndRevivesTheMainPlayer()
    {
        Boot();
        GameObject player = DeadPlayerIn(101);
        // The label and the drop by CsConst.BASE_RESURRECTION_COST both check the first revive's
        // price on map 101.
        Assert.Equal("只需钻石：10", Shown("ResurrectionView", "Lab_Str"));
        int diamonds = PlayerStoreData.Instance.Diamond;

        Click("btn_Resurrection");
        Assert.Equal(diamonds - CsConst.BASE_RESURRECTION_COST, PlayerStoreData.Instance.Diamond);
        Assert.Equal(SceneTalkUtils.DefaultHp, player.GetComponent<CharacterStatus>().CurrentHp);
        Assert.Null(GameObject.Find("ResurrectionView"));
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void ClosingTheReviveEndsTheBattleAndGoesToLevelSelect()
    {
        Boot();
        DeadPlayerIn(101);
        Click("btn_Close");
        // Closing on an ordinary map loads SelectLevel and records the mission as failed, while on
        // the endless map it loads SelectHero.
        Assert.Equal("SelectLevel", Application.loadedLevelName);
        Assert.True(SceneTalkManager.instance.isBattleFinished);
        Assert.False(GlobalPlayerInfo.instance.lastMissionSuccess);
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void EndlessRevivesCostMoreEachTimeAndClosingEndsTheChallenge()
    {
        Boot();
        GameObject player = DeadPlayerIn(CsConst.ENDLESS_MAPID);
        Click("btn_Resurrection");
        // A second death after one paid revive: the price shown rises from the first revive's 10
        // to 30 diamonds.
        player.GetComponent<CharacterStatus>().CurrentHp = 0;
        ResurrectionModule.instance.resurrection(player);
        Run(0.1f);
        Assert.Equal("只需钻石：30", Shown("ResurrectionView", "Lab_Str"));

        Click("btn_Close");
        Assert.Equal("SelectHero", Application.loadedLevelName);
        Assert.True(SceneTalkManager.instance.isBattleFinished);
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void WithoutEnoughDiamondsTheReviveOpensTheDiamondShop()
    {
        ToMainMenu(IAPPlugin.MobileMMPay);
        GameObject player = DeadPlayerIn(101);
        // 5 diamonds is below the 10 this revive costs, so the diamond shop path is taken, with
        // nothing spent and the role still dead.
        PlayerStoreData.Instance.setDiamond(5, PlayerStoreData.ConsumptionType.Null, string.Empty);

        Click("btn_Resurrection");
        // This channel asks first, with the price.
        Assert.Equal("花费10钻石原地复活?", Shown("AlertView", "MessageLabel"));
        Click("btnYes");
        Assert.NotNull(GameObject.Find("RechargeAlertView"));
        Assert.Equal(BuyType.Born, GameData.buyTypeGlobal);
        Assert.Equal(5, PlayerStoreData.Instance.Diamond);
        Assert.Equal(0, player.GetComponent<CharacterStatus>().CurrentHp);
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void AReviveCheaperThanTheBaseNeedsTheBaseThatItTakes()
    {
        Boot();
        GameObject player = DeadPlayerIn(101);
        // The price drops to 5 and the player holds 7, which covers it, yet nothing is spent and
        // the shop is set up, so the base price is what counts.
        player.GetComponent<PlayerBattleStatistics>().ResurrectionDiamond = 5;
        PlayerStoreData.Instance.setDiamond(7, PlayerStoreData.ConsumptionType.Null, string.Empty);

        Click("btn_Resurrection");
        Assert.Equal(7, PlayerStoreData.Instance.Diamond);
        Assert.Equal(BuyType.Born, GameData.buyTypeGlobal);
        Assert.Equal(0, player.GetComponent<CharacterStatus>().CurrentHp);
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void WinningAMapUnlocksTheNextOneButNotPastTheScenesLast()
    {
        Boot();
        GlobalPlayerInfo.instance.currentMapID = 103;
        Assert.Equal(104, GlobalPlayerInfo.instance.UnlockNextMission());
        Assert.True(PlayerStoreData.Instance.IsMapAccessable(104));

        GlobalPlayerInfo.instance.currentMapID = 304;
        // Winning map 304 unlocks nothing: -1 comes back and 305 stays locked, while 103 gave 104.
        Assert.Equal(-1, GlobalPlayerInfo.instance.UnlockNextMission());
        Assert.False(PlayerStoreData.Instance.IsMapAccessable(305));
    }
}
