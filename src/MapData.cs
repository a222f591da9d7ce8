/// <summary>
/// 地图表（config/map）的一行。地图编号 = 场景编号 * 100 + 序号，如 301 是场景 3 的第 1 张图。
/// </summary>
public class MapData
{
    public int mapID;
    public GamePlayMode MapType;

    public static int GetSceneID(int mapID)
    {
        return mapID / 100;
    }
}
