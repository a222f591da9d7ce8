/*
 * Pause asks the battle scene manager registered in GameData to pause, and does nothing while none
 * is registered.
 */
using UnityEngine;
using VelteLix;

/// <summary>
/// 单人战斗界面的按钮事件
/// </summary>
public class SingleBattleEventHandler : MonoBehaviour
{
    /// <summary>
    /// 暂停按钮/返回键: 暂停战斗
    /// </summary>
    public void Pause()
    {
        Debug.Log("SingleBattleEventHandler Pause");
        if (GameData.battleSceneManager != null)
        {
            GameData.battleSceneManager.PauseGame(true);
        }
    }
}
