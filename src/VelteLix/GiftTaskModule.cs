/*
 * Sells a fixed bundle for diamonds. The window is built in init, which is reached either from
 * Start or from the first use of instance. Its buy button runs buyItemSuccess, which either grants
 * the bundle or, when diamonds run short, starts a payment marked as a gift-package purchase.
 * OnDestroy clears the singleton so the next instance access fetches the module again.
 */
using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// 训练营礼包：用钻石买金币和道具，钻石不够时先去充值，
    /// 付款成功后CommonFunction.afterBuyMoney调用buyItemSuccess
    /// </summary>
    public class GiftTaskModule : MonoModuleInterface
    {
        private static GiftTaskModule _instance = null;
        public static GiftTaskModule instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = ModuleManager.getModule("GiftTaskView", true) as GiftTaskModule;
                    // Runs init at once so _root and the button events are set before callers use
                    // the module.
                    _instance.init();
                }
                return _instance;
            }
        }

        private GiftTaskView _root;
        /// <summary>
        /// 礼包的钻石价格和内容
        /// </summary>
        private const int giftPrice = 100;
        private const int giftGold = 20000;
        private const int giftItemID = 2007;
        private const int giftItemNum = 5;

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

            initWindow("GiftTaskView");
            _root = view as GiftTaskView;
            _root.layer = MonoUIInterface.TopLayer;
            _root.GiftDesLabel.text = StaticGameScripts.GetSceneScript("GiftName").GetScript("GiftDes");
            _root.addEvent(_root.btn_CloseGift, Events.MOUSE_CLICK, new Dispatcher.Method(closeClick));
            _root.addEvent(_root.btn_BuyGift, Events.MOUSE_CLICK, new Dispatcher.Method(buyClick));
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
            buyItemSuccess();
        }

        /// <summary>
        /// 钻石够就发礼包，不够就去充值(付款后再回到这里)
        /// </summary>
        public void buyItemSuccess()
        {
            if (PlayerStoreData.Instance.Diamond < giftPrice)
            {
                // Marks the pending payment so the payment callback can route back here;
                // buyItemSuccess then runs again and rechecks the balance.
                GameData.buyTypeGlobal = BuyType.BuyGiftPackage;
                CommonFunction.buyMoney(true, StaticGameScripts.GetSceneScript("GiftName").GetScript("Gift"), StaticGameScripts.GetSceneScript("GiftName").GetScript("GiftDes"));
                return;
            }
            Debug.Log("购买训练营礼包成功~");
            // Example: with 150 diamonds the player ends with 50, plus 20000 gold and 5 of item
            // 2007. With 80 diamonds the branch above sends them to payment and nothing is
            // charged.
            PlayerStoreData.Instance.setDiamond(-giftPrice, PlayerStoreData.ConsumptionType.BuyGiftPackage, "训练营礼包");
            PlayerStoreData.Instance.setGold(giftGold, PlayerStoreData.ConsumptionType.Pay, "训练营礼包");
            PlayerStoreData.Instance.BuyItem(giftItemID, giftItemNum);
            PlayerStoreData.Instance.SaveData();
            CommonFunction.ShowSuccess(StaticGameScripts.GetSceneScript("Shop").GetScript("BuyPackageSuccess"), true);
            // Reuses the close handler, so the window hides and rotation is switched back on just
            // as when the player closes it by hand.
            closeClick(null);
        }
    }
}
