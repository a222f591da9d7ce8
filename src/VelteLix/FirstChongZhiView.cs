/*
 * Exposes this window's close button, get button and description label as fields.
 */
namespace VelteLix
{
    /// <summary>
    /// 首充礼包界面
    /// </summary>
    public class FirstChongZhiView : MonoUIInterface
    {
        public UIButton btn_CloseShouChong;
        public UIButton btn_GetShouChong;
        public UILabel ShouChongDesLabel;
    }
}
