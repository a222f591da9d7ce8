using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// Title screen: start and login buttons, the warning line and the background picture.
    /// </summary>
    public class MainMenuView : MonoUIInterface
    {
        public UIButton ButtonGo;
        public UIButton btnThreeSixtyLogin;
        public UIButton btnYouKeLogin;
        public UILabel WarningLabel;
        public GameObject BgImage;
    }
}
