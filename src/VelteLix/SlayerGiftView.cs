/*
 * Close and buy buttons plus the description label that SlayerGiftModule fills.
 */
namespace VelteLix
{
    /// <summary>
    /// 杀手礼包界面
    /// </summary>
    public class SlayerGiftView : MonoUIInterface
    {
        public UIButton btn_CloseSlayer;
        public UIButton btn_BuySlayer;
        public UILabel SlayerDesLabel;
    }
}
