using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// Loading screen (prefab UI/LoadingMonoView) shown while the next scene loads.
    /// </summary>
    public class LoadingModule : MonoModuleInterface
    {
        private LoadingMonoView _root;

        void Start()
        {
            init();
        }

        protected override bool init()
        {
            if (!base.init())
                return false;

            initWindow("LoadingMonoView");
            _root = view as LoadingMonoView;
            _root.layer = MonoUIInterface.TopLayer;
            _root.LoadingLabel.text = "加载中...";
            return true;
        }
    }
}
