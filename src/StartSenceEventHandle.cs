/*
 * Registers itself in GameData in Awake. loginGame sends OnClick to the main menu view's start
 * button, so a channel login runs the same path as a tap.
 */
using UnityEngine;
using VelteLix;

/// <summary>
/// 开始(主菜单)场景的事件(GameData.startSenceEventHandle)
/// </summary>
public class StartSenceEventHandle : MonoBehaviour
{
    void Awake()
    {
        GameData.startSenceEventHandle = this;
    }

    /// <summary>
    /// 渠道登录成功后进入游戏: 和点主菜单的开始按钮一样
    /// </summary>
    public void loginGame()
    {
        Debug.Log("loginGame");
        MainMenuView view = MainMenuModule.instance.view as MainMenuView;
        view.ButtonGo.gameObject.SendMessage("OnClick");
    }
}
