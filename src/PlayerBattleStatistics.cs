using UnityEngine;

/// <summary>
/// 玩家本场战斗的统计; ResurrectionDiamond 为复活一次要花的钻石
/// </summary>
public class PlayerBattleStatistics : MonoBehaviour
{
    public int ResurrectionDiamond = CsConst.BASE_RESURRECTION_COST;
}
