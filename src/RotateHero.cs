/*
 * Rotates the main player about the vertical axis on each tap. addEvent subscribes rotate to touch
 * clicks, and each click adds stepAngle to the stored angle.
 */
using UnityEngine;
using VelteLix;

/// <summary>
/// 挂在主摄像机上: 打开事件后, 点一下屏幕主角转 stepAngle 度
/// </summary>
public class RotateHero : MonoBehaviour
{
    public float stepAngle = 45f;

    private float angle = 0;

    public void addEvent()
    {
        // Removing first keeps a single subscription, so calling addEvent twice still turns the
        // player once per tap.
        removeEvent();
        TouchControl.instance.addEventListener(Events.TOUCH_CLICK, rotate);
    }

    public void removeEvent()
    {
        TouchControl.instance.removeEventListener(Events.TOUCH_CLICK, rotate);
    }

    void rotate(Events evt)
    {
        // 已销毁(换场景)或关闭时不转
        if (!this || !enabled)
        {
            return;
        }
        GameObject player = CommonFunction.getMainPlayer();
        if (player == null)
        {
            return;
        }
        // The angle wraps below 360, so with 45 the eighth tap goes from 315 to 0.
        angle = (angle + stepAngle) % 360;
        player.transform.localRotation = Quaternion.Euler(new Vector3(0, angle, 0));
    }
}
