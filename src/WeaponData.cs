/// <summary>
/// 武器表（config/weapon）的一行。weaponType 为 "tank" 的武器所有英雄都能用。
/// </summary>
public class WeaponData
{
    public int id;
    public string weaponType;
    /// <summary>持枪时的移动速度系数</summary>
    public float weight;
    /// <summary>1 表示可作为推荐武器</summary>
    public int tuijian;
    /// <summary>解锁等级</summary>
    public int LevelLock;
}
