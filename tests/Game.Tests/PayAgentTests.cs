/*
 * Checks each diamond-shop pay channel: the menu is booted for one channel, a pack is bought, the
 * call sent to the phone is read from AndroidDevice.Calls, and the phone's answer is sent back to
 * the channel's agent object through ShopTests.Phone. Failure codes must leave the diamonds as
 * they were, and a success code credits the pack once. The other tests cover answers that arrive
 * with the shop closed, a channel login callback standing in for the start button, and the exit
 * calls of two channels.
 */
using System.Linq;
using UnityEngine;
using VelteLix;
using Xunit;

/// <summary>Each pay channel that the diamond shop routes: the pay call on the phone and the result codes of its agent.</summary>
public class PayAgentTests : GameTest
{
    /// <summary>Buys the 70-diamond pack (through the recharge alert where the channel shows it).</summary>
    static void Buy()
    {
        // Index 2 is the third pack, the 70-diamond one.
        ShopTests.ClickPack(2);
        GameObject alert = GameObject.Find("RechargeAlertView");
        // Only channels that show the recharge alert need its buy button; for the others ClickPack
        // has already sent the pay call.
        if (alert != null && alert.activeInHierarchy) Click("btn_Buy");
    }

    // answer: the phone's message, {0} the result code, {1} the order number the pay call gave the phone.
    [Theory]
    [InlineData(IAPPlugin.NbPay, "I91MobileAgent", "payment(103,", "{0}&103")]
    [InlineData(IAPPlugin.YinBeiKe, "YinBeiKePayAgent", "payment(1003,", "{0}&1003&C10")]
    [InlineData(IAPPlugin.YiXun, "YiXunPayAgent", "payment(2003,", "{0}&2003")]
    [InlineData(IAPPlugin.LeDong, "LeDongPayAgent", "payment(4003,", "{0}&4003")]
    [InlineData(IAPPlugin.Payment, "PaymentPayAgent", "payment(diamond_3,", "{0}&diamond_3")]
    [InlineData(IAPPlugin.AndriodAppPay, "IMmAppPayAgent", "phonemePayment(30000800000103,", "{0}&30000800000103")]
    [InlineData(IAPPlugin.UnicomPay, "UnicomPayAgent", "payment(003,", "{0}&90003")]
    [InlineData(IAPPlugin.Unicom3Pay, "Unicom3PayAgent", "payment(003,", "{0}&90003")]
    [InlineData(IAPPlugin.EgamePay, "EgamePayAgent", "payment(TOOL3,", "{0}&TOOL3")]
    [InlineData(IAPPlugin.Egame3Pay, "Egame3PayAgent", "payment(TOOL3,", "{0}&TOOL3")]
    [InlineData(IAPPlugin.MobileMMPay, "MobileMMPayAgent", "payment(30000800000003,", "{0}&30000800000003")]
    [InlineData(IAPPlugin.MobileJDPay, "MobileJDPayAgent", "payment(003,", "{0}&003")]
    [InlineData(IAPPlugin.XiaoMiPay, "XiaoMiSDK", "miPayment(5003,", "{0}{1}&5003")]
    [InlineData(IAPPlugin.ThreehundredAndSixty, "IThreeSixZeroAgent", "unityCallSdkPayment(", "{0}&6003")]
    public void PayCallReachesThePhoneAndOnlySuccessCredits(IAPPlugin channel, string agent, string payCall, string answer)
    {
        ToMainMenu(channel);
        int diamonds = PlayerStoreData.Instance.Diamond;
        ShopTests.OpenShop();
        // Four non-success answers (4000, 3000, 9999 and empty) are each tried on a fresh
        // purchase, and none may add diamonds.
        foreach (string code in new[] { "4000", "3000", "9999", "" })
        {
            Buy();
            // The last phone call is the one this purchase made; its second comma field is the
            // order number that the XiaoMi answer embeds as {1}, e.g. "miPayment(5003,X..." gives
            // {1} = "X...".
            string call = AndroidDevice.Calls.Last();
            Assert.StartsWith(payCall, call);
            ShopTests.Phone(agent, string.Format(answer, code, call.Split(',')[1]));
            Assert.Equal(diamonds, PlayerStoreData.Instance.Diamond);
        }
        Buy();
        // 2000 is the success code; the same answer sent twice must credit the 70 diamonds only
        // once.
        string success = string.Format(answer, "2000", AndroidDevice.Calls.Last().Split(',')[1]);
        ShopTests.Phone(agent, success);
        ShopTests.Phone(agent, success);
        Assert.Equal(diamonds + 70, PlayerStoreData.Instance.Diamond);
        Assert.Empty(Player.Exceptions);
    }

    [Theory]
    [InlineData(IAPPlugin.UnicomPay, "UnicomPayAgent")]
    [InlineData(IAPPlugin.Unicom3Pay, "Unicom3PayAgent")]
    public void AResultWithTheShopClosedIsOnlyLogged(IAPPlugin channel, string agent)
    {
        ToMainMenu(channel);
        int diamonds = PlayerStoreData.Instance.Diamond;
        // With no shop opened, every code, success included, leaves the diamonds as they were.
        foreach (string code in new[] { "2000", "4000", "3000" })
            ShopTests.Phone(agent, code + "&90003");
        Assert.Equal(diamonds, PlayerStoreData.Instance.Diamond);
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void ChannelLoginStartsTheGameAsTheStartButtonDoes()
    {
        ToMainMenu(IAPPlugin.WeiPai);
        // The login callback's "1" leaves the game on the menu; "0" starts it as ButtonGo does, to
        // Loading with firstPlayGame cleared.
        ShopTests.Phone("WeiPaiPayAgent", "1", "ThreeSixtyLoginCallBack");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        ShopTests.Phone("WeiPaiPayAgent", "0", "ThreeSixtyLoginCallBack");
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.False(PlayerStoreData.Instance.firstPlayGame);
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void EgameExitCancelLetsEscapeAskAgainAnd360GameQuitQuits()
    {
        Boot(IAPPlugin.EgamePay);
        // The phone's exit dialog is asked once; a second Escape waits for its answer.
        for (int i = 0; i < 2; i++)
        {
            Player.PressKey(KeyCode.Escape);
            // 1.1 s per press gives each Escape time to act before the next.
            Run(1.1f);
        }
        Assert.Single(AndroidDevice.Calls, "exitGame()");
        // Cancelling the phone's exit dialog lets the next Escape ask the phone again, giving a
        // second exitGame call.
        ShopTests.Phone("EgamePayAgent", string.Empty, "exitGameCancel");
        Player.PressKey(KeyCode.Escape);
        Run(0.1f);
        Assert.Equal(2, AndroidDevice.Calls.Count(c => c == "exitGame()"));
        ShopTests.Phone("EgamePayAgent", string.Empty, "exitGameCancel");
        Assert.False(Player.QuitRequested);

        // Resets the engine so the same test can boot a second channel, where the 360 agent's
        // GameQuit message asks to quit.
        Player.Reset();
        Boot(IAPPlugin.ThreehundredAndSixty);
        ShopTests.Phone("IThreeSixZeroAgent", string.Empty, "GameQuit");
        Assert.True(Player.QuitRequested);
        Assert.Empty(Player.Exceptions);
    }
}
