using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// Task notice pop-up: a progress line, or a finished task with its icon and reward.
    /// </summary>
    public class NotifyView : MonoUIInterface
    {
        public UILabel MoneyCount;
        public UILabel Title;
        public UILabel Info;
        public GameObject FinishNotifyContainer;
        public GameObject NotityDataContainer;
        public UILabel FinishInfo;
        public UISprite MoneyIcon;
        public UITexture TaskIcon;
    }
}
