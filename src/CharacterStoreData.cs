/*
 * One hero's save record for XmlSerializer: plain values as attributes, and outfit, endless record
 * and skills as child elements.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// 一个英雄的存档数据，初值来自英雄模板 Char。
/// </summary>
public class CharacterStoreData
{
    [XmlAttribute]
    public int charID;
    [XmlAttribute]
    public string charName;
    [XmlAttribute]
    public bool isLocked;
    /// <summary>第一次进入游戏时试用的枪，0 表示没有</summary>
    [XmlAttribute]
    public int TryGunID;
    /// <summary>解锁是否用钻石</summary>
    [XmlAttribute]
    public bool useDiamond;
    [XmlAttribute]
    public int unlockMoney;

    /// <summary>
    /// These three fields have no initializer, so a new instance holds null in each until they are
    /// filled.
    /// </summary>
    public CharacterOutfitData outfit;
    public EndlessChallengeRecord endlessRecord;
    public List<CharacterSkillData> obtainedSkillList;
}
