/*
 * Bridges the LeDong Android payment. Start disables the object unless LeDong is the pay-only
 * channel, and otherwise keeps it across scenes. PayMoneyByLeDongSdk hands the price and
 * description to the native payment method. The native side later calls PayResult, which stores
 * the item code in GameData.currentCode before raising the static success, failure or cancel
 * event, so handlers can read that code.
 */
using UnityEngine;
using VelteLix;

/// <summary>
/// 乐动支付SDK：支付请求交给安卓Activity的payment，
/// 手机支付完后回调本对象(LeDongPayAgent)的PayResult("结果码&商品码")
/// </summary>
public class LeDongPayAgent : MonoBehaviour
{
    private const string PHONE_PAYMENT_SUCCESS = "2000";
    private const string PHONE_PAYMENT_FAILURE = "4000";
    private const string PHONE_PAYMENT_CANCEL = "3000";
    public static event OnAppPaySuccess OnLeDongSuccess;
    public static event OnAppPayFaild OnLeDongFaild;
    public static event OnAppPayCanceled OnLeDongCancel;

    void Start()
    {
        CommonFunction.getMobilePhoneType();
        if (GlobalPlayerInfo.instance.payChannelOnlyPay != IAPPlugin.LeDong)
        {
            gameObject.SetActive(false);
            return;
        }
        DontDestroyOnLoad(gameObject);
        StoryModule.instance.show();
    }

    public void PayMoneyByLeDongSdk(string moneys, string intro)
    {
        Debug.Log("PayMoneyByLeDongSdk:" + moneys + "          " + intro);
        CommonFunction.CallAndroidMethod("payment", moneys, intro);
    }

    /// <summary>
    /// 支付回调
    /// </summary>
    /// <param name="code">2000-支付成功 4000-支付失败 3000-支付取消，"&"后为商品码</param>
    public void PayResult(string code)
    {
        // Splits at every '&', and only the part between the first and second '&' becomes the item
        // code: "3000&12" raises the cancel event with item "12", while "2000" alone gives an
        // empty item code.
        string[] arr = code.Split('&');
        code = arr[0];
        string itemCode = arr.Length >= 2 ? arr[1] : string.Empty;
        Debug.Log("PayResult: code:" + code + " itemCode:" + itemCode);
        GameData.currentCode = itemCode;

        // Any other result code still overwrites GameData.currentCode but raises no event.
        switch (code)
        {
            case PHONE_PAYMENT_SUCCESS:
                if (OnLeDongSuccess != null) OnLeDongSuccess();
                break;
            case PHONE_PAYMENT_FAILURE:
                if (OnLeDongFaild != null) OnLeDongFaild();
                break;
            case PHONE_PAYMENT_CANCEL:
                if (OnLeDongCancel != null) OnLeDongCancel();
                break;
        }
    }
}
