/*
 * Holds one map's stars and best time as XML attributes. The parameterless constructor lets
 * XmlSerializer create instances.
 */
using System.Xml.Serialization;

/// <summary>
/// 已解锁地图的成绩：星数和最佳时间。
/// </summary>
public class MapStoreData
{
    [XmlAttribute]
    public int mapID;
    [XmlAttribute]
    public int star;
    [XmlAttribute]
    public int bestTime;

    public MapStoreData()
    {
    }

    public MapStoreData(int mapID, int star, int best)
    {
        this.mapID = mapID;
        this.star = star;
        this.bestTime = best;
    }
}
