/*
 * Connects the Egame3 pay SDK to the game. At start it goes inactive unless the only-pay channel
 * is Egame3Pay; otherwise it survives level loads and shows the story screen. Pay requests go to
 * the Android activity's payment method. The phone's reply comes back into PayResult, which stores
 * the item code in GameData and raises the success, failure or cancel event. exitGameCancel clears
 * GameData.exitGameFlag when the player backs out of quitting.
 */
using UnityEngine;
using VelteLix;

/// <summary>
/// 电信爱游戏支付SDK(三网版)：支付请求交给安卓Activity的payment，
/// 手机支付完后回调本对象(Egame3PayAgent)的PayResult("结果码&商品码")
/// </summary>
public class Egame3PayAgent : MonoBehaviour
{
    private const string PHONE_PAYMENT_SUCCESS = "2000";
    private const string PHONE_PAYMENT_FAILURE = "4000";
    private const string PHONE_PAYMENT_CANCEL = "3000";
    public static event OnAppPaySuccess OnEgameSuccess;
    public static event OnAppPayFaild OnEgameFaild;
    public static event OnAppPayCanceled OnEgameCancel;

    void Start()
    {
        CommonFunction.getMobilePhoneType();
        // For any other channel, this object goes inactive and the story screen is not shown from
        // here.
        if (GlobalPlayerInfo.instance.payChannelOnlyPay != IAPPlugin.Egame3Pay)
        {
            gameObject.SetActive(false);
            return;
        }
        // Kept across level loads so the phone's callbacks can still find this object by name.
        DontDestroyOnLoad(gameObject);
        StoryModule.instance.show();
    }

    public void PayMoneyByEgameSdk(string moneys, string intro)
    {
        Debug.Log("PayMoneyByEgameSdk:" + moneys + "          " + intro);
        CommonFunction.CallAndroidMethod("payment", moneys, intro);
    }

    /// <summary>
    /// 支付回调
    /// </summary>
    /// <param name="code">2000-支付成功 4000-支付失败 3000-支付取消，"&"后为商品码</param>
    public void PayResult(string code)
    {
        string[] arr = code.Split('&');
        // For example, "2000&A1" gives code 2000 and item code A1. A reply without '&' leaves the
        // item code empty.
        code = arr[0];
        string itemCode = arr.Length >= 2 ? arr[1] : string.Empty;
        Debug.Log("PayResult: code:" + code + " itemCode:" + itemCode);
        // Stored before any event fires, so handlers can read which item the reply is for.
        GameData.currentCode = itemCode;

        switch (code)
        {
            case PHONE_PAYMENT_SUCCESS:
                if (OnEgameSuccess != null) OnEgameSuccess();
                break;
            case PHONE_PAYMENT_FAILURE:
                if (OnEgameFaild != null) OnEgameFaild();
                break;
            case PHONE_PAYMENT_CANCEL:
                if (OnEgameCancel != null) OnEgameCancel();
                // Any other code matches no case and raises no event.
                break;
        }
    }

    /// <summary>
    /// 退出游戏回调函数：玩家在安卓的退出框里点了取消
    /// </summary>
    public void exitGameCancel()
    {
        Debug.Log("取消退出游戏回调~");
        GameData.exitGameFlag = false;
    }
}
