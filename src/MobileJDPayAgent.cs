/*
 * Bridges the MobileJDPay Android payment. Start disables the object when another channel is the
 * pay-only one, and otherwise keeps it across scenes. PayMoneyByEgameSdk passes the price and
 * description to the native payment method. The native side calls back PayResult, which writes the
 * item code to GameData.currentCode before raising the matching static event, so handlers can read
 * that code.
 */
using UnityEngine;
using VelteLix;

/// <summary>
/// 移动基地支付SDK：支付请求交给安卓Activity的payment，
/// 手机支付完后回调本对象(MobileJDPayAgent)的PayResult("结果码&商品码")
/// </summary>
public class MobileJDPayAgent : MonoBehaviour
{
    private const string PHONE_PAYMENT_SUCCESS = "2000";
    private const string PHONE_PAYMENT_FAILURE = "4000";
    private const string PHONE_PAYMENT_CANCEL = "3000";
    public static event OnAppPaySuccess OnMobileJDSuccess;
    public static event OnAppPayFaild OnMobileJDFaild;
    public static event OnAppPayCanceled OnMobileJDCancel;

    void Start()
    {
        CommonFunction.getMobilePhoneType();
        if (GlobalPlayerInfo.instance.payChannelOnlyPay != IAPPlugin.MobileJDPay)
        {
            gameObject.SetActive(false);
            return;
        }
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
        // Only the part between the first and second '&' is kept as the item code: "2000&15"
        // succeeds with item "15", and "2000" alone leaves the item code empty.
        string[] arr = code.Split('&');
        code = arr[0];
        string itemCode = arr.Length >= 2 ? arr[1] : string.Empty;
        Debug.Log("PayResult: code:" + code + " itemCode:" + itemCode);
        GameData.currentCode = itemCode;

        // An unrecognised result code still overwrites GameData.currentCode but raises no event.
        switch (code)
        {
            case PHONE_PAYMENT_SUCCESS:
                if (OnMobileJDSuccess != null) OnMobileJDSuccess();
                break;
            case PHONE_PAYMENT_FAILURE:
                if (OnMobileJDFaild != null) OnMobileJDFaild();
                break;
            case PHONE_PAYMENT_CANCEL:
                if (OnMobileJDCancel != null) OnMobileJDCancel();
                break;
        }
    }
}
