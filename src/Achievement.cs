/// <summary>
/// 成就表（config/achievement）的一行。Index = ShowID * 10 + Level，同一 ShowID 的各级依次显示。
/// </summary>
public class Achievement
{
    public int Index;
    public int ShowID;
    public int Level;
}
