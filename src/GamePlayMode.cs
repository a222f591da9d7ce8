/// <summary>
/// 地图的玩法（地图表 config/map 第二列）。
/// </summary>
public enum GamePlayMode
{
	Normal,
	Endless
}
