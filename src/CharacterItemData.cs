/*
 * An inventory item id and its count, saved as XML attributes.
 */
using System.Xml.Serialization;

/// <summary>
/// 背包里的道具及数量。
/// </summary>
public class CharacterItemData
{
    [XmlAttribute]
    public int itemID;
    [XmlAttribute]
    public int number;

    /// <summary>
    /// Needed by XmlSerializer, which builds objects without arguments.
    /// </summary>
    public CharacterItemData()
    {
    }

    public CharacterItemData(int itemID, int number)
    {
        this.itemID = itemID;
        this.number = number;
    }
}
