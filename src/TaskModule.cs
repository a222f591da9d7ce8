/*
 * Gives each map up to TASK_COUNT random, distinct task ids taken from config/task. Init makes
 * sure the task store exists, then tops up every unlocked map and, once unlocked, the endless map.
 * RandomTaskByMapId runs FillTasks on the saved list and saves only when something was added.
 * FillTasks takes any list, so daily tasks reuse it with map 0.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 地图任务：每张解锁的地图（含无尽模式）从任务表 config/task（编号,名称）随机抽 3 个不同的任务。
/// </summary>
public class TaskModule
{
    // 每张地图的任务数（无尽模式有 3 个任务即视为已生成）
    public const int TASK_COUNT = 3;

    private static TaskModule _instance = null;
    public static TaskModule Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TaskModule();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Ids from the first column of config/task, read on the first FillTasks call and cached for
    /// the lifetime of the instance.
    /// </summary>
    private List<int> taskIds;

    /// <summary>
    /// 任务初始化：给已解锁但还没有任务的地图补上任务（如新存档的默认地图 101）。
    /// </summary>
    public void Init()
    {
        PlayerStoreData data = PlayerStoreData.Instance;
        // An older save may lack the store; without this, RandomTaskByMapId would dereference
        // null.
        if (data.taskData == null)
        {
            data.taskData = new TaskStoreData();
        }
        foreach (MapStoreData map in data.mapData)
        {
            RandomTaskByMapId(map.mapID);
        }
        if (data.EndlessHasUnlock)
        {
            RandomTaskByMapId(CsConst.ENDLESS_MAPID);
        }
    }

    /// <summary>
    /// 给地图随机抽任务，直到这张图有 TASK_COUNT 个任务。
    /// </summary>
    public void RandomTaskByMapId(int mapId)
    {
        if (FillTasks(PlayerStoreData.Instance.taskData.taskData, mapId))
        {
            Debug.Log("RandomTaskByMapId:" + mapId);
            PlayerStoreData.Instance.SaveData();
        }
    }

    /// <summary>
    /// 从任务表随机抽不重复的任务加入列表，使 mapId 的任务达到 TASK_COUNT 个。有新增时返回 true。
    /// </summary>
    public bool FillTasks(List<TaskData> tasks, int mapId)
    {
        if (taskIds == null)
        {
            taskIds = new List<int>();
            TextAsset asset = (TextAsset)SceneTools.LoadResources("config/task");
            foreach (string line in asset.text.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                // int.Parse throws on a non-numeric first column, which aborts the whole fill.
                taskIds.Add(int.Parse(line.Split(',')[0]));
            }
        }

        List<int> candidates = new List<int>(taskIds);
        foreach (TaskData task in tasks)
        {
            if (task.MapId == mapId)
            {
                candidates.Remove(task.TaskId);
            }
        }
        // Counts how many table ids this map already holds. For example, a table of 10 with 2 of
        // them held leaves 8 candidates, so count is 2 and one task is added. Held ids that are
        // not in the table are not counted.
        int count = taskIds.Count - candidates.Count;
        bool added = false;
        System.Random rd = new System.Random();
        // Stops early when the candidates run out, so a table with fewer ids than TASK_COUNT
        // yields fewer tasks.
        for (; count < TASK_COUNT && candidates.Count > 0; count++)
        {
            int index = rd.Next(0, candidates.Count);
            TaskData task = new TaskData();
            task.MapId = mapId;
            task.TaskId = candidates[index];
            task.State = TaskState.Doing;
            tasks.Add(task);
            candidates.RemoveAt(index);
            added = true;
        }
        return added;
    }
}
