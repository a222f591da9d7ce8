/*
 * Buys packs, bundles, revives and unlocks by clicking through the menus and then answering as the
 * phone through UnitySendMessage to a pay agent. Each test boots on a pay channel and checks the
 * diamonds, gold, heroes, guns and device calls that follow, and that Player.Exceptions stays
 * empty. Answers take the form "code&packcode": 2000 credits the pack, while 3000, 4000,
 * malformed, empty and unknown-pack answers credit nothing. The helpers find active objects only,
 * so a pack row or panel must be open before it is clicked.
 */
using System.Linq;
using UnityEngine;
using VelteLix;
using Xunit;

/// <summary>The diamond and gold shop, the recharge alert, the bundle shop, the paid revive and the pay-for-unlock panels.</summary>
public class ShopTests : GameTest
{
    static PlayerStoreData Save { get { return PlayerStoreData.Instance; } }

    /// <summary>The main menu's diamond (false) or gold (true) shop button.</summary>
    internal static void OpenShop(bool gold = false)
    {
        Menu(gold ? "BuyMoneyClick" : "BuyDFIClick");
    }

    /// <summary>Clicks the shop's row of a pack (ItemId 0-5 diamond packs, 6-11 gold packs).</summary>
    internal static void ClickPack(int itemId)
    {
        // Searches every object for an active BattleConversionItem with this ItemId; First throws
        // if the shop is not open on that tab.
        Player.Objects.Select(g => g.GetComponent<BattleConversionItem>())
            .First(i => i != null && i.gameObject.activeInHierarchy && i.data.ItemId == itemId).SendMessage("OnClick");
        Run(0.1f);
    }

    /// <summary>The phone's answer.</summary>
    internal static void Phone(string agent, string answer, string method = "PayResult")
    {
        // The short run that follows gives the agent's handler time to act before the caller
        // asserts.
        AndroidDevice.UnitySendMessage(agent, method, answer);
        Run(0.1f);
    }

    static void SetDiamonds(int n)
    {
        // Sets the balance outright, as the bundle test's arithmetic relies on: 40 in, then +120
        // and -150, leaves 10.
        Save.setDiamond(n, PlayerStoreData.ConsumptionType.Null, "test");
    }

    /// <summary>The bundle shop, opened on the hero select screen by its check for a hero's bundle (the heroine's first).</summary>
    static void BundleShop()
    {
        // The bundle check runs on SelectHero, so any other scene backs out to it first.
        if (Application.loadedLevelName != "SelectHero") Menu("selectLevelGoBack");
        Menu("checkAlertHeroGiftPanel");
    }

    static bool Shown(string name)
    {
        GameObject go = GameObject.Find(name);
        // Both a destroyed panel and a hidden one count as not shown.
        return go != null && go.activeInHierarchy;
    }

