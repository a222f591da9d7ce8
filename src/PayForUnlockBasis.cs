/*
 * Drives the pooled unlock popup: Start localizes the confirm and cancel labels and makes cancel
 * despawn the panel. One of the Convert methods fills the price text and wires confirm to start
 * the payment on the IPayForUnlockAgent object, with item "0" for endless or "1" for an assigned
 * scene, then closes the panel.
 */
using UnityEngine;

public class PayForUnlockBasis : MonoBehaviour {
    public GameObject ImgSure;
    public GameObject ImgCannel;
    public UILabel ShowInfo;

    // Use this for initialization
    void Start() {
        this.ImgSure.GetComponentInChildren<UILabel>().text = StaticGameScripts.GetSceneScript("MainMenu").GetScript("Sure");
        this.ImgCannel.GetComponentInChildren<UILabel>().text = StaticGameScripts.GetSceneScript("MainMenu").GetScript("Cancel");

        UIEventListener.Get(ImgCannel).onClick = this.ClosePanel;
    }

    /// <summary>
    /// 转化成无尽模式解锁面板
    /// </summary>
    /// <param name="PayCount">收费金额</param>
    public void ConvertToEndlessPanel(int PayCount) {
        string info = string.Format(StaticGameScripts.GetSceneScript("MainMenu").GetScript("UnlockEndlessPayStr"), PayCount);
        this.ShowInfo.text = info;

        if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.XiaoMiPay) {
            info = System.Guid.NewGuid().ToString();
        }

        UIEventListener.Get(ImgSure).onClick = (GameObject go) => {
            string temp = StaticGameScripts.GetSceneScript("MainMenu").GetScript("UnlockEndlessStr");
            // The payment request uses a separate localized description rather than the displayed
            // price text.
            GameObject.Find("IPayForUnlockAgent").GetComponent<IPayForUnlockAgent>().PayMoneyForUnlockScene(PayCount.ToString(), temp, "0");
            this.ClosePanel(ImgCannel);
        };
    }

    /// <summary>
    /// 转换成调用指定场景模式解锁面板
    /// </summary>
    /// <param name="PayCount">收费金额</param>
    public void ConvertToAssignPanel(int PayCount) {
        string info = string.Format(StaticGameScripts.GetSceneScript("MainMenu").GetScript("UnlockAssignPayStr"), PayCount);
        this.ShowInfo.text = info;
        if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.XiaoMiPay) {
            info = System.Guid.NewGuid().ToString();
        }

        UIEventListener.Get(ImgSure).onClick = (GameObject go) => {
            // Unlike the endless panel, the description sent is the shown price text, or a fresh
            // GUID on the Xiaomi channel.
            GameObject.Find("IPayForUnlockAgent").GetComponent<IPayForUnlockAgent>().PayMoneyForUnlockScene(PayCount.ToString(), info, "1");
            this.ClosePanel(ImgCannel);
        };
    }

    /// <summary>
    /// 关闭面板
    /// </summary>
    private void ClosePanel(GameObject button) {
        // Returns the panel to the pool; the clicked button is ignored.
        VelteLix.GamePool.despawn(this.gameObject);
    }
}
