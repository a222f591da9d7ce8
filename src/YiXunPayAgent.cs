/*
 * Serves an Android payment SDK for players whose payChannelOnlyPay is IAPPlugin.YiXun. Start
 * turns the object off for other channels; otherwise it keeps the object across scenes and shows
 * the story module. PayMoneyByYiXunSdk sends the amount and description to the activity's
 * "payment" method through CallAndroidMethod. The SDK answers through PayResult and GameBack,
 * which raise static success, failure or cancel events and record the item code in
 * GameData.currentCode. aipaiResumeCallBack unpauses the battle scene through the lazily found
 * BattleSceneManager.
 */
using UnityEngine;
using System;
using VelteLix;
public class YiXunPayAgent : MonoBehaviour
{
    private BattleSceneManager sceneManager;
    /// <summary>
    /// Result codes PayResult compares with the text before the first '&amp;'.
    /// </summary>
    private const string PHONE_PAYMENT_SUCCESS = "2000";
    private const string PHONE_PAYMENT_FAILURE = "4000";
    private const string PHONE_LOGIN_FAILURE = "3000";
    private const string PHONE_LOGIN_SUCCESS = "3001";
    private const string PHONE_PAUSE_SHOW = "true";
    private int index = 0;//日志
    public static event OnAppPaySuccess OnYiXunSuccess;
    public static event OnAppPayFaild OnYiXunFaild;
    public static event OnAppPayCanceled OnYiXunCancel;

    void Start()
    {
        CommonFunction.getMobilePhoneType();
        // Selected by payChannelOnlyPay, so this agent can run next to one that is chosen by
        // payChannel.
        if (GlobalPlayerInfo.instance.payChannelOnlyPay != IAPPlugin.YiXun)
        {
            gameObject.SetActive(false);
            return;
        }
        DontDestroyOnLoad(gameObject);
        StoryModule.instance.show();
    }

    /// <summary>
    /// Returns empty at once when GameConstants.StartAndroid is false. Otherwise it logs the name
    /// and value count, reads a string only when no values are given, and makes void calls for one
    /// to three values. More than three values call nothing.
    /// </summary>
    String CallAndroidMethod(String functionName, params String[] values)
    {
        if (!GameConstants.StartAndroid) { return string.Empty; }
        Debug.Log("CallAndroidMethod : " + functionName);
        Debug.Log("values : " + values.Length);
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

    /// <summary>
    /// GameData.isNormalLogin becomes false on every call. loginGame runs only for code "0" with a
    /// start-scene handler present.
    /// </summary>
    public void ThreeSixtyLoginCallBack(string code)
    {
        Debug.Log("YiXunPayAgent:" + code);
        GameData.isNormalLogin = false;
        if (GameData.startSenceEventHandle != null && code == "0")
        {
            GameData.startSenceEventHandle.loginGame();
        }
    }

    /// <summary>
    /// Passes both strings as they are in a void call; the outcome comes back later through
    /// PayResult.
    /// </summary>
    public void PayMoneyByYiXunSdk(string moneys,string intro)
    {
        Debug.Log("~~~~~~moneys:" + moneys + "          " + intro);
        CallAndroidMethod("payment", moneys,intro);
    }

    /// <summary>
    /// 易迅支付回调
    /// </summary>
    /// <param name="code"></param>
    public void PayResult(string code)
    {
        // "2000&005" splits into code "2000" and item "005". With no '&' the item code is empty,
        // and it is stored without trimming.
        string[] arr = code.Split('&');
        string itemCode = string.Empty;
        string oddNum = string.Empty;
        code = arr[0];
        if (arr.Length >= 2)
        {
            itemCode = arr[1];
        }

        Debug.Log("PayResult: code:" + code + " itemCode:" + itemCode);

        GameData.currentCode = itemCode;

        if (code.Equals(PHONE_PAYMENT_SUCCESS))
        {
            Debug.Log("PayResult=Pay Success");

            // A missing success subscriber makes the cancel event fire instead. The failure branch
            // below falls back the same way.
            if (OnYiXunSuccess != null)
            {
                Debug.Log("PayResult=Pay Success1:" + itemCode);
                OnYiXunSuccess();
            }
            else
            {
                Debug.Log("PayResult=Pay Success2" + itemCode);
                if (OnYiXunCancel != null) { OnYiXunCancel(); }
                Debug.Log("pay success  is  null ");
            }

        }
        else if (code.Equals(PHONE_PAYMENT_FAILURE))
        {
            Debug.Log("PayResult= Pay Failure" + itemCode);
            if (OnYiXunFaild != null)
            {
                OnYiXunFaild();
            }
            else
            {
                if (OnYiXunCancel != null) { OnYiXunCancel(); }
                Debug.Log("pay faild is null");
            }
        }
        else if (code.Equals(PHONE_LOGIN_FAILURE))
        {
            if (OnYiXunCancel != null) { OnYiXunCancel(); }
            Debug.Log("eorror  data=" + code);

        }
    }
  
    /// <summary>
    /// Unpauses the battle scene by calling PauseGame(false, 0) through SceneManager. The getter
    /// throws rather than returning null when no BattleSceneManager object exists, so the null
    /// check only covers a component missing from a found object.
    /// </summary>
    public void aipaiResumeCallBack(String game)
    {
        Debug.Log("aipaiResumeCallBack1");
        if (SceneManager != null)
        {
            Debug.Log("aipaiResumeCallBack2");
            SceneManager.PauseGame(false,0);
        }
    }

    /// <summary>
    /// Whatever string arrives is logged and reported as a cancellation.
    /// </summary>
    public void GameBack(string game)
    {
        Debug.Log("GameBack=" + game);
        if (OnYiXunCancel != null)
        {
            OnYiXunCancel();
        }
    }
    private string createCustomorderno()
    {
        string C = "C";
        System.Random Ran1 = new System.Random();
        int Rannum1 = Ran1.Next(10, 99);
        if (Rannum1 < 10 || Rannum1 > 99)
        {
            Rannum1 = 10;
        }
        return C;
    }
    public void ItsLog(string log)
    {
        this.index++;
        Debug.Log("log" + this.index + "=" + log);
    }

    /// <summary>
    /// Caches the BattleSceneManager component after finding its object by name. Unity's bool check
    /// on a destroyed component is false, so a later call looks the manager up again after a scene
    /// change.
    /// </summary>
    private BattleSceneManager SceneManager
    {
        get
        {
            if (!sceneManager)
            {
                sceneManager = GameObject.Find("BattleSceneManager").GetComponent<BattleSceneManager>();
            }
            return sceneManager;
        }
    }
}
