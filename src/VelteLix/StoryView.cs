using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// Intro story screen: the close button, the company logo page and the story page.
    /// </summary>
    public class StoryView : MonoUIInterface
    {
        public UIButton CloseButton;
        public GameObject CompanyContainer;
        public GameObject StoryContainer;
    }
}
