/*
 * Groups one scene's maps in the order of the map table's rows.
 */
using System.Collections.Generic;

/// <summary>
/// 一个场景及其地图（StaticGameData.SceneDatas，下标为场景编号 - 1）。
/// </summary>
public class SceneData
{
    public List<MapData> maps = new List<MapData>();
}
