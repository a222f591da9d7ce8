using UnityEngine;

/// <summary>
/// 可横向滑动的面板; Active 为 false 时不响应滑动
/// </summary>
public class HorizontalTouchSlidePanel : MonoBehaviour
{
    public bool Active
    {
        get { return enabled; }
        set { enabled = value; }
    }
}
