/*
 * Cycles the dots after "加载中", looking up the child UILabel lazily in case it appears later.
 */
using UnityEngine;

/// <summary>
/// 加载中动画: 启用后 "加载中" 后面的点循环变化
/// </summary>
public class LoadingAnimation : MonoBehaviour
{
    private UILabel label;
    private int frame = 0;

    void Update()
    {
        if (label == null)
        {
            label = GetComponentInChildren<UILabel>();
            if (label == null)
            {
                return;
            }
        }
        frame++;
        // The dot count is frame / 10 % 4, so frame 25 shows two dots and frame 40 shows none.
        label.text = "加载中" + new string('.', frame / 10 % 4);
    }
}
