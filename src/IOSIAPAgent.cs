/*
 * Runs an App Store purchase on the StoreKit channel. Start disables the object unless StoreKit is
 * the pay-only channel, and otherwise keeps it across scenes. PayMoneyByIAP records the product
 * code in GameData.currentCode and sends the order to the server before asking the native side to
 * buy. PayResult sends the receipt for verification only on a success code.
 */
using UnityEngine;
using VelteLix;

/// <summary>
/// 苹果内购(StoreKit)：先把订单存到服务器(AllRechargeOrder.IOSPaySendCustomToServer)，
/// 再请求商店购买；商店回调PayResult("2000&票据")后把票据交给服务器验证，
/// 验证通过后IOSPayVerifyAction才发放商品
/// </summary>
public class IOSIAPAgent : MonoBehaviour
{
    private const string PHONE_PAYMENT_SUCCESS = "2000";

    void Start()
    {
        if (GlobalPlayerInfo.instance.payChannelOnlyPay != IAPPlugin.StoreKit)
        {
            gameObject.SetActive(false);
            return;
        }
        DontDestroyOnLoad(gameObject);
        StoryModule.instance.show();
    }

    /// <summary>
    /// 购买第type档钻石
    /// </summary>
    public void PayMoneyByIAP(int type)
    {
        string itemCode = StaticGameData.GetChargeID(IAPPlugin.StoreKit.ToString(), "1" + type);
        Debug.Log("PayMoneyByIAP:" + type + " itemCode:" + itemCode);
        GameData.currentCode = itemCode;
        AllRechargeOrder.IOSPaySendCustomToServer(itemCode, CsConst.CommodityMoneyCh[type]);
        CommonFunction.CallAndroidMethod("buyProduct", itemCode);
    }

    /// <summary>
    /// 内购回调
    /// </summary>
    /// <param name="code">2000-购买成功(后接"&票据")，其他-失败或取消</param>
    public void PayResult(string code)
    {
        // A limit of 2 splits at the first '&' only, so a receipt containing '&' stays whole:
        // "2000&ab&c" gives code "2000" and receipt "ab&c". A bare "2000" is ignored.
        string[] arr = code.Split(new char[] { '&' }, 2);
        Debug.Log("PayResult: code:" + arr[0]);
        if (arr[0] == PHONE_PAYMENT_SUCCESS && arr.Length >= 2)
        {
            AllRechargeOrder.IOSPaySendVerifyToServer(arr[1]);
        }
    }
}
