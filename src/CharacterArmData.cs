/*
 * One gun in the inventory, saved as XML attributes: id, upgrade grade and trial flag.
 */
using System.Xml.Serialization;

/// <summary>
/// 背包里的一把枪。Tryout 为 0 表示已拥有，否则是试用的枪。
/// </summary>
public class CharacterArmData
{
    [XmlAttribute]
    public int id;
    /// <summary>强化等级</summary>
    [XmlAttribute]
    public int grade;
    [XmlAttribute]
    public int Tryout;

    /// <summary>
    /// XmlSerializer needs this empty constructor to create instances while loading.
    /// </summary>
    public CharacterArmData()
    {
    }

    public CharacterArmData(int id, int grade, int tryout)
    {
        this.id = id;
        this.grade = grade;
        this.Tryout = tryout;
    }
}
