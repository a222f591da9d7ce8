using System.Collections.Generic;

/// <summary>
/// 各地图的任务。
/// </summary>
public class TaskStoreData
{
    public List<TaskData> taskData = new List<TaskData>();
}
