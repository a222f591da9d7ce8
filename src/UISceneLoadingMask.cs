using UnityEngine;

/// <summary>
/// 等待遮罩: Show 显示并带提示文字, enabled = false 隐藏
/// </summary>
public class UISceneLoadingMask : MonoBehaviour
{
    public UILabel maskLabel;

    public void Show(string text)
    {
        enabled = true;
        if (maskLabel != null)
        {
            maskLabel.text = text;
        }
        Debug.Log("UISceneLoadingMask Show:" + text);
    }
}
