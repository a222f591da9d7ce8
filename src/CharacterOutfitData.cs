/*
 * The gun a hero currently uses, saved as one XML attribute. The empty constructor serves
 * XmlSerializer.
 */
using System.Xml.Serialization;

/// <summary>
/// 英雄当前的装备：正在使用的枪。
/// </summary>
public class CharacterOutfitData
{
    [XmlAttribute]
    public int currentGunID;

    public CharacterOutfitData()
    {
    }

    public CharacterOutfitData(int gunID)
    {
        this.currentGunID = gunID;
    }
}
