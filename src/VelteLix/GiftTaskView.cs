/*
 * Fields that GiftTaskModule.init fills with text and click handlers.
 */
namespace VelteLix
{
    /// <summary>
    /// 训练营礼包界面
    /// </summary>
    public class GiftTaskView : MonoUIInterface
    {
        public UIButton btn_CloseGift;
        public UIButton btn_BuyGift;
        public UILabel GiftDesLabel;
    }
}
