namespace VelteLix
{
    /// <summary>
    /// 首充礼包界面
    /// </summary>
    public class FirstChongZhiView : MonoUIInterface
    {
        public UIButton btn_Close;
        public UIButton btn_Buy;
        public UILabel Label;
    }
}
