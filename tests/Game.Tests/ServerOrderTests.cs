using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using VelteLix;
using Xunit;

public class ServerOrderTests : GameTest
{
    /// <summary>
    /// These statics outlive one test, so they are cleared for each one.
    /// </summary>
    public ServerOrderTests()
    {
        GameData.haveGameTS = false;
        GameData.payFlag = false;
    }


    /// <summary>测试自己的管理请求：服务器替身的下一次购买验证答复通过。</summary>
    static void StubVerifyNext()
    {
        using (TcpClient c = new TcpClient("127.0.0.1", GameConstants.ServerPort))
        {
            NetworkStream s = c.GetStream();
            s.Write(Encoding.UTF8.GetBytes("{\"cmd\":\"stubVerifyNext\"}\n"));
            Assert.Contains("\"success\":\"Y\"", new StreamReader(s).ReadLine());
        }
    }

    /// <summary>在服务器的端口上收下游戏发出的第一行。</summary>
    static string Sent(Action act)
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, GameConstants.ServerPort);
        l.Start();
        try
        {
            // The act runs after Start, so the game's connect is not refused.
            act();
            using (TcpClient c = l.AcceptTcpClient())
            {
                // A 5 s timeout makes a game that sends nothing fail the test instead of hanging
                // it.
                c.ReceiveTimeout = 5000;
                return new StreamReader(c.GetStream()).ReadLine();
            }
        }
        finally
        {
            // Stopping the listener frees the port for the rest of the test.
            l.Stop();
        }
    }

    /// <summary>在后面请求的答复到达时，前面请求的答复已经处理（同一连接按顺序答复）。</summary>
    static void WaitForEarlierAnswers()
    {
        // Clearing the calls makes sure the marker below comes from this request and not an
        // earlier one.
        AndroidDevice.Calls.Clear();
        AllRechargeOrder.GetGooglePlayIDFromServer();
        Assert.True(RunUntil(() => AndroidDevice.Calls.Contains("initGooglePlay(stub-gp-default)")));
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void MainMenuGetsARecommendedGame()
    {
        StartServer();
        ToMainMenu();
        // The menu's request for a recommended game sets haveGameTS when the answer arrives.
        Assert.True(RunUntil(() => GameData.haveGameTS));
        Assert.Contains(101, PlayerStoreData.Instance.morGameIDList);

        // The next time the menu loads, the game pops up.
        Application.LoadLevel("MainMenu");
        Run(0.2f);
        Assert.Equal("僵尸围城：守住最后的防线，消灭一波波僵尸！", Text("MoreGameDesc"));
        Click("NoButton");
        Assert.Null(GameObject.Find("MoreGameView"));
        // Shown again, its buttons still answer.
        MoreGameModule.instance.setMsg(GameData.gameDesc, GameData.gameUrl);
        Click("YesButton");
        Assert.Null(GameObject.Find("MoreGameView"));
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void IosOrderIsSavedThenVerifiedBeforeDiamondsAreGiven()
    {
        StartServer();
        ToMainMenu(IAPPlugin.StoreKit);
        int diamonds = PlayerStoreData.Instance.Diamond;
        ShopTests.OpenShop();

        // 商店答复未验证：不发放，订单号清掉
        ShopTests.ClickPack(0);
        Assert.Contains("buyProduct(diamond_1)", AndroidDevice.Calls);
        // The order id is saved before the store's result arrives.
        Assert.NotEqual(string.Empty, PlayerStoreData.Instance.iosPayID);
        // The store reports success with a receipt; the server does not verify it, so the id is
        // cleared and no diamonds are given.
        AndroidDevice.UnitySendMessage("IOSIAPAgent", "PayResult", "2000&receipt-1");
        Assert.True(RunUntil(() => PlayerStoreData.Instance.iosPayID == string.Empty));
        Assert.Equal(diamonds, PlayerStoreData.Instance.Diamond);

        // Only after this does a second purchase pass verification and add pack 0's diamonds.
        StubVerifyNext();
        ShopTests.ClickPack(0);
        AndroidDevice.UnitySendMessage("IOSIAPAgent", "PayResult", "2000&receipt-2");
        Assert.True(RunUntil(() => PlayerStoreData.Instance.Diamond == diamonds + CsConst.CommodityDiamondNum[0]));
        Assert.Equal(string.Empty, PlayerStoreData.Instance.iosPayID);
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void YbkPayResultIsReportedToServer()
    {
        Boot(IAPPlugin.YinBeiKe);
        // Selects pack 1 for the YinBeiKe channel, so its name and diamonds appear in the report.
        BattleConversionModule.instance.OnAttemptBuyDiamond(1, true);
        string line = Sent(() => AndroidDevice.UnitySendMessage("YinBeiKePayAgent", "PayResult", "2000&1002&order-7"));
        Assert.Contains("\"cmd\":\"YBKPayClientInfo\"", line);
        // Pay code 2000 is reported as result "0", with the pay id and order number taken from the
        // agent's message.
        Assert.Contains("\"result\":\"0\"", line);
        Assert.Contains("\"softgood\":\"" + CsConst.CommodityDiamondNum[1] + "钻石\"", line);
        Assert.Contains("\"goodinputid\":\"1002\"", line);
        Assert.Contains("\"customorderno\":\"order-7\"", line);
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void GooglePlayProductIdReachesTheDevice()
    {
        StartServer();
        ToMainMenu(IAPPlugin.GooglePlay);
        Click("ButtonGo");
        Assert.True(RunUntil(() => AndroidDevice.Calls.Contains("initGooglePlay(stub-gp-default)")));
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void GooglePlayPurchaseIsGrantedOnlyWhenVerified()
    {
        StartServer();
        ToMainMenu(IAPPlugin.GooglePlay);
        int diamonds = PlayerStoreData.Instance.Diamond;
        // The answer is the code, product, signature and purchase JSON, separated by "&".
        string paid = "2000&diamond_1&signature&{\"orderId\":\"GPA.1\",\"productId\":\"diamond_1\"}";

        BattleConversionModule.instance.OnAttemptBuyDiamond(0, true);
        Assert.Contains(AndroidDevice.Calls, c => c.StartsWith("googlePayment(diamond_1,"));
        AndroidDevice.UnitySendMessage("GooglePayAgent", "PayResult", paid);
        // Once a later answer has arrived, the unverified verification answer has been handled: no
        // diamonds and no recharge report.
        WaitForEarlierAnswers();
        Assert.Equal(diamonds, PlayerStoreData.Instance.Diamond);
        Assert.DoesNotContain("talkingDataRecharge()", AndroidDevice.Calls);

        StubVerifyNext();
        BattleConversionModule.instance.OnAttemptBuyDiamond(0, true);
        AndroidDevice.UnitySendMessage("GooglePayAgent", "PayResult", paid);
        // Verified, pack 0's diamonds are added and the recharge is reported to the phone.
        Assert.True(RunUntil(() => PlayerStoreData.Instance.Diamond == diamonds + CsConst.CommodityDiamondNum[0]));
        Assert.Contains("talkingDataRecharge()", AndroidDevice.Calls);
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void NickNameIsLookedUpByDevice()
    {
        StartServer();
        ToMainMenu();
        // 没在服务器留过昵称的设备：仍为空
        CommonFunction.getUserNickName();
        WaitForEarlierAnswers();
        Assert.Equal(string.Empty, PlayerStoreData.Instance.nickName);

        UseDevice("seed-02");
        CommonFunction.getUserNickName();
        Assert.True(RunUntil(() => PlayerStoreData.Instance.nickName == "钢铁萝莉"));
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void WithoutServerEverySenderLogsAndTheGameGoesOn()
    {
        // Console output is captured so the log line each failed send writes can be checked.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            ToMainMenu(IAPPlugin.GooglePlay);
            int diamonds = PlayerStoreData.Instance.Diamond;
            Action[] senders =
            {
                () => MoreGameManager.instance.getMoreGameFromServer(),
                () => AllRechargeOrder.GetGooglePlayIDFromServer(),
                () => AllRechargeOrder.GetGooglePlayIDForPackage(),
                () => AllRechargeOrder.IOSPaySendCustomToServer("diamond_1", 2),
                () => AllRechargeOrder.IOSPaySendVerifyToServer("receipt"),
                () => AllRechargeOrder.YBKPayInfoToServer("diamond_1", "order-1", "0"),
                () => AndroidDevice.UnitySendMessage("GooglePayAgent", "PayResult", "2000&diamond_1&sig&{\"productId\":\"diamond_1\"}"),
                () => CommonFunction.getUserNickName(),
            };
            foreach (Action send in senders)
            {
                // The log is cleared before each sender, so each one must write its own line.
                log.GetStringBuilder().Clear();
                send();
                // Half a second of frames lets a send fail and log before the check.
                Run(0.5f);
                Assert.Contains("GameSocket.send", log.ToString());
            }
            // With no server, no answer arrived: no game flag, no product id, no diamonds, no
            // nickname.
            Assert.False(GameData.haveGameTS);
            Assert.DoesNotContain(AndroidDevice.Calls, c => c.StartsWith("initGooglePlay"));
            Assert.Equal(diamonds, PlayerStoreData.Instance.Diamond);
            Assert.Equal(string.Empty, PlayerStoreData.Instance.nickName);

            // 服务器起来后，下一次发送重新连上
            StartServer();
            // The next send connects to the server started just now and gets its answer.
            MoreGameManager.instance.getMoreGameFromServer();
            Assert.True(RunUntil(() => GameData.haveGameTS));
            Assert.Empty(Player.Exceptions);
        }
        finally
        {
            Console.SetOut(console);
        }
    }
}
