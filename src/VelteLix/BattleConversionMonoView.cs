using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// Gold and diamond shop: the scroll view whose grid holds one ConversionItem per pack.
    /// </summary>
    public class BattleConversionMonoView : MonoUIInterface
    {
        public UIButton Btn_CloseSelf;
        public GameObject UIGridMoney;
        public GameObject PayPanelScrollView;
    }
}
