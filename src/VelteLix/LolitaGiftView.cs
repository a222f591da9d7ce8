using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// Bundle shop: one button per gift bundle and the heroine bundle buy button.
    /// </summary>
    public class LolitaGiftView : MonoUIInterface
    {
        public UILabel RechageGiftLabel;
        public UILabel WenNiGiftLabel;
        public UILabel SlayerGiftLabel;
        public UILabel LolitaGiftLabel;
        public UILabel GiftLabel;
        public UILabel Label;
        public UILabel BuyLolitaLabel;
        public UIButton btn_CloseGain;
        public UIButton btn_BuyLolita;
        public UIButton Gift;
        public UIButton RechageGift;
        public UIButton SlayerGift;
        public UIButton WenNiGift;
        public UIButton LolitaGift;
    }
}
