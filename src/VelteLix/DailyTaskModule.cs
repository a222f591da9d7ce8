/*
 * Refreshes daily tasks at most once per date. It uses network time, compares the date string with
 * the last init day, and when they differ it clears the list, fills it through TaskModule with map
 * 0 and saves.
 */
using System;
using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// 每日任务：每天第一次初始化时重新抽取当天的任务（地图编号为 0）。
    /// </summary>
    public class DailyTaskModule
    {
        private static DailyTaskModule _instance = null;
        public static DailyTaskModule Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DailyTaskModule();
                }
                return _instance;
            }
        }

        public void DailyTaskInit()
        {
            PlayerStoreData data = PlayerStoreData.Instance;
            if (data.dailyTaskData == null)
            {
                data.dailyTaskData = new DailyTaskStoreData();
            }
            // The day is taken from internet time, not the device clock; the yyyy-MM-dd string
            // matches only within the same calendar date.
            string today = NetTime.NTPTimeClient.GetInternetTime().ToString("yyyy-MM-dd");
            if (data.dailyTaskData.lastInitDay == today)
            {
                return;
            }
            Debug.Log("每日任务刷新:" + today);
            data.dailyTaskData.lastInitDay = today;
            // Clearing first means FillTasks finds no map 0 tasks and picks a full set.
            data.dailyTaskData.taskData.Clear();
            TaskModule.Instance.FillTasks(data.dailyTaskData.taskData, 0);
            data.SaveData();
        }
    }
}
