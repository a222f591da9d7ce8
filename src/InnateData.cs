/// <summary>
/// 天赋表（config/innate）中一个天赋某一级的数据。
/// </summary>
public class InnateData
{
    /// <summary>属性加成</summary>
    public float AddNumber;
    /// <summary>学到这一级后的冷却时间（秒）</summary>
    public double InnateCDTime;
}
