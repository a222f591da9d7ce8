/*
 * One achievement's progress record, saved as XML attributes: its id, task state and finish time
 * text.
 */
using System.Xml.Serialization;

/// <summary>
/// 玩家的一个成就进度：成就编号、状态和完成时间。
/// </summary>
public class AchieveData
{
    [XmlAttribute]
    public int AchieveId;
    [XmlAttribute]
    public TaskState State;
    [XmlAttribute]
    public string FinishTime = string.Empty;
}
