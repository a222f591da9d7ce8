using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// Recommended game pop-up: its description and the yes/no buttons.
    /// </summary>
    public class MoreGameView : MonoUIInterface
    {
        public UIButton NoButton;
        public UIButton YesButton;
        public UILabel MoreGameDesc;
        public UILabel YesLabel;
        public UILabel NoLabel;
    }
}
