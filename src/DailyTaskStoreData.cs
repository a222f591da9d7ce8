/*
 * Holds the daily task list and the day it was built, both saved in XML.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// 每日任务及其生成的日期（yyyy-MM-dd）。
/// </summary>
public class DailyTaskStoreData
{
    /// <summary>
    /// Holds an empty string until a day is recorded.
    /// </summary>
    [XmlAttribute]
    public string lastInitDay = string.Empty;

    public List<TaskData> taskData = new List<TaskData>();
}
