using UnityEngine;

/// <summary>
/// 等待遮罩: Show 显示并带提示文字, enabled = false 隐藏
/// </summary>
public class UISceneLoadingMask : MonoBehaviour
{
    public UILabel maskLabel;

    public string text = string.Empty;

    public void Show(string text)
    {
        this.text = text;
        enabled = true;
        if (maskLabel != null)
        {
            maskLabel.text = text;
        }
        Debug.Log("UISceneLoadingMask Show:" + text);
    }
}
