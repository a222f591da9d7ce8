using UnityEngine;

/// <summary>
/// 掉落在地上的金币, gold 为拾取时得到的数量(CommonFunction.DropGold 设置)
/// </summary>
public class Gold : MonoBehaviour
{
    public int gold = 0;

    void Awake()
    {
        // DropGold 靠 FindTag 按 "Gold" 数场上的金币
        gameObject.tag = "Gold";
    }
}
