namespace VelteLix
{
    /// <summary>
    /// 训练营礼包界面
    /// </summary>
    public class GiftTaskView : MonoUIInterface
    {
        public UIButton btn_Close;
        public UIButton btn_Buy;
        public UILabel Label;
    }
}
