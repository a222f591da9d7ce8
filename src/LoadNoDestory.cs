/*
 * Marks its game object in Awake to survive scene loads.
 */
using UnityEngine;

/// <summary>
/// 挂上后所在物体切换场景时不被销毁(如首次游戏时创建的主角)
/// </summary>
public class LoadNoDestory : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
