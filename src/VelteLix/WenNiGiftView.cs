/*
 * Fields WenNiGiftModule reads to wire its buttons and description label.
 */
namespace VelteLix
{
    /// <summary>
    /// 文妮礼包界面
    /// </summary>
    public class WenNiGiftView : MonoUIInterface
    {
        public UIButton btn_CloseWenNi;
        public UIButton btn_BuyWenNi;
        public UILabel WenNiDesLabel;
    }
}
