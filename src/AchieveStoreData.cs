/*
 * Holds the player's achievement records and looks one up by id, adding a new in-progress record
 * when none matches.
 */
using System.Collections.Generic;

/// <summary>
/// 玩家的成就进度列表。
/// </summary>
public class AchieveStoreData
{
    public List<AchieveData> achieveData = new List<AchieveData>();

    /// <summary>
    /// 取成就的进度，还没有记录时新建一条进行中的记录。
    /// </summary>
    public AchieveData TryGetAchieveData(int achieveId)
    {
        foreach (AchieveData item in achieveData)
        {
            if (item.AchieveId == achieveId)
            {
                return item;
            }
        }
        // On a miss the new record is appended, so a later lookup for the same id returns this
        // same object.
        AchieveData data = new AchieveData();
        data.AchieveId = achieveId;
        data.State = TaskState.Doing;
        achieveData.Add(data);
        return data;
    }
}
