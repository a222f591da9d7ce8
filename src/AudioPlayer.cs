using UnityEngine;

/// <summary>
/// 按钮/面板的音效; 替身引擎里没有声音, 只在音效音量不为 0 时记一笔
/// </summary>
public class AudioPlayer : MonoBehaviour
{
    public void play()
    {
        if (PlayerStoreData.Instance.settings.sound > 0)
        {
            Debug.Log("AudioPlayer play:" + name);
        }
    }
}
