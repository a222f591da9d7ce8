/*
 * Registers itself as GameData.levelPanelManager in Awake so other code can reach it.
 * refleshLevelTop copies the saved gold and diamond counts from PlayerStoreData into whichever
 * top-bar labels are assigned, and skips an unassigned label.
 */
using UnityEngine;
using VelteLix;

/// <summary>
/// 选关界面(GameData.levelPanelManager); 顶栏显示金币和钻石
/// </summary>
public class LevelPanelManager : MonoBehaviour
{
    public UILabel goldLabel;
    public UILabel diamondLabel;

    void Awake()
    {
        GameData.levelPanelManager = this;
    }

    /// <summary>
    /// 刷新顶栏的金币和钻石
    /// </summary>
    public void refleshLevelTop()
    {
        if (goldLabel != null)
        {
            goldLabel.text = string.Empty + PlayerStoreData.Instance.Gold;
        }
        if (diamondLabel != null)
        {
            diamondLabel.text = string.Empty + PlayerStoreData.Instance.Diamond;
        }
    }
}
