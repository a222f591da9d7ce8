/*
 * Reports hero unlocks and level-ups to the Android activity by calling the method of that name
 * with one int.
 */
using System;
using UnityEngine;

/// <summary>
/// 统计：把英雄解锁和升级报告给 Android 端。
/// </summary>
public static class Counter
{
    public static void OnUnlockChar(int charID)
    {
        report("onUnlockChar", charID);
    }

    public static void OnCharLvlup(int level)
    {
        report("onCharLvlup", level);
    }

    private static void report(string method, int value)
    {
        try
        {
            // Fetches UnityPlayer.currentActivity on every call, and the using blocks dispose of
            // both Java references.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call(method, value);
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception is only logged and not rethrown, so a failed report does not stop the
            // caller.
            Debug.Log(ex.Message + "\n" + ex.StackTrace);
        }
    }
}
