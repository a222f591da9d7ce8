/*
 * Starts unlock payments on Android and applies their results to the saved player data.
 * PayMoneyForUnlockScene picks an activity method from the current pay channel and calls it
 * through JNI. For the None and Test channels it grants the unlock at once without paying.
 * EndlessPayResult and AssignPayResult take a result code, set the endless or assigned-scene
 * unlock flag, save, and despawn the open unlock panel. The unlock item string chooses the mode:
 * "0" for endless, "1" for the assigned scene. CheckEndlessTask decides whether unlocking endless
 * mode must add a random endless task.
 */
using UnityEngine;
using System.Collections.Generic;

public class IPayForUnlockAgent : MonoBehaviour {

    // Use this for initialization
    void Start() {
        // Survives scene loads, so the agent stays reachable when panels look it up by name in
        // other scenes.
        DontDestroyOnLoad(this.gameObject);
        VelteLix.StoryModule.instance.show();
    }

    /// <summary>
    /// 调用Android方法
    /// </summary>
    /// <param name="methodName">Android方法名</param>
    /// <param name="payInfo">参数</param>
    private void CallJavaMethod(string methodName, params string[] payInfo) {
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity")) {
                // Forwards up to three string arguments; with four or more, no method is called.
                switch (payInfo.Length) {
                    case 0:
                        currentActivity.Call(methodName);
                        break;
                    case 1:
                        currentActivity.Call(methodName, payInfo[0]);
                        break;
                    case 2:
                        currentActivity.Call(methodName, payInfo[0], payInfo[1]);
                        break;
                    case 3:
                        currentActivity.Call(methodName, payInfo[0], payInfo[1], payInfo[2]);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// 解锁指定场景金额
    /// </summary>
    /// <param name="value">支付金额</param>
    /// <param name="info">描述</param>
    public void PayMoneyForUnlockScene(string value, string info, string unlockItem) {
        // result stays true while a real payment call is still needed; the None and Test cases
        // clear it after granting the unlock locally.
        bool result = true;
        string methodName = string.Empty;
        switch (GlobalPlayerInfo.instance.payChannel) {
            case IAPPlugin.AndriodAppPay: methodName = "phonemePayment"; break;
            case IAPPlugin.NbPay: methodName = string.Empty; break;
            case IAPPlugin.None:
                // For a local grant, the endless unlock also adds a random endless-map task unless
                // the endless task quota is already filled, then saves.
                if (unlockItem.Equals("0")) {
                    PlayerStoreData.Instance.EndlessHasUnlock = true;
                    if (!CheckEndlessTask()) {
                        TaskModule.Instance.RandomTaskByMapId(CsConst.ENDLESS_MAPID);
                    }
                    PlayerStoreData.Instance.SaveData();
                }
                if (unlockItem.Equals("1")) {
                    PlayerStoreData.Instance.AssignSceneUnLock = true;
                }
                Debug.Log("无尽模式解锁成功");
                result = false;
                break;
            case IAPPlugin.Test:
                if (unlockItem.Equals("0")) {
                    PlayerStoreData.Instance.EndlessHasUnlock = true;
                    if (!CheckEndlessTask()) {
                        TaskModule.Instance.RandomTaskByMapId(CsConst.ENDLESS_MAPID);
                    }
                    PlayerStoreData.Instance.SaveData();
                }
                if (unlockItem.Equals("1")) {
                    PlayerStoreData.Instance.AssignSceneUnLock = true;
                }
                Debug.Log("无尽模式解锁成功");
                result = false;
                break;
            case IAPPlugin.UnicomPay: methodName = "payment"; break;
            case IAPPlugin.Unicom3Pay: methodName = "payment"; break;
            case IAPPlugin.EgamePay: methodName = "payment"; break;
            case IAPPlugin.MobileMMPay: methodName = "payment"; break;
            case IAPPlugin.MobileJDPay: methodName = "payment"; break;
            case IAPPlugin.XiaoMiPay: methodName = "miPayment"; break;
            case IAPPlugin.ThreehundredAndSixty:
                methodName = "unityCallSdkPayment";
                // This channel takes the amount scaled by 100, e.g. "5" becomes "500"; int.Parse
                // throws on a non-integer value.
                value = (int.Parse(value) * 100).ToString();
                break;
        }

        // The ThreehundredAndSixty channel gets only the amount and item, without the description.
        // Every other channel whose result stayed true gets all three, and None and Test get no
        // call.
        if (result && GlobalPlayerInfo.instance.payChannel != IAPPlugin.ThreehundredAndSixty) {
            this.CallJavaMethod(methodName, value, info, unlockItem);
        }
        else if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.ThreehundredAndSixty) {
            this.CallJavaMethod(methodName, value, unlockItem);
        }
    }

    /// <summary>
    /// 支付结果
    /// </summary>
    /// <param name="code">支付是否成功 2000成功，4000失败</param>
    private void EndlessPayResult(string code) {
        // On the Xiaomi channel only the first four characters are parsed, e.g. "2000abc" gives
        // 2000.
        string payResult = code;
        if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.XiaoMiPay) {
            payResult = code.Substring(0, 4);
        }
        try {
            // 2000 grants the unlock, 4000 revokes it, and any other number leaves the flag as it
            // was; a non-numeric code lands in the catch and revokes it.
            switch (int.Parse(payResult)) {
                case 2000:
                    PlayerStoreData.Instance.EndlessHasUnlock = true;
                    if (!CheckEndlessTask()) {
                        TaskModule.Instance.RandomTaskByMapId(CsConst.ENDLESS_MAPID);
                    }
                    // Calls getChongZhiGift(0) only while both slot-0 flags are still false.
                    if (PlayerStoreData.Instance.PrizeHaveOrNo[0] == false && PlayerStoreData.Instance.AddUpGetPrizeStates[0] == false) {
                        CommonFunction.getChongZhiGift(0);
                    }
                    PlayerStoreData.Instance.SaveData();
                    break;
                case 4000: PlayerStoreData.Instance.EndlessHasUnlock = false;
                    break;
            }
        }
        catch {
            PlayerStoreData.Instance.EndlessHasUnlock = false;
        }
        // Saved on every path, including the failure cases.
        PlayerStoreData.Instance.SaveData();

        // Closes the unlock panel if one is still open in the scene.
        GameObject payForUnlcokPanel = GameObject.Find("PayForUnlcokPanel");
        if (payForUnlcokPanel != null) {
            VelteLix.GamePool.despawn(payForUnlcokPanel);
        }

    }

