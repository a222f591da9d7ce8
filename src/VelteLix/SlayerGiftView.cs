namespace VelteLix
{
    /// <summary>
    /// 杀手礼包界面
    /// </summary>
    public class SlayerGiftView : MonoUIInterface
    {
        public UIButton btn_Close;
        public UIButton btn_Buy;
        public UILabel Label;
    }
}
