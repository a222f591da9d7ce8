/*
 * Drives the single shared dialog. The lazy instance fetches the module, and init sets up the
 * AlertView with localized button texts from the Setting scene and wires both buttons. confirm and
 * alert store that call's callbacks, set the message and show the dialog. A click goes through
 * answer, which hides the dialog, clears the callbacks, runs the chosen one and then notifies the
 * listeners on the private dispatcher. Only one set of callbacks exists, so a second confirm
 * before a click replaces the first one's callbacks.
 */
using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// Confirm dialog: confirm shows a question with yes and no, alert a message with one button.
    /// A click hides it, calls the method given for that button and dispatches ALERT_EVENT whose
    /// data holds "button" = "Y" or "N" to the listeners.
    /// </summary>
    public class AlertModule : MonoModuleInterface
    {
        private static AlertModule _instance = null;

        public static AlertModule instance
        {
            get
            {
                if (_instance == null)
                {
                    // init can run both here and from Start; when base.init returns false, the
                    // early return skips the setup.
                    _instance = ModuleManager.getModule("AlertView", true) as AlertModule;
                    _instance.init();
                }
                return _instance;
            }
        }

        private AlertView _root;
        private EventDispatcher _dispatcher = new EventDispatcher();
        private Dispatcher.Method _yesMethod;
        private Dispatcher.Method _noMethod;

        void Start()
        {
            init();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Clearing the static lets the next access fetch a new module after this one is
            // destroyed.
            _instance = null;
        }

        protected override bool init()
        {
            if (!base.init())
                return false;

            initWindow("AlertView");
            _root = view as AlertView;
            _root.layer = MonoUIInterface.AlertLayer;

            _root.addEvent(_root.btnYes, Events.MOUSE_CLICK, yesClick);
            _root.addEvent(_root.btnNo, Events.MOUSE_CLICK, noClick);
            _root.YesLabel.text = StaticGameScripts.GetSceneScript("Setting").GetScript("Yes");
            _root.NoLabel.text = StaticGameScripts.GetSceneScript("Setting").GetScript("No");
            return true;
        }

        //确认框：yes/no 为点击后的回调，可为 null
        public void confirm(string text, Dispatcher.Method yes, Dispatcher.Method no)
        {
            _yesMethod = yes;
            _noMethod = no;
            _root.MessageLabel.text = text;
            _root.btnNo.gameObject.SetActive(true);
            show();
        }

        //提示框：只有一个确定按钮
        public void alert(string text)
        {
            _yesMethod = null;
            _noMethod = null;
            _root.MessageLabel.text = text;
            // The No button is hidden here and shown again by confirm, because both methods share
            // one view.
            _root.btnNo.gameObject.SetActive(false);
            show();
        }

        public void addEventListener(string type, Dispatcher.Method method)
        {
            _dispatcher.addEventListener(type, method);
        }

        public void removeEventListener(string type, Dispatcher.Method method)
        {
            _dispatcher.removeEventListener(type, method);
        }

        private void yesClick(Events evt)
        {
            answer("Y", _yesMethod);
        }

        private void noClick(Events evt)
        {
            answer("N", _noMethod);
        }

        private void answer(string button, Dispatcher.Method method)
        {
            Debug.Log("AlertModule click : " + button);
            hide();
            // The callbacks are cleared before the call, so a callback that opens a new confirm
            // keeps the new callbacks it just stored.
            _yesMethod = null;
            _noMethod = null;
            Events alertEvt = new Events(Events.ALERT_EVENT);
            alertEvt.data.put("button", button);
            if (method != null)
            {
                method(alertEvt);
            }
            // Listeners are notified after the button's own callback, whether or not one was
            // given.
            _dispatcher.dispatchEvent(alertEvt);
        }
    }
}
