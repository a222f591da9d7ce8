using UnityEngine;

/// <summary>
/// 战斗中的玩家角色; isMain 为本机操控的主角
/// </summary>
public class PlayerController : MonoBehaviour
{
    public bool isMain = false;

    /// <summary>
    /// 复活: 已死亡(血量为 0)的玩家回满血
    /// </summary>
    public void OnTryResurrection()
    {
        CharacterStatus status = GetComponent<CharacterStatus>();
        if (status == null || status.CurrentHp > 0)
        {
            return;
        }
        status.CurrentHp = status.MaxHp;
        Debug.Log("OnTryResurrection:" + name + " hp:" + status.CurrentHp);
    }
}
