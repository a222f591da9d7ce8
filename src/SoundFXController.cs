using UnityEngine;

/// <summary>
/// 背景音乐(挂在 GlobalPlayerInfo 物体上, 主摄像机上可选); 替身引擎里没有声音, 只记下音量和是否在播
/// </summary>
public class SoundFXController : MonoBehaviour
{
    public float Volume = 1f;

    public bool isPlaying = false;

    public void Play()
    {
        isPlaying = true;
        Debug.Log("SoundFXController Play volume:" + Volume);
    }
}
