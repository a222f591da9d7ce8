using UnityEngine;

/// <summary>
/// 背景音乐(挂在 GlobalPlayerInfo 物体上, 主摄像机上可选); 替身引擎里没有声音, 只记下音量
/// </summary>
public class SoundFXController : MonoBehaviour
{
    public float Volume = 1f;

    public void Play()
    {
        Debug.Log("SoundFXController Play volume:" + Volume);
    }
}
