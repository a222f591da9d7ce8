using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// Power ranking window of RankModule: the grid the rows go into and the close button.
    /// </summary>
    public class RankView : NUIInterface
    {
        public GameObject Grid;
        public UIButton CloseButton;
    }
}
