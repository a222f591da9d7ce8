/*
 * Bridges the MM Android payment on the AndriodAppPay channel. Start disables the object on any
 * other channel. PayMoneyByMMSdk marks a payment as pending and calls the native phonemePayment
 * method. PayResult handles only the first callback after that: it stores the item code in
 * GameData.currentCode and raises the static success, failure or cancel event.
 */
using UnityEngine;
using VelteLix;

/// <summary>
/// 移动MM应用内支付(安卓应用)：支付请求交给安卓Activity的phonemePayment，
/// 手机支付完后回调本对象(IMmAppPayAgent)的PayResult("结果码&商品码")
/// </summary>
public class MmSdkAgent : MonoBehaviour
{
    private const string PHONE_PAYMENT_SUCCESS = "2000";
    private const string PHONE_PAYMENT_FAILURE = "4000";
    private const string PHONE_PAYMENT_CANCEL = "3000";
    public static event OnAppPaySuccess onMmSuccess;
    public static event OnAppPayFaild onMmFailure;
    public static event OnAppPayCanceled onMmPayCancel;
    /// <summary>
    /// 有一笔支付在等结果。BattleConversionModule按记下的档位发钻石、不看商品码，所以没有在等的支付时不处理回调
    /// </summary>
    private bool paying = false;

    void Start()
    {
        CommonFunction.getMobilePhoneType();
        if (GlobalPlayerInfo.instance.payChannelOnlyPay != IAPPlugin.AndriodAppPay)
        {
            gameObject.SetActive(false);
            return;
        }
        DontDestroyOnLoad(gameObject);
        StoryModule.instance.show();
    }

    public void PayMoneyByMMSdk(string moneys, string intro)
    {
        Debug.Log("PayMoneyByMMSdk:" + moneys + "          " + intro);
        // The flag is set before the native call, so the matching callback finds it raised.
        paying = true;
        CommonFunction.CallAndroidMethod("phonemePayment", moneys, intro);
    }

    /// <summary>
    /// 支付回调
    /// </summary>
    /// <param name="code">2000-支付成功 4000-支付失败 3000-支付取消，"&"后为商品码</param>
    public void PayResult(string code)
    {
        // Only the part between the first and second '&' becomes the item code, so a bare "4000"
        // leaves it empty.
        string[] arr = code.Split('&');
        code = arr[0];
        string itemCode = arr.Length >= 2 ? arr[1] : string.Empty;
        Debug.Log("PayResult: code:" + code + " itemCode:" + itemCode);
        // A callback with no pending payment is logged and dropped without touching
        // GameData.currentCode. The flag is cleared before dispatch, so a repeated callback for
        // the same payment is ignored, even one with an unknown result code.
        if (!paying)
        {
            return;
        }
        paying = false;
        GameData.currentCode = itemCode;

        switch (code)
        {
            case PHONE_PAYMENT_SUCCESS:
                if (onMmSuccess != null) onMmSuccess();
                break;
            case PHONE_PAYMENT_FAILURE:
                if (onMmFailure != null) onMmFailure();
                break;
            case PHONE_PAYMENT_CANCEL:
                if (onMmPayCancel != null) onMmPayCancel();
                break;
        }
    }
}
