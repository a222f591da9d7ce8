using UnityEngine;

/// <summary>
/// 敌人(僵尸)的状态; 死亡时交给 CommonFunction.ZombieDie
/// </summary>
public class EnemyStatus : MonoBehaviour
{
}
