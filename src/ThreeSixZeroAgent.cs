/*
 * Bridges the game to an Android payment SDK when the player's pay channel is
 * IAPPlugin.ThreehundredAndSixty. Start turns the object off for any other channel. Otherwise it
 * keeps the object across scene loads, asks the Android activity to log in and shows the story
 * module. ThreeSixZeroPay and QuitSdk also go out through CallAndroidMethod, which finds Unity's
 * current activity and calls a named Java method on it. Results come back as strings to PayResult
 * and GameBack, which store the item code in GameData.currentCode and raise one of three static
 * events for subscribers.
 */
using UnityEngine;
using System;
using VelteLix;
using System.Collections.Generic;

/// <summary>
/// 360支付SDK
/// </summary>
public class ThreeSixZeroAgent : MonoBehaviour {
    private int index = 0;//日志
    public static event OnAppPaySuccess OnTSZPaySuccess;
    public static event OnAppPayFaild OnTSZPayFaild;
    public static event OnAppPayCanceled OnTSZPayCancel;
    private static Dictionary<string, int> pm;

    void Start()
    {
        CommonFunction.getMobilePhoneType();
        // The channel check runs before DontDestroyOnLoad, so an object for another channel is
        // switched off and not kept alive across scenes.
        if (GlobalPlayerInfo.instance.payChannel != IAPPlugin.ThreehundredAndSixty)
        {
            gameObject.SetActive(false);
            return;
        }

        DontDestroyOnLoad(gameObject);

        LoginSdk();

        StoryModule.instance.show();
    }

    /// <summary>
    /// Returns empty without touching Java when GameConstants.StartAndroid is false. Only a call
    /// with no extra values reads a string result. One to three values make a void call. Four or
    /// more match no case, so nothing is called and empty comes back.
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

    public void ThreeSixZeroPay(string moneys)
    {
        // Multiplies the whole-number amount by 100 before sending, so "6" becomes "600". A
        // non-integer string makes int.Parse throw before any Java call; "-1" is always passed as
        // the second value.
        string iMoney = (int.Parse(moneys) * 100).ToString();
        CallAndroidMethod("unityCallSdkPayment", new String[2] { iMoney, "-1" });
    }
    

    public void LoginSdk()
    {
        CallAndroidMethod("unityCallSdkLogin");
    }

    public void QuitSdk()
    {
        CallAndroidMethod("unityCallSdkQuit");

    }



    /// <summary>
    /// Has the one-string shape that Unity's UnitySendMessage can invoke by name. The argument is
    /// ignored and the application quits.
    /// </summary>
    private void GameQuit(string code)
    {
        Application.Quit();
    }
    private void PayResult(string code)
    {
        // The message is "resultCode&itemCode", so "2000&005" gives code "2000" and item "005".
        // Without an '&' the item code stays empty, and anything after a second '&' is dropped.
        string[] arr = code.Split('&');
        string itemCode = string.Empty;
        code = arr[0];
        if (arr.Length >= 2)
        {
            itemCode = arr[1];
        }

        Debug.Log("PayResult: code:" + code + " itemCode:" + itemCode);

        GameData.currentCode = itemCode;

        // Codes other than 2000, 4000 and 3000 raise no event, even though the item code has
        // already been written to GameData.
        switch (code)
        {
            case "2000":// SUCCESS 支付成功
                if (OnTSZPaySuccess != null)
                {
                    OnTSZPaySuccess();
                }
                break;
            case "4000": // FAILURE 支付失败
                if (OnTSZPayFaild != null)
                {
                    OnTSZPayFaild();
                }
                break;
            case "3000":// CANCELED 支付被取消
                if (OnTSZPayCancel != null)
                {
                    OnTSZPayCancel();
                }
                break;
        }
    }

    private void GameBack(string game)
    {
        if (OnTSZPayCancel != null)
        {
            OnTSZPayCancel();
        }
    }
    public void ItsLog(string log)
    {
        this.index++;
        Debug.Log("log" + this.index + "=" + log);
    }
}
