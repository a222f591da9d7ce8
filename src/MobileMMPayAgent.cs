/*
 * Bridges the MobileMMPay Android payment. Start disables the object unless MobileMMPay is the
 * pay-only channel, and otherwise keeps it across scenes. PayMoneyByEgameSdk forwards the price
 * and description to the native payment method. Its callback, PayResult, stores the item code in
 * GameData.currentCode first and then raises the static event for the result, so subscribers see
 * the new code.
 */
using UnityEngine;
using VelteLix;

/// <summary>
/// 移动MM支付SDK：支付请求交给安卓Activity的payment，
/// 手机支付完后回调本对象(MobileMMPayAgent)的PayResult("结果码&商品码")
/// </summary>
public class MobileMMPayAgent : MonoBehaviour
{
    private const string PHONE_PAYMENT_SUCCESS = "2000";
    private const string PHONE_PAYMENT_FAILURE = "4000";
    private const string PHONE_PAYMENT_CANCEL = "3000";
    public static event OnAppPaySuccess OnMobileMMSuccess;
    public static event OnAppPayFaild OnMobileMMFaild;
    public static event OnAppPayCanceled OnMobileMMCancel;

    void Start()
    {
        CommonFunction.getMobilePhoneType();
        if (GlobalPlayerInfo.instance.payChannelOnlyPay != IAPPlugin.MobileMMPay)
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
        // Every '&' splits, but only the second field is used as the item code: "4000&01" fails
        // with item "01", and a code with no '&' gives an empty item code.
        string[] arr = code.Split('&');
        code = arr[0];
        string itemCode = arr.Length >= 2 ? arr[1] : string.Empty;
        Debug.Log("PayResult: code:" + code + " itemCode:" + itemCode);
        GameData.currentCode = itemCode;

        // A result code outside the three constants raises nothing, though GameData.currentCode
        // has already been replaced.
        switch (code)
        {
            case PHONE_PAYMENT_SUCCESS:
                if (OnMobileMMSuccess != null) OnMobileMMSuccess();
                break;
            case PHONE_PAYMENT_FAILURE:
                if (OnMobileMMFaild != null) OnMobileMMFaild();
                break;
            case PHONE_PAYMENT_CANCEL:
                if (OnMobileMMCancel != null) OnMobileMMCancel();
                break;
        }
    }
}
