/*
 * Closes the prompt by walking up from this object to the ancestor whose parent is the UI camera,
 * or to the root, and despawning that ancestor through GamePool.
 */
using UnityEngine;
using VelteLix;

/// <summary>
/// 提示面板(TishiPanel)
/// </summary>
public class TishiPanelCenter : MonoBehaviour
{
    /// <summary>
    /// 确定: 关闭所在的面板(挂在界面摄像机下的那一层)
    /// </summary>
    public void ClickSure()
    {
        GameObject uiCamera = CommonFunction.getUICamera();
        Transform panel = transform;
        while (panel.parent != null && panel.parent.gameObject != uiCamera)
        {
            panel = panel.parent;
        }
        GamePool.despawn(panel.gameObject);
    }
}
