using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// Loading screen of LoadingModule: the loading text.
    /// </summary>
    public class LoadingMonoView : MonoUIInterface
    {
        public UILabel LoadingLabel;
    }
}
