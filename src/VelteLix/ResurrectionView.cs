using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// Revive dialog: the diamond price and the revive/close buttons.
    /// </summary>
    public class ResurrectionView : MonoUIInterface
    {
        public UIButton btn_Close;
        public UIButton btn_Resurrection;
        public UILabel LabSure;
        public UILabel Lab_Str;
    }
}
