/// <summary>
/// 进入战斗时英雄的数据（由 PlayerStoreData.GetGamingCharData 生成）。
/// </summary>
public class GamingCharData
{
    public string charName;
    public int charID;
    public int level;
    public int hp;
    public int gunID;
    public int gunGrade;
    /// <summary>六项属性天赋的等级（天赋 INNATE_BASEID + 1 到 + 6）</summary>
    public int[] innateLevel;
}
