/*
 * Field holder for the settings window with no logic. It has labels and sliders for music and
 * sound, their toggle buttons, about and close buttons, and labels for channel, company, version
 * and seven info lines.
 */
using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// Settings window: sound page (music/sound buttons) and About page (company, version, channel).
    /// </summary>
    public class SettingMonoView : MonoUIInterface
    {
        public UILabel Label_mousic;
        public UILabel Label_yinxiao;
        public UISlider Music_Slider;
        public UISlider Sound_Slider;
        public UILabel ChannelLabel;
        public UILabel companyNameLabel;
        public UILabel VersionLabel;
        public UILabel Lab_info0;
        public UILabel Lab_info1;
        public UILabel Lab_info2;
        public UILabel Lab_info3;
        public UILabel Lab_info4;
        public UILabel Lab_info5;
        public UILabel Lab_info6;
        public UILabel Lab_Egame;
        public UIButton btnAbout;
        public UIButton btnClose;
        public UIButton btnMusic;
        public UIButton btnSound;
        public UILabel QieHuanLabel;
    }
}
