/*
 * Builds purchase-related request beans and sends each one over GameData.socket. It covers iOS
 * order registration and receipt verification, a YBK payment report, Google Play id requests and
 * Google Play purchase verification. The two iOS calls share one order id kept in PlayerStoreData:
 * IOSPaySendCustomToServer creates and saves it, and IOSPaySendVerifyToServer reads it back, so
 * the first must run before the second for the same purchase. Every method catches any exception
 * and only logs it, so a caller gets no sign that a send failed.
 */
using System;
using UnityEngine;
using VelteLix;

public static class AllRechargeOrder
{

    //ios内购
    public static void IOSPaySendCustomToServer(string itemCode, int money)
    {
        try
        {
            IOSPaySendBean sendBean = new IOSPaySendBean();
            sendBean.cmd = "iosPaySaveInfo";
            // The order id is the current time in milliseconds as text, so two orders started in
            // the same millisecond get the same id.
            sendBean.Id = TimeUtil.currentTimeMillis().ToString();
            sendBean.UserId = GameData.DeviceID;
            sendBean.GoodsId = itemCode;
            sendBean.IAPState = string.Empty;
            sendBean.ServerState = 0;
            sendBean.Money = money;
            sendBean.PayTime = TimeUtil.currentTimeMillis();
            sendBean.DateTime = 0 ;
            //保存产品详情
            PlayerStoreData.Instance.iosPayID = sendBean.Id;
            PlayerStoreData.Instance.SaveData();
            GameData.socket.send(sendBean);
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message + "\n" + e.StackTrace);
        }
    }


    //通知服务器，苹果内购成功
    public static void IOSPaySendVerifyToServer(string r_json)
    {
        try
        {
            IOSPaySendBean sendBean = new IOSPaySendBean();
            sendBean.cmd = "iosPayVerifyInfo";
            // Reuses the id saved by IOSPaySendCustomToServer, which ties this receipt to that
            // earlier order record.
            sendBean.Id = PlayerStoreData.Instance.iosPayID;
            sendBean.UserId = GameData.DeviceID;
            sendBean.IAPState = r_json;
            GameData.socket.send(sendBean);
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message + "\n" + e.StackTrace);
        }
    }


	public static void YBKPayInfoToServer(string productId,string customorderno, string result)
	{
		try
		{
			// Only empty strings are rejected here; a null argument passes this check.
			if (productId == string.Empty || customorderno == string.Empty)
			{
				return ;
			}
            Debug.Log("YBKPayInfoToServer1:" + productId + "   " + customorderno + "  " + result);
			// The charge-level code is read as two digits. The first picks diamonds (1) or gold
			// (any other value), and the second indexes the commodity tables. For example, "13"
			// gives buyType 1 and index 3, so tempStr becomes CommodityDiamondNum[3] followed by
			// the diamond word. A code shorter than two characters, or one with a non-digit,
			// throws and lands in the catch below.
			string chargeLevel = StaticGameData.GetChargeLevelData(GlobalPlayerInfo.instance.payChannelOnlyPay.ToString(), productId);
			int buyType = int.Parse(chargeLevel.Substring(0, 1));
			int commodityIndex = int.Parse(chargeLevel.Substring(1, 1));
			string tempStr = "0";
			if(buyType == 1)
			{
				tempStr = CsConst.CommodityDiamondNum[commodityIndex] + "钻石";
			}
			else
			{
				tempStr = CsConst.CommodityGoldNum[commodityIndex] + "金币";
			}
            Debug.Log("YBKPayInfoToServer2:" + result + "   " + tempStr + "  " + productId + "   " + customorderno);
			YBKPayInfoSendBean sendBean = new YBKPayInfoSendBean();
			sendBean.cmd = "YBKPayClientInfo";
			sendBean.result = result;
			sendBean.softgood = tempStr;
			sendBean.money = tempStr;
			sendBean.goodinputid = productId;
			sendBean.customorderno = customorderno;
			GameData.socket.send(sendBean);
		}
		catch(System.Exception e)
		{
			Debug.Log(e.Message + "\n" + e.StackTrace);
		}
	}
	
	
	//发送获取google-play-Id协议
    public static void GetGooglePlayIDFromServer()
    {
        try
        {
            Debug.Log("GetGooglePlayIDFromServer");
            GooglePlayGameID sendBean = new GooglePlayGameID();
            sendBean.cmd = "getGooglePlayID";
            GameData.socket.send(sendBean);
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message + "\n" + e.StackTrace);
        }
    }
	
	//按语言包发送获取google-play-Id协议
	public static void GetGooglePlayIDForPackage()
	{
		try
		{
			Debug.Log("GetGooglePlayIDForPackage");
			GooglePlayPZGameID sendBean = new GooglePlayPZGameID();
			sendBean.cmd = "getIDForPackage";
			// Any language other than English or Arabic leaves googlePackageKey unset.
			if(GameConstants.language == ScriptLanguage.English)
			{
				sendBean.googlePackageKey = "english_two";
			}
			else if(GameConstants.language == ScriptLanguage.Arabic)
			{
				sendBean.googlePackageKey = "arabic_one";
			}
			GameData.socket.send(sendBean);
		}
		catch (System.Exception e)
		{
			Debug.Log(e.Message + "\n" + e.StackTrace);
		}
	}
	
	//发送谷歌支付验证信息到服务器
    public static void verifyGPlayFromServer(string purchaseDataSend, string dataSignatureSend)
    {
        try
        {
            GPlayVerifyPurchaseSendBean sendBean = new GPlayVerifyPurchaseSendBean();
            sendBean.cmd = "verifyGooglePlayPurchase";
            sendBean.purchaseData = purchaseDataSend;
            sendBean.dataSignature = dataSignatureSend;
            // The signed purchase data goes out together with this device's id.
            sendBean.deviceId = GameData.DeviceID;
            GameData.socket.send(sendBean);
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message + "\n" + e.StackTrace);
        }
    }
}
