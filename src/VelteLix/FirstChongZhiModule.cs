/*
 * Runs the first top-up gift window. The lazy instance fetches the module, and init places the
 * view on the top layer with the gift description and two click handlers. The buy handler branches
 * on the saved gift state. Close hides the window and turns rotation back on for the global event
 * handler when one exists.
 */
using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// 首充礼包：ShouChongGiftType 0-未充值 1-已充值可领取 2-已领取。
    /// 未充值时点购买先去充值，付款成功后CommonFunction.afterBuyMoney领取(GetShouChongGift)
    /// </summary>
    public class FirstChongZhiModule : MonoModuleInterface
    {
        private static FirstChongZhiModule _instance = null;
        public static FirstChongZhiModule instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = ModuleManager.getModule("FirstChongZhiView", true) as FirstChongZhiModule;
                    // init can also run from Start; when base.init returns false, setup is
                    // skipped.
                    _instance.init();
                }
                return _instance;
            }
        }

        private FirstChongZhiView _root;

        void Start()
        {
            init();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Clearing the static lets a later access fetch a new module.
            _instance = null;
        }

        protected override bool init()
        {
            if (!base.init())
                return false;

            initWindow("FirstChongZhiView");
            _root = view as FirstChongZhiView;
            _root.layer = MonoUIInterface.TopLayer;
            _root.ShouChongDesLabel.text = StaticGameScripts.GetSceneScript("GiftName").GetScript("RechageGiftDes");
            _root.addEvent(_root.btn_CloseShouChong, Events.MOUSE_CLICK, new Dispatcher.Method(closeClick));
            _root.addEvent(_root.btn_GetShouChong, Events.MOUSE_CLICK, new Dispatcher.Method(buyClick));
            return true;
        }

        private void closeClick(Events evt)
        {
            hide();
            if (GameData.eventHandleFunction != null)
                GameData.eventHandleFunction.SetActiveRotate(true);
        }

        private void buyClick(Events evt)
        {
            switch (PlayerStoreData.Instance.ShouChongGiftType)
            {
                case 0:
                    // The purchase purpose is stored globally before paying, so the post-payment
                    // handler knows to grant this gift.
                    GameData.buyTypeGlobal = BuyType.ShouChongGift;
                    CommonFunction.buyMoney(true, StaticGameScripts.GetSceneScript("GiftName").GetScript("RechageGift"), StaticGameScripts.GetSceneScript("GiftName").GetScript("RechageGiftDes"));
                    break;
                case 1:
                    // State 1 means already paid, so the gift is granted directly and the window
                    // closes.
                    CommonFunction.GetShouChongGift();
                    closeClick(null);
                    break;
                // Any other value, including 2 or an unexpected number, only closes the window.
                default:
                    closeClick(null);
                    break;
            }
        }
    }
}
