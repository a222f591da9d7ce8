using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// Recharge alert: the offered pack (icon and amount, or goods name and description) and its price.
    /// </summary>
    public class RechargeAlertView : MonoUIInterface
    {
        public UIButton btn_CloseGain;
        public UIButton btn_Buy;
        public UILabel goodsTitleLabel;
        public UILabel goodsDesLabel;
        public UISprite icon_BG;
        public UILabel moneyLabel;
        public UISprite Tu_BG;
        public UILabel moneyCNYLabel;
    }
}
