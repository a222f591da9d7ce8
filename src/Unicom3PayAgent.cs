/*
 * Connects the game to an Android payment SDK when the pay channel is IAPPlugin.Unicom3Pay. For
 * any other channel Start disables the object; otherwise it keeps the object across scene loads
 * and shows the story module. PayMoneyByUnicomSdk sends an amount and a description to the
 * activity's "payment" method through CallAndroidMethod. Replies arrive as strings on PayResult,
 * GameBack, ThreeSixtyLoginCallBack and exitGameCancel. These update GameData and raise one of
 * three static events, so subscribers learn whether a purchase succeeded, failed or was cancelled.
 */
using UnityEngine;
using System;
using VelteLix;
public class Unicom3PayAgent : MonoBehaviour
{
    /// <summary>
    /// Result codes that PayResult compares with the part of its message before '&amp;'.
    /// </summary>
    private const string PHONE_PAYMENT_SUCCESS = "2000";
    private const string PHONE_PAYMENT_FAILURE = "4000";
    private const string PHONE_LOGIN_FAILURE = "3000";
    private const string PHONE_LOGIN_SUCCESS = "3001";
    private const string PHONE_PAUSE_SHOW = "true";
    private int index = 0;//日志
    public static event OnAppPaySuccess OnUnicomSuccess;
    public static event OnAppPayFaild OnUnicomFaild;
    public static event OnAppPayCanceled OnUnicomCancel;

    private void Start()
    {
        CommonFunction.getMobilePhoneType();
        if (GlobalPlayerInfo.instance.payChannel != IAPPlugin.Unicom3Pay)
        {
            gameObject.SetActive(false);
            return;
        }
        DontDestroyOnLoad(gameObject);
        StoryModule.instance.show();
    }

    /// <summary>
    /// Returns empty without any Java call when GameConstants.StartAndroid is false. Otherwise it
    /// logs the name and values, reads a string result only in the zero-value case, and makes void
    /// calls for one to three values. More values call nothing.
    /// </summary>
    String CallAndroidMethod(String functionName, params String[] values)
    {
        if (!GameConstants.StartAndroid) { return string.Empty; }
        Debug.Log("CallAndroidMethod : " + functionName + " values:"+values.Length);
        string retVal = string.Empty;
        using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))//unity 游戏类
        {
            using (AndroidJavaObject jobj = jcls.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                switch (values.Length)
                {
                    case 0:
                        {
                            Debug.Log("CallAndroidMethod 0: " + functionName);
                            retVal = jobj.Call<string>(functionName);
                            break;
                        }
                    case 1:
                        {
                            Debug.Log("CallAndroidMethod 1: " + functionName + " v0:"+values[0]);
                            jobj.Call(functionName, values[0]);
                            break;
                        }
                    case 2:
                        {
                            Debug.Log("CallAndroidMethod 2: " + functionName + " v0:" + values[0] + " v1:" + values[1]);
                            jobj.Call(functionName, values[0], values[1]);
                            break;
                        }
                    case 3:
                        {
                            Debug.Log("CallAndroidMethod 3: " + functionName + " v0:" + values[0] + " v1:" + values[1] + " v2:" + values[2]);
                            jobj.Call(functionName, values[0], values[1], values[2]);
                            break;
                        }
                }
            }
        }
        return retVal;
    }

    /// <summary>
    /// Clears GameData.isNormalLogin on every call. It asks the start scene to log in only when the
    /// code is exactly "0" and a start-scene handler has been set.
    /// </summary>
    public void ThreeSixtyLoginCallBack(string code)
    {
        Debug.Log("Unicom3PayAgent:"+code);
        GameData.isNormalLogin = false;
        if (GameData.startSenceEventHandle != null && code == "0")
        {
            GameData.startSenceEventHandle.loginGame();
        }
    }

    public void PayMoneyByUnicomSdk(string moneys,string intro)
    {
        // Both strings are passed unchanged, and the void call returns nothing; the outcome is
        // reported later through PayResult.
        CallAndroidMethod("payment", moneys,intro);
    }

    /// <summary>
    /// 联通支付回调
    /// </summary>
    /// <param name="code"></param>
    public void PayResult(string code)
    {
        string[] arr = code.Split('&');
        string itemCode = string.Empty;
        code = arr[0];
        if (arr.Length >= 2)
        {
            itemCode = arr[1];
        }

        // Keeps the tail starting at index itemCode.Length - 3 of the chgSpace result, with the
        // length taken before chgSpace. If chgSpace leaves "A1002005" as it is, the result is
        // "005". Item codes shorter than three characters pass through unchanged.
        if (itemCode != string.Empty && itemCode.Length >= 3)
        {
            itemCode = StringUtil.chgSpace(itemCode).Substring(itemCode.Length - 3);
        }

        GameData.currentCode = itemCode;
        Debug.Log("PayResult: code:" + code + " itemCode:" + itemCode);

        if (code.Equals(PHONE_PAYMENT_SUCCESS))    
        {
            Debug.Log("PayResult=Pay Success");

            // When nobody subscribes to the success event, the cancel event is raised instead;
            // failure below uses the same fallback.
            if (OnUnicomSuccess != null)
            {
                OnUnicomSuccess();
            }
            else
            {
                if (OnUnicomCancel != null) { OnUnicomCancel(); }
                Debug.Log("pay success  is  null ");
            }

        }
        else if (code.Equals(PHONE_PAYMENT_FAILURE))
        {
            Debug.Log("PayResult= Pay Failure");
            if (OnUnicomFaild != null)
            {
                OnUnicomFaild();
            }
            else
            {
                if (OnUnicomCancel != null) { OnUnicomCancel(); }
                Debug.Log("pay faild is null");
            }


        }
        else if (code.Equals(PHONE_LOGIN_FAILURE))
        {
            // Code "3000" goes straight to the cancel event, and any other code raises nothing.
            if (OnUnicomCancel != null) { OnUnicomCancel(); }
            Debug.Log("eorror  data=" + code);

        }
    }

    /// <summary>
    /// 退出游戏回调函数
    /// </summary>
    public void exitGameCancel()
    {
        Debug.Log("取消退出游戏回调~");
        // Only resets GameData.exitGameFlag to false; no event is raised.
        GameData.exitGameFlag = false;
    }


    public void GameBack(string game)
    {
        Debug.Log("GameBack=" + game);
        // A back action is reported to subscribers as a cancellation, whatever string arrives.
        if (OnUnicomCancel != null)
        {
            OnUnicomCancel();
        }
    }
    public void ItsLog(string log)
    {
        this.index++;
        Debug.Log("log" + this.index + "=" + log);
    }
}
