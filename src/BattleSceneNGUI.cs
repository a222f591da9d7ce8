using UnityEngine;

/// <summary>
/// 战斗界面(NGUI); 同一物体上的 SingleBattleEventHandler 处理界面上的按钮
/// </summary>
public class BattleSceneNGUI : MonoBehaviour
{
    private static BattleSceneNGUI _instance = null;

    // 只在战斗场景里有
    public static BattleSceneNGUI instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
    }
}
