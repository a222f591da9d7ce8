/*
 * Drives an Android payment SDK for the IAPPlugin.XiaoMiPay channel. Start disables the object for
 * other channels; otherwise it keeps the object across scenes, asks the activity to log in and
 * shows the story module. PayMoneyByXiaoMiSDK makes a fresh order number, keeps it in OddNum and
 * sends it with the amount. PayResult accepts a reply only when the order number in it matches
 * OddNum, then raises one of three static events.
 */
using UnityEngine;
using System;
using VelteLix;
public class XiaoMiPayAgent : MonoBehaviour
{
    private const string PHONE_PAYMENT_SUCCESS = "2000";
    private const string PHONE_PAYMENT_FAILURE = "4000";
    private const string PHONE_LOGIN_FAILURE = "3000";
    private const string PHONE_LOGIN_SUCCESS = "3001";
    private const string PHONE_PAUSE_SHOW = "true";
    private int index = 0;//日志
    /// <summary>
    /// Order number of the latest payment request. It stays null until PayMoneyByXiaoMiSDK runs,
    /// and each new payment replaces it.
    /// </summary>
    private string OddNum;

    public static event OnAppPaySuccess OnXMPaySuccess;
    public static event OnAppPayFaild OnXMPayFaild;
    public static event OnAppPayCanceled OnXMPayCancel;

    private void Start()
    {
        CommonFunction.getMobilePhoneType();
        if (GlobalPlayerInfo.instance.payChannel != IAPPlugin.XiaoMiPay)
        {
            gameObject.SetActive(false);
            return;
        }
        DontDestroyOnLoad(gameObject);
        CallAndroidMethod("miLogin");
        StoryModule.instance.show();
    }

    /// <summary>
    /// Gives empty without any Java call when GameConstants.StartAndroid is false. The zero-value
    /// case reads a string; the "miLogin" call in Start uses it and ignores that string. One to
    /// three values make void calls, and more make none.
    /// </summary>
    String CallAndroidMethod(String functionName, params String[] values)
    {
        if (!GameConstants.StartAndroid) { return string.Empty; }
        Debug.Log("CallAndroidMethod : " + functionName);
        string retVal = string.Empty;
        using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))//unity 游戏类
        {
            using (AndroidJavaObject jobj = jcls.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                switch (values.Length)
                {
                    case 0:
                        {

                            retVal = jobj.Call<string>(functionName);
                            break;
                        }
                    case 1:
                        {
                            jobj.Call(functionName, values[0]);
                            break;
                        }
                    case 2:
                        {
                            jobj.Call(functionName, values[0], values[1]);
                            break;
                        }
                    case 3:
                        {
                            jobj.Call(functionName, values[0], values[1], values[2]);
                            break;
                        }
                }
            }
        }
        return retVal;
    }
  
    public void PayMoneyByXiaoMiSDK(string moneys)
    {
        // A new GUID per request lets PayResult discard replies for an older or unknown order,
        // because only the latest number is kept.
        OddNum = System.Guid.NewGuid().ToString();
        CallAndroidMethod("miPayment", moneys, OddNum, "-1");
    }
 
    public void PayResult(string code)
    {
        string[] arr = code.Split('&');
        string itemCode = string.Empty;
        code = arr[0];
        if (arr.Length >= 2)
        {
            itemCode = arr[1];
        }
 
        Debug.Log("PayResult: code:" + code + " itemCode:" + itemCode);
        GameData.currentCode = itemCode;
        // The part before '&' must be a four-digit code followed directly by the order number,
        // e.g. "2000" + OddNum. A part shorter than four characters makes Substring throw.
        string OddCode = code.Substring(0, 4);
        string oddNum = code.Substring(4);
        Debug.Log("OddCode=" + oddNum);
        // A mismatch returns silently with no event, as does any reply before the first payment,
        // because Equals(null) is false. GameData.currentCode has already been overwritten by
        // then.
        if (!oddNum.Equals(OddNum))
        {
            return;
        }
        Debug.Log("PayResult=" + code);
        if (OddCode.Equals(PHONE_PAYMENT_SUCCESS))
        {
            Debug.Log("PayResult=Pay Success");

            // If success has no subscriber, the cancel event is raised instead; failure follows
            // the same rule.
            if (OnXMPaySuccess != null)
            {
                OnXMPaySuccess();
            }
            else
            {
                if (OnXMPayCancel != null) { OnXMPayCancel(); }
                Debug.Log("pay success  is  null ");
            }

        }
        else if (OddCode.Equals(PHONE_PAYMENT_FAILURE))
        {
            Debug.Log("PayResult= Pay Failure");
            if (OnXMPayFaild != null)
            {
                OnXMPayFaild();
            }
            else
            {
                if (OnXMPayCancel != null) { OnXMPayCancel(); }
                Debug.Log("pay faild is null");
            }
        }
        else if (OddCode.Equals(PHONE_LOGIN_FAILURE))
        {
            if (OnXMPayCancel != null) { OnXMPayCancel(); }
            Debug.Log("eorror  data=" + OddCode);

        }
    }

    public void GameBack(string game)
    {
        Debug.Log("GameBack=" + game);
        // Any back action is reported as a cancellation, without checking OddNum.
        if (OnXMPayCancel != null)
        {
            OnXMPayCancel();
        }
    }
    public void ItsLog(string log)
    {
        this.index++;
        Debug.Log("log" + this.index + "=" + log);
    }
}
