namespace VelteLix
{
    /// <summary>
    /// 文妮礼包界面
    /// </summary>
    public class WenNiGiftView : MonoUIInterface
    {
        public UIButton btn_Close;
        public UIButton btn_Buy;
        public UILabel Label;
    }
}
