/*
 * A character's battle data. HP is stored in the attached GamingCharData, and CurrentHp reads and
 * writes through it.
 */
using UnityEngine;

/// <summary>
/// 角色战斗数据: 英雄背包信息(PlayerStoreData.GetGamingCharData), 血量, 武器重量对移速的影响
/// </summary>
public class CharacterStatus : MonoBehaviour
{
    public GamingCharData gamingCharData;

    public int MaxHp = SceneTalkUtils.DefaultHp;

    // 当前武器的重量(WeaponData.weight)
    public float GunWeightSpeed = 0;

    // 当前血量, 即 gamingCharData.hp; 0 为死亡
    public int CurrentHp
    {
        // Until gamingCharData is set, HP reads as 0 and any write is dropped.
        get { return gamingCharData == null ? 0 : gamingCharData.hp; }
        set
        {
            if (gamingCharData != null)
            {
                gamingCharData.hp = value;
            }
        }
    }
}
