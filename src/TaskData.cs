/*
 * A task record whose three fields are all stored as XML attributes.
 */
using System.Xml.Serialization;

/// <summary>
/// 一个任务：所属地图（每日任务为 0）、任务表中的编号和状态。
/// </summary>
public class TaskData
{
    [XmlAttribute]
    public int MapId;
    [XmlAttribute]
    public int TaskId;
    [XmlAttribute]
    public TaskState State;
}
