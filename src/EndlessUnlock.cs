/*
 * Opens the pay-to-unlock popup for either the endless mode or the assigned-scene mode.
 * ShowNeedPayPanel routes the unlock type to a builder, which spawns a pooled panel and mounts it
 * under the FunctionPanelParent object. The builder then hands the fixed price to the panel's
 * PayForUnlockBasis, so the panel shows the matching text and purchase action.
 */
using UnityEngine;

public class UnlockClass {
    public UnlockType UnlockType;
    public int PayCount;
}

public class EndlessUnlock : MonoBehaviour {
    /// <summary>
    /// Price passed to both panels as their PayCount.
    /// </summary>
    private const int payCount = 5;

    public void ShowNeedPayPanel(UnlockType unlockType) {
        PayForUnlock(unlockType);
    }

    private void PayForUnlock(UnlockType unlockType) {
        // Any other unlock type falls through and shows nothing.
        switch (unlockType) {
            case UnlockType.AssignScene:
                this.AssignSceneUnlockPanel();
                break;
            case UnlockType.Endless:
                this.EndLessUnlockPanel();
                break;
        }
    }

    /// <summary>
    /// 切换无尽模式的解锁提示框
    /// </summary>
    private void EndLessUnlockPanel() {
        GameObject panel = this.CreatePanel();
        panel.GetComponent<PayForUnlockBasis>().ConvertToEndlessPanel(EndlessUnlock.payCount);
    }

    /// <summary>
    /// 调用指定场景模式的解锁面板
    /// </summary>
    private void AssignSceneUnlockPanel() {
        GameObject panel = this.CreatePanel();
        panel.GetComponent<PayForUnlockBasis>().ConvertToAssignPanel(EndlessUnlock.payCount);
    }

    /// <summary>
    /// 创建解锁面板
    /// </summary>
    private GameObject CreatePanel() {
        GameObject panel = VelteLix.GamePool.spawn("FunctionPanel/PayForUnlcokPanel", true);
        panel.transform.parent = GameObject.Find("FunctionPanelParent").transform;
        panel.transform.localPosition = new Vector3(0, 0, -400);
        panel.transform.localScale = new Vector3(1, 1, 1);
        return panel;
    }
}
