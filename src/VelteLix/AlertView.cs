using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// Confirm dialog of AlertModule: the message and the yes/no buttons.
    /// </summary>
    public class AlertView : MonoUIInterface
    {
        public UILabel MessageLabel;
        public UIButton btnYes;
        public UIButton btnNo;
        public UILabel YesLabel;
        public UILabel NoLabel;
    }
}
