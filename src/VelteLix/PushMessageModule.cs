using UnityEngine;
using System.Collections;

namespace VelteLix
{
    /// <summary>
    /// Short message on screen (success or warning), at the top or in the middle; it hides itself
    /// after showTime seconds, and a new message restarts that time.
    /// </summary>
    public class PushMessageModule : MonoModuleInterface
    {
        private static PushMessageModule _instance = null;

        public static PushMessageModule instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = ModuleManager.getModule("PushMessageView", true) as PushMessageModule;
                    _instance.init();
                }
                return _instance;
            }
        }

        private PushMessageView _root;
        private float showTime = 3;

        void Start()
        {
            init();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            _instance = null;
        }

        protected override bool init()
        {
            if (!base.init())
                return false;

            initWindow("PushMessageView");
            _root = view as PushMessageView;
            _root.layer = MonoUIInterface.AlertLayer + 1;
            return true;
        }

        /// <summary>
        /// top puts the message at the top of the screen, success picks the success background;
        /// with showUI false the message is only logged.
        /// </summary>
        public void alert(string msg, bool top, bool success, bool showUI)
        {
            Debug.Log("PushMessage : " + msg);
            if (!showUI)
            {
                return;
            }
            _root.MessageLabel.text = msg;
            _root.MessageBG.spriteName = success ? "bg_success" : "bg_tishi";
            transform.localPosition = new Vector3(0, top ? 300 : 0, transform.localPosition.z);
            show();
            StopCoroutine("DelayHide");
            StartCoroutine("DelayHide");
        }

        private IEnumerator DelayHide()
        {
            yield return new WaitForSeconds(showTime);
            hide();
        }
    }
}
