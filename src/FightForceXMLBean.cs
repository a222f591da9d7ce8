/*
 * Loads the fight-force table from config/fightForce into a HashMap that maps each key string to a
 * bean holding one int.
 */
using System.Xml;
using VelteLix;

/// <summary>
/// 战斗力配置（config/fightForce）的一项。键为英雄编号（解锁英雄加的战斗力）、"Power"（武器战斗力基数）
/// 和 "Map" + 地图编号（首次通关加的战斗力）。
/// </summary>
public class FightForceXMLBean
{
    public int value;

    /// <summary>
    /// 读取战斗力配置，键为字符串，值为 FightForceXMLBean。
    /// </summary>
    public static HashMap loadMap()
    {
        HashMap map = new HashMap();
        XmlDocument xml = new XmlDocument();
        // With no resolver, XmlDocument does not fetch external entities or DTDs while parsing.
        xml.XmlResolver = null;
        // Prefixing string.Empty turns the loaded resource into a string for LoadXml.
        xml.LoadXml(string.Empty + SceneTools.LoadResources("config/fightForce"));
        foreach (XmlNode elem in xml.DocumentElement.ChildNodes)
        {
            FightForceXMLBean bean = new FightForceXMLBean();
            // Each child element needs Key and Value attributes. A missing attribute or a
            // non-integer Value throws, and no map is returned.
            bean.value = int.Parse(elem.Attributes["Value"].Value);
            map.put(elem.Attributes["Key"].Value, bean);
        }
        return map;
    }
}
