/// <summary>
/// 本地附加内容（StaticGameData.LocalContents，交给 CommonFunction.AddLocalContent）。
/// </summary>
public class LocalContentData
{
}