    [Fact]
    public void DiamondPackPaidThroughWeiPaiIsCreditedOnceSavedAndAnnounced()
    {
        ToMainMenu(IAPPlugin.WeiPai);
        int diamonds = Save.Diamond;
        OpenShop();
        ClickPack(2);
        Assert.StartsWith("payment(3003,", AndroidDevice.Calls.Last());

        // The same success arrives twice, yet the balance rises by only 70, so a repeated answer
        // must not credit the pack a second time.
        Phone("WeiPaiPayAgent", "2000&3003");
        Phone("WeiPaiPayAgent", "2000&3003");
        Assert.Equal(diamonds + 70, Save.Diamond);
        Assert.Equal("购买成功！", Text("MessageLabel"));
        Click("Btn_CloseSelf");
        Assert.False(Shown("BattleConversionMonoView"));
        // Lets the save be written, then drops it from memory so that the reload at the next
        // assert proves the credit was saved.
        Run(3);
        ForgetSave();
        Assert.Equal(diamonds + 70, Save.Diamond);
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void FailedOrCancelledPaymentCreditsNothingAndResumesTheBattle()
    {
        ToMainMenu(IAPPlugin.WeiPai);
        // A battle manager exists and time is frozen at 140, so each failed or cancelled answer
        // must restore timeScale to 1 and clear isZhiFu.
        new GameObject("BattleSceneManager").AddComponent<BattleSceneManager>();
        int diamonds = Save.Diamond;
        OpenShop();
        foreach (string answer in new[] { "4000&3003", "3000&3003" })
        {
            ClickPack(2);
            Time.timeScale = 0;
            Phone("WeiPaiPayAgent", answer);
            Assert.Equal(1, Time.timeScale);
            Assert.False(BattleConversionModule.instance.isZhiFu);
        }
        Assert.Equal(diamonds, Save.Diamond);
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void BadPayAnswersCreditNothing()
    {
        ToMainMenu(IAPPlugin.WeiPai);
        int diamonds = Save.Diamond, gold = Save.Gold;
        OpenShop();
        ClickPack(2);
        // Malformed and empty answers must not throw; this is checked before the next step.
        Phone("WeiPaiPayAgent", "garbage");
        Phone("WeiPaiPayAgent", "");
        Assert.Empty(Player.Exceptions);
        // A success without a known pack code: the shop finds no pack for it.
        foreach (string answer in new[] { "2000", "2000&9999" })
        {
            ClickPack(2);
            Phone("WeiPaiPayAgent", answer);
        }
        Assert.Equal(diamonds, Save.Diamond);
        Assert.Equal(gold, Save.Gold);
    }

    [Fact]
    public void RechargeAlertShowsThePackThenClosesOrBuysGold()
    {
        ToMainMenu(IAPPlugin.LeDong);
        int diamonds = Save.Diamond, gold = Save.Gold;
        OpenShop(true);
        // Pack 8 is a gold pack, so the recharge alert appears before any payment call and shows
        // the price and the gold amount.
        ClickPack(8);
        Assert.True(Shown("RechargeAlertView"));
        Assert.Equal("仅需6元", Text("moneyCNYLabel"));
        Assert.Equal("7000金币", Text("moneyLabel"));
        // Only calls made after this count are checked, so closing the alert must add no payment
        // call.
        int calls = AndroidDevice.Calls.Count;
        Click("btn_CloseGain");
        Assert.False(Shown("RechargeAlertView"));
        Assert.DoesNotContain(AndroidDevice.Calls.Skip(calls), c => c.StartsWith("payment"));

        ClickPack(8);
        Click("btn_Buy");
        Assert.False(Shown("RechargeAlertView"));
        Assert.StartsWith("payment(4009,", AndroidDevice.Calls.Last());
        // The success for code 4009 credits 7000 gold and leaves the diamonds untouched.
        Phone("LeDongPayAgent", "2000&4009");
        Assert.Equal(gold + 7000, Save.Gold);
        Assert.Equal(diamonds, Save.Diamond);
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void HeroineBundleWithEnoughDiamondsUnlocksHeroTwoWithGun41()
    {
        // With no pay channel and enough diamonds, the bundle is bought outright for 150.
        ToMainMenu(IAPPlugin.None);
        int diamonds = Save.Diamond;
        BundleShop();
        Click("btn_BuyLolita");
        Assert.Equal(diamonds - 150, Save.Diamond);
        // charData index 1 pairs with selectedCharID 2 in these asserts, as index 3 pairs with id
        // 4 at 266 and 268.
        Assert.False(Save.charData[1].isLocked);
        Assert.True(Save.HasGun(41));
        Assert.Equal(2, Save.selectedCharID);
        Assert.Equal(41, Save.SelectedChar.outfit.currentGunID);
        Assert.Equal("礼包购买成功！", Text("MessageLabel"));
        Assert.False(Shown("LolitaGiftView"));
        // The next check offers the next hero's bundle; with no unlock pending, the unlock handler does nothing.
        BundleShop();
        Assert.True(Shown("SlayerGiftView"));
        // The unlock callback is called directly; the balance stays at diamonds - 150.
        Menu("buyHeroCallBack");
        Assert.Equal(diamonds - 150, Save.Diamond);
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void HeroineBundleWithoutDiamondsIsPaidForThenBought()
    {
        ToMainMenu(IAPPlugin.WeiPai);
        // 40 diamonds is short of the 150 price, so the click asks the phone for pack 3004 and the
        // hero stays locked until the answer.
        SetDiamonds(40);
        BundleShop();
        Click("btn_BuyLolita");
        Assert.True(Save.charData[1].isLocked);
        Assert.StartsWith("payment(3004,", AndroidDevice.Calls.Last());
        Phone("WeiPaiPayAgent", "2000&3004");
        Assert.Equal(40 + 120 - 150, Save.Diamond);
        Assert.False(Save.charData[1].isLocked);
        Assert.True(Save.HasGun(41));
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void DailyRechargeCapStopsThePurchaseBeforeThePhoneIsAsked()
    {
        ToMainMenu(IAPPlugin.WeiPai);
        OpenShop();
        // Six successful buys of pack 5 (code 3006) reach the day's cap, so the seventh shows the
        // cap message instead.
        for (int i = 0; i < 6; i++)
        {
            ClickPack(5);
            Phone("WeiPaiPayAgent", "2000&3006");
        }
        int diamonds = Save.Diamond, calls = AndroidDevice.Calls.Count;
        ClickPack(5);
        Assert.Equal("今日充值已达上限，请明天再来。", Text("MessageLabel"));
        // No payment call may follow the capped click, and the balance must stay where it was.
        Assert.DoesNotContain(AndroidDevice.Calls.Skip(calls), c => c.StartsWith("payment("));
        Assert.Equal(diamonds, Save.Diamond);
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void BundlesReachedFromTheBundleShop()
    {
        ToMainMenu(IAPPlugin.WeiPai);
        // The starting counts are taken first, so each step is checked as a change: the slayer
        // bundle costs 200, WenNi 300, and Gift 100 plus 20000 gold.
        int diamonds = Save.Diamond, gold = Save.Gold, items = Save.GetItemNum(2007);
        BundleShop();
        Click("SlayerGift");
        Assert.False(Shown("LolitaGiftView"));
        Click("btn_BuySlayer");
        Assert.False(Save.charData[2].isLocked);
        Assert.True(Save.HasGun(31));

        BundleShop();
        // A bundle that has been bought drops out of the shop.
        Assert.False(Shown("SlayerGift"));
        Click("WenNiGift");
        Click("btn_BuyWenNi");
        Assert.False(Save.charData[3].isLocked);
        Assert.True(Save.HasGun(52));
        Assert.Equal(4, Save.selectedCharID);
        Assert.Equal(diamonds - 200 - 300, Save.Diamond);

        BundleShop();
        Click("Gift");
        Click("btn_BuyGift");
        Assert.Equal(diamonds - 600, Save.Diamond);
        Assert.Equal(gold + 20000, Save.Gold);

        // The first-recharge bundle is paid for: the biggest pack, then the bundle is collected.
        BundleShop();
        Click("RechageGift");
        Click("btn_GetShouChong");
        Assert.StartsWith("payment(3006,", AndroidDevice.Calls.Last());
        Phone("WeiPaiPayAgent", "2000&3006");
        // Once collected, ShouChongGiftType is 2, pack 3006 has added 400 diamonds, and item 2007
        // is up by 20; the bundle's entry is hidden at 287.
        Assert.Equal(2, Save.ShouChongGiftType);
        Assert.Equal(diamonds - 600 + 400, Save.Diamond);
        Assert.Equal(items + 5 + 15, Save.GetItemNum(2007));
        BundleShop();
        Assert.False(Shown("RechageGift"));
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void ReviveWithoutDiamondsIsPaidForThenRevives()
    {
        ToMainMenu(IAPPlugin.WeiPai);
        SetDiamonds(5);
        // A map id and a battle manager are set before the hero is made, and HP 0 then lets
        // resurrection open its panel at a price of 10.
        GlobalPlayerInfo.instance.currentMapID = 101;
        new GameObject("BattleSceneManager").AddComponent<BattleSceneManager>();
        GameObject hero = SceneTalkUtils.createMainRole(false, 0, 0);
        CharacterStatus status = hero.GetComponent<CharacterStatus>();
        status.CurrentHp = 0;
        ResurrectionModule.instance.resurrection(hero);
        Run(0.1f);
        Assert.Equal("只需钻石：10", Text("Lab_Str"));

        // Holding 5 diamonds, short of 10, the tap asks for pack 3006 and the hero stays at 0 HP
        // until the answer: 5 + 400 - 10 = 395, with HP back to max.
        Click("btn_Resurrection");
        Assert.Equal(0, status.CurrentHp);
        Assert.StartsWith("payment(3006,", AndroidDevice.Calls.Last());
        Phone("WeiPaiPayAgent", "2000&3006");
        Assert.Equal(status.MaxHp, status.CurrentHp);
        Assert.Equal(5 + 400 - 10, Save.Diamond);
        Assert.False(Shown("ResurrectionView"));
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void PayForUnlockPanelsUnlockWithoutAChannelAndOnThePhonesAnswer()
    {
        // With no channel, ImgSure unlocks straight away, while the cancel image only hides the
        // panel.
        Boot(IAPPlugin.None);
        GameObject parent = new GameObject("FunctionPanelParent");
        EndlessUnlock unlock = parent.AddComponent<EndlessUnlock>();
        unlock.ShowNeedPayPanel(UnlockType.Endless);
        Run(0.1f);
        GameObject panel = GameObject.Find("PayForUnlcokPanel");
        // The panel is expected under the FunctionPanelParent that asked for it.
        Assert.Same(parent.transform, panel.transform.parent);
        Assert.Equal("支付5元即可解锁无尽模式，是否解锁？", Text("ShowInfo"));
        panel.GetComponent<PayForUnlockBasis>().ImgCannel.SendMessage("OnClick");
        Assert.False(panel.activeInHierarchy);
        Assert.False(Save.EndlessHasUnlock);

        unlock.ShowNeedPayPanel(UnlockType.Endless);
        Run(0.1f);
        GameObject.Find("ImgSure").SendMessage("OnClick");
        Assert.True(Save.EndlessHasUnlock);
        unlock.ShowNeedPayPanel(UnlockType.AssignScene);
        Run(0.1f);
        GameObject.Find("ImgSure").SendMessage("OnClick");
        Assert.True(Save.AssignSceneUnLock);
        // After both sure clicks, no unlock panel is left in the scene.
        Assert.Null(GameObject.Find("PayForUnlcokPanel"));

        foreach (string method in new[] { "EndlessPayResult", "AssignPayResult" })
        {
            // Each answer sets the flag, so the 4000 answer clears what the ImgSure click at 333
            // had set, 2000 sets it, and garbage clears it again.
            Phone("IPayForUnlockAgent", "4000", method);
            Assert.False(method == "EndlessPayResult" ? Save.EndlessHasUnlock : Save.AssignSceneUnLock);
            Phone("IPayForUnlockAgent", "2000", method);
            Assert.True(method == "EndlessPayResult" ? Save.EndlessHasUnlock : Save.AssignSceneUnLock);
            Phone("IPayForUnlockAgent", "garbage", method);
            Assert.False(method == "EndlessPayResult" ? Save.EndlessHasUnlock : Save.AssignSceneUnLock);
        }
        Assert.Empty(Player.Exceptions);
    }
}
