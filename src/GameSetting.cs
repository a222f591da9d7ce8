using System.Xml.Serialization;

/// <summary>
/// 音乐和音效音量（0 到 1）。
/// </summary>
public class GameSetting
{
    [XmlAttribute]
    public float music = 1f;
    [XmlAttribute]
    public float sound = 1f;

    /// <summary>
    /// 静音：音乐和音效都设为 0。
    /// </summary>
    public void setVoiceZero()
    {
        music = 0;
        sound = 0;
    }
}
