/*
 * A learned talent id and its level, both saved as XML attributes.
 */
using System.Xml.Serialization;

/// <summary>
/// 已学天赋及其等级。
/// </summary>
public class CharacterInnateData
{
    [XmlAttribute]
    public int innateId;
    [XmlAttribute]
    public int level;
}
