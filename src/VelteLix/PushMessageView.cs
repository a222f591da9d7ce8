using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// Message bar of PushMessageModule: its background and the text.
    /// </summary>
    public class PushMessageView : MonoUIInterface
    {
        public UISprite MessageBG;
        public UILabel MessageLabel;
    }
}
