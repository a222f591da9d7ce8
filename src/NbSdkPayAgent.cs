/*
 * Bridges the 91 Android SDK on the NbPay channel. Start disables the object on other channels.
 * The public methods forward payment, the exit dialog and the pause page to native methods.
 * PayResult acts only while the public IsBuyToken flag is raised, and callers must raise it
 * themselves because PayMoneyBy91Sdk leaves it untouched. PayResult then clears the flag, stores
 * the item code in GameData.currentCode and raises the static event for the result.
 */
using UnityEngine;
using VelteLix;

/// <summary>
/// 91(NB)支付SDK：挂在I91MobileAgent上。支付、退出框、暂停页都交给安卓Activity，
/// 手机支付完后回调PayResult("结果码&商品码")
/// </summary>
public class NbSdkPayAgent : MonoBehaviour
{
    private const string PHONE_PAYMENT_SUCCESS = "2000";
    private const string PHONE_PAYMENT_FAILURE = "4000";
    private const string PHONE_PAYMENT_CANCEL = "3000";
    public static event OnAppPaySuccess OnNbPaySuccess;
    public static event OnAppPayFaild OnNbPayFaild;
    public static event OnAppPayCanceled OnNbPayCancel;

    /// <summary>
    /// 正在购买钻石：PayMoneyBy91Sdk之前置true，只有此时的支付结果才处理
    /// </summary>
    public bool IsBuyToken = false;

    void Start()
    {
        CommonFunction.getMobilePhoneType();
        if (GlobalPlayerInfo.instance.payChannelOnlyPay != IAPPlugin.NbPay)
        {
            gameObject.SetActive(false);
            return;
        }
        DontDestroyOnLoad(gameObject);
        StoryModule.instance.show();
    }

    public void PayMoneyBy91Sdk(string moneys, string intro)
    {
        Debug.Log("PayMoneyBy91Sdk:" + moneys + "          " + intro);
        CommonFunction.CallAndroidMethod("payment", moneys, intro);
    }

    /// <summary>
    /// 91的退出游戏框
    /// </summary>
    public void ShowExitZHGame()
    {
        CommonFunction.CallAndroidMethod("exitGame");
    }

    /// <summary>
    /// 游戏切到后台时显示91的暂停页
    /// </summary>
    public void UIPause91UIPage()
    {
        CommonFunction.CallAndroidMethod("pausePage");
    }

    /// <summary>
    /// 91支付回调
    /// </summary>
    /// <param name="code">2000-支付成功 4000-支付失败 3000-支付取消，"&"后为商品码</param>
    public void PayResult(string code)
    {
        // Only the part between the first and second '&' becomes the item code: "2000&13" succeeds
        // with item "13", and "3000" alone gives an empty item code.
        string[] arr = code.Split('&');
        code = arr[0];
        string itemCode = arr.Length >= 2 ? arr[1] : string.Empty;
        Debug.Log("PayResult: code:" + code + " itemCode:" + itemCode + " IsBuyToken:" + IsBuyToken);
        // While the flag is down, the callback is logged and dropped, and GameData.currentCode
        // keeps its old value. Clearing the flag before dispatch means one purchase raises at most
        // one event, and a result code outside the three constants consumes the flag without
        // raising anything.
        if (!IsBuyToken)
        {
            return;
        }
        IsBuyToken = false;
        GameData.currentCode = itemCode;

        switch (code)
        {
            case PHONE_PAYMENT_SUCCESS:
                if (OnNbPaySuccess != null) OnNbPaySuccess();
                break;
            case PHONE_PAYMENT_FAILURE:
                if (OnNbPayFaild != null) OnNbPayFaild();
                break;
            case PHONE_PAYMENT_CANCEL:
                if (OnNbPayCancel != null) OnNbPayCancel();
                break;
        }
    }
}
