/*
 * Connects Google Play billing to the game. It stays inactive unless the only-pay channel is
 * GooglePlay, sends pay requests to the activity's googlePayment method, and handles the phone's
 * reply in PayResult. Failure and cancel replies raise their events directly. A success reply
 * passes the purchase data and signature to AllRechargeOrder.verifyGPlayFromServer, and this class
 * itself never raises its success event.
 */
using UnityEngine;
using VelteLix;

/// <summary>
/// Google Play支付：支付请求交给安卓Activity的googlePayment。手机付款成功后回调
/// PayResult("2000&商品码&签名&购买数据")，购买数据交给服务器验证
/// (AllRechargeOrder.verifyGPlayFromServer)，验证通过后GooglePlayVerifyAction才发放商品
/// </summary>
public class GooglePayAgent : MonoBehaviour
{
    private const string PHONE_PAYMENT_SUCCESS = "2000";
    private const string PHONE_PAYMENT_FAILURE = "4000";
    private const string PHONE_PAYMENT_CANCEL = "3000";
#pragma warning disable 0067 // 成功不在这里发放，由服务器验证结果发放
    public static event OnAppPaySuccess OnGooglePaySuccess;
#pragma warning restore 0067
    public static event OnAppPayFaild OnGooglePayFaild;
    public static event OnAppPayCanceled OnGooglePayCancel;

    void Start()
    {
        CommonFunction.getMobilePhoneType();
        if (GlobalPlayerInfo.instance.payChannelOnlyPay != IAPPlugin.GooglePlay)
        {
            gameObject.SetActive(false);
            return;
        }
        // Kept across level loads so the phone's callback can still reach this object.
        DontDestroyOnLoad(gameObject);
        StoryModule.instance.show();
    }

    public void PayMoneyByGoogleSdk(string moneys, string intro)
    {
        Debug.Log("PayMoneyByGoogleSdk:" + moneys + "          " + intro);
        CommonFunction.CallAndroidMethod("googlePayment", moneys, intro);
    }

    /// <summary>
    /// Google支付回调
    /// </summary>
    /// <param name="code">2000&商品码&签名&购买数据 / 4000(失败) / 3000(取消)</param>
    public void PayResult(string code)
    {
        // The limit of 4 keeps any '&' in the purchase data in the last piece. For example,
        // "2000&gem1&sig&a&b" splits into 2000, gem1, sig and "a&b".
        string[] arr = code.Split(new char[] { '&' }, 4);
        code = arr[0];
        string itemCode = arr.Length >= 2 ? arr[1] : string.Empty;
        Debug.Log("PayResult: code:" + code + " itemCode:" + itemCode);
        GameData.currentCode = itemCode;

        switch (code)
        {
            case PHONE_PAYMENT_SUCCESS:
                // A success reply with fewer than four parts leads to no verification and no
                // event.
                if (arr.Length >= 4)
                {
                    // The purchase data is passed first and the signature second, the reverse of
                    // their order in the reply.
                    AllRechargeOrder.verifyGPlayFromServer(arr[3], arr[2]);
                }
                break;
            case PHONE_PAYMENT_FAILURE:
                if (OnGooglePayFaild != null) OnGooglePayFaild();
                break;
            case PHONE_PAYMENT_CANCEL:
                if (OnGooglePayCancel != null) OnGooglePayCancel();
                break;
        }
    }
}
