/// <summary>
/// 周排行奖励（StaticGameData.RankGiftDatas，下标为名次 - 1）。
/// </summary>
public class RankGiftData
{
    public int diamond;
}
