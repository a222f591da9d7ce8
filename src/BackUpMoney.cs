/// <summary>
/// 金币和钻石的备份（BackUpMoneyData.xml），记录最近一次变化的数量。
/// </summary>
public class BackUpMoney
{
    public int Glod;
    public int Diamond;
}