    /// <summary>
    /// Same result handling as EndlessPayResult, but for the assigned-scene flag and without adding
    /// any task.
    /// </summary>
    private void AssignPayResult(string code) {
        string payResult = code;
        if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.XiaoMiPay) {
            payResult = code.Substring(0, 4);
        }
        try {
            switch (int.Parse(payResult)) {
                case 2000: PlayerStoreData.Instance.AssignSceneUnLock = true;
                    if (PlayerStoreData.Instance.PrizeHaveOrNo[0] == false && PlayerStoreData.Instance.AddUpGetPrizeStates[0] == false) {
                        CommonFunction.getChongZhiGift(0);
                    }
                    break;
                case 4000: PlayerStoreData.Instance.AssignSceneUnLock = false;
                    break;
            }
        }
        catch {
            PlayerStoreData.Instance.AssignSceneUnLock = false;
        }

        PlayerStoreData.Instance.SaveData();

        GameObject payForUnlcokPanel = GameObject.Find("PayForUnlcokPanel");
        if (payForUnlcokPanel != null) {
            VelteLix.GamePool.despawn(payForUnlcokPanel);
        }

    }

    /// <summary>
    /// 检察是否有无尽的任务，没有的话解锁就要添加无尽任务
    /// </summary>
    private bool CheckEndlessTask() {
        // Counts endless-map tasks and returns true once they reach TaskModule.TASK_COUNT; e.g. if
        // that quota were 3 and three such tasks exist, no new task is added.
        List<TaskData> tasklist = PlayerStoreData.Instance.taskData.taskData;
        int endlessTask = 0;
        for (int i = 0; i < tasklist.Count; i++) {
            if (tasklist[i].MapId == CsConst.ENDLESS_MAPID) {
                endlessTask++;
            }
        }

        if (endlessTask >= TaskModule.TASK_COUNT) {
            return true;
        }

        return false;
    }
}
