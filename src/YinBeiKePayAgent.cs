/*
 * Bridges an Android payment SDK to the game when the pay-only channel is YinBeiKe; otherwise the
 * object deactivates itself at start. Payments go out through CallAndroidMethod, and result
 * strings arrive in PayResult, ThreeSixtyLoginCallBack and GameBack. PayResult parses the result,
 * reports the order to the server and raises one of the static success, failure or cancel events.
 * When the matching handler is missing, it falls back to cancel.
 */
using UnityEngine;
using VelteLix;

public class YinBeiKePayAgent : MonoBehaviour {
    private const string PHONE_PAYMENT_SUCCESS = "2000";
    private const string PHONE_PAYMENT_FAILURE = "4000";
    private const string PHONE_LOGIN_FAILURE = "3000";
    private const string PHONE_LOGIN_SUCCESS = "3001";
    private const string PHONE_PAUSE_SHOW = "true";
    /// <summary>
    /// Raised from PayResult; each is null until something subscribes.
    /// </summary>
    public static event OnAppPaySuccess OnYinBeiKeSuccess = null;
    public static event OnAppPayFaild OnYinBeiKeFaild = null;
    public static event OnAppPayCanceled OnYinBeiKeCancel = null;

    private int index = 0;

    // Use this for initialization
    void Start() {
        CommonFunction.getMobilePhoneType();
        if (GlobalPlayerInfo.instance.payChannelOnlyPay != IAPPlugin.YinBeiKe) {
            this.gameObject.SetActive(false);
            return;
        }
        DontDestroyOnLoad(this.gameObject);
        StoryModule.instance.show();
    }

    private string CallAndroidMethod(string functionName, params string[] values) {
        // Off Android builds, nothing is called and an empty string is returned.
        if (GameConstants.StartAndroid == false)
            return string.Empty;

        Debug.Log("CallAndroidMethod : " + functionName);
        Debug.Log("values : " + values.Length);
        string returnStr = string.Empty;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                switch (values.Length) {
                    // Only the zero-argument call returns the Java string; calls with arguments
                    // return empty, and four or more arguments call nothing.
                    case 0: returnStr = jo.Call<string>(functionName); break;
                    case 1: jo.Call(functionName, values[0]); break;
                    case 2: jo.Call(functionName, values[0], values[1]); break;
                    case 3: jo.Call(functionName, values[0], values[1], values[2]); break;
                }
            }
        }
        return returnStr;
    }

    public void ThreeSixtyLoginCallBack(string code) {
        Debug.Log("YinBeiKePayAgent:" + code);
        GameData.isNormalLogin = false;
        // Only code "0" continues the login, and only when a start-scene handler is registered;
        // isNormalLogin is cleared either way.
        if (GameData.startSenceEventHandle != null && code == "0") {
            GameData.startSenceEventHandle.loginGame();
        }
    }

    /// <summary>
    /// 使用壹钱包进行支付操作
    /// </summary>
    /// <param name="moneys">支付金额</param>
    /// <param name="intro">描述</param>
    public void PayMoneyByEgameSdk(string moneys, string intro) {

        Debug.Log("~~~~~~moneys:" + moneys + "          " + intro);
        CallAndroidMethod("payment", moneys, intro);
    }

    /// <summary>
    /// 使用壹钱包支付后在此函数中得到支付结果
    /// </summary>
    /// <param name="code">支付结果（2000-支付成功   4000-支付失败）</param>
    public void PayResult(string code) {
        // Expects code&item&order, e.g. "2000&A1&C42" gives code 2000, item A1, order C42; with
        // fewer than three parts, item and order stay empty.
        string[] resultArr = code.Split('&');
        string itemCode = string.Empty;
        string customorderno = string.Empty;
        code = resultArr[0];
        if (resultArr.Length >= 3) {
            itemCode = resultArr[1];
            customorderno = resultArr[2];
        }

        Debug.Log("PayResult: code:" + code + " itemCode:" + itemCode + " customorderno:" + customorderno);
        GameData.currentCode = itemCode;

        if (code.Equals(PHONE_PAYMENT_SUCCESS)) {
            Debug.Log("PayResult=Pay Success");
            // With a success subscriber the order is reported with "0"; without one it is reported
            // with "1" and the cancel event is raised instead.
            if (OnYinBeiKeSuccess != null) {
                Debug.Log("PayResult=Pay Success1:" + itemCode +"   "+ customorderno);
                AllRechargeOrder.YBKPayInfoToServer(itemCode, customorderno, "0");
                OnYinBeiKeSuccess();
            } 
            else {
                AllRechargeOrder.YBKPayInfoToServer(itemCode, customorderno, "1");
                Debug.Log("PayResult=Pay Success2" + itemCode + "   " + customorderno);
                if (OnYinBeiKeCancel != null) {
                    OnYinBeiKeCancel();
                }
                Debug.Log("pay success  is  null ");
            }
        }
        else if (code.Equals(PHONE_PAYMENT_FAILURE)) {
            AllRechargeOrder.YBKPayInfoToServer(itemCode, customorderno, "1");
            Debug.Log( "PayResult= Pay Failure" + itemCode + "   " + customorderno );
            // Falls back to the cancel event when no failure handler is registered.
            if (OnYinBeiKeFaild != null) {
                OnYinBeiKeFaild();
            } 
            else {
                if (OnYinBeiKeCancel != null) {
                    OnYinBeiKeCancel();
                }
                Debug.Log("pay faild is null");
            }
        }
        else if (code.Equals(PHONE_LOGIN_FAILURE)) {
            // A 3000 code is reported with "1" and treated as a cancel; any other code, such as
            // 3001, only updates GameData.currentCode.
            AllRechargeOrder.YBKPayInfoToServer(itemCode, customorderno, "1");
            if (OnYinBeiKeCancel != null) {
                OnYinBeiKeCancel();
            }
            Debug.Log("eorror  data=" + code);
        }
    }

    /// <summary>
    /// 用户切换账号时调用此方法
    /// </summary>
    /// <param name="game"></param>
    public void GameBack(string game) {
        Debug.Log("GameBack=" + game);
        // Switching accounts is treated as a cancelled payment.
        if (OnYinBeiKeCancel != null) {
            OnYinBeiKeCancel();
        }
    }

    private string createCustomorderno() {
        string head = "C";
        System.Random rad = new System.Random();
        int rnum = rad.Next(10, 99);
        if (rnum < 10 || rnum > 99) {
            rnum = 10;
        }
        return head;
    }

    public void ItsLog( string log) {
        // Numbers each forwarded log line in order of arrival.
        index++;
        Debug.Log("log"+index+"="+ log);
    }
}
