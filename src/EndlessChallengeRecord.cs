using System.Xml.Serialization;

/// <summary>
/// 英雄的无尽模式最高纪录。
/// </summary>
public class EndlessChallengeRecord
{
    [XmlAttribute]
    public int points;
}
