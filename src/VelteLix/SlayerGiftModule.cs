/*
 * Gift pack window that, for a diamond price, unlocks hero 3, grants gun 31, selects both and
 * saves. instance lazily creates the SlayerGiftView module and runs init, which binds the view,
 * sets its text and wires the two buttons. buySlayerGift may ask for confirmation first.
 * buySlayerGiftLuoji then either pays from diamonds or sets BuyType.SlayerGift and opens the
 * recharge flow. Closing hides the window and the render texture role, and re-enables rotation
 * when an event handler exists.
 */
using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// 杀手礼包：用钻石解锁英雄3并送枪31，钻石不够时先去充值，
    /// 付款成功后CommonFunction.afterBuyMoney再回到buySlayerGift
    /// </summary>
    public class SlayerGiftModule : MonoModuleInterface
    {
        private static SlayerGiftModule _instance = null;
        public static SlayerGiftModule instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = ModuleManager.getModule("SlayerGiftView", true) as SlayerGiftModule;
                    // init is guarded by the base flag, so the later call from Start does nothing.
                    _instance.init();
                }
                return _instance;
            }
        }

        private SlayerGiftView _root;
        /// <summary>
        /// Hero ids start at 1, so charData is read at heroID - 1.
        /// </summary>
        private const int heroID = 3;
        private const int gunID = 31;
        /// <summary>
        /// 礼包的钻石价格
        /// </summary>
        int slayerGiftPrice = 200;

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

            initWindow("SlayerGiftView");
            _root = view as SlayerGiftView;
            _root.layer = MonoUIInterface.TopLayer;
            _root.SlayerDesLabel.text = StaticGameScripts.GetSceneScript("GiftName").GetScript("SlayerGiftDes");
            _root.addEvent(_root.btn_CloseSlayer, Events.MOUSE_CLICK, new Dispatcher.Method(closeClick));
            _root.addEvent(_root.btn_BuySlayer, Events.MOUSE_CLICK, new Dispatcher.Method(buyClick));
            return true;
        }

        private void closeClick(Events evt)
        {
            hide();
            CommonFunction.HideRenderTextureRole();
            if (GameData.eventHandleFunction != null)
                GameData.eventHandleFunction.SetActiveRotate(true);
        }

        private void buyClick(Events evt)
        {
            buySlayerGift();
        }

        public void buySlayerGift()
        {
            // When rechargeTwoAlert is true the player confirms first, and the recharge prompt
            // then gets showFlag false. Otherwise the purchase goes straight through with showFlag
            // true.
            if (CommonFunction.rechargeTwoAlert())
            {
                AlertModule.instance.confirm(StaticGameScripts.GetSceneScript("GiftName").GetScript("SlayerGiftDes") + "?", new Dispatcher.Method(this.buySlayerGiftCallBack), null);
            }
            else
            {
                this.buySlayerGiftLuoji(true);
            }
        }

        private void buySlayerGiftCallBack(Events evt)
        {
            this.buySlayerGiftLuoji(false);
        }

        private void buySlayerGiftLuoji(bool showFlag)
        {
            if (CommonFunction.rechargeTopMoney())
            {
                // The price is replaced by GameConstants.maxDiamond on this instance and keeps
                // that value for later purchases.
                this.slayerGiftPrice = GameConstants.maxDiamond;
            }
            // Example: 250 diamonds against a price of 200 pays directly, while 150 goes to
            // buyMoney instead.
            if (PlayerStoreData.Instance.Diamond >= slayerGiftPrice)
            {
                this.giveSlayerGift();
            }
            else
            {
                // Records which purchase to resume after the recharge.
                GameData.buyTypeGlobal = BuyType.SlayerGift;
                CommonFunction.buyMoney(true, StaticGameScripts.GetSceneScript("GiftName").GetScript("SlayerGift"), StaticGameScripts.GetSceneScript("GiftName").GetScript("SlayerGiftDes"), showFlag);
            }
        }

        void giveSlayerGift()
        {
            Debug.Log("购买杀手礼包成功~");
            // A negative amount deducts the same price that was compared above.
            PlayerStoreData.Instance.setDiamond(-this.slayerGiftPrice, PlayerStoreData.ConsumptionType.BuyGiftPackage, "杀手礼包");
            CommonFunction.ShowSuccess(StaticGameScripts.GetSceneScript("Shop").GetScript("BuyPackageSuccess"), true);
            Counter.OnUnlockChar(heroID);
            PlayerStoreData.Instance.charData[heroID - 1].isLocked = false;
            PlayerStoreData.Instance.BuyGun(gunID);
            PlayerStoreData.Instance.selectedCharID = heroID;
            PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = gunID;
            FightRankDataManager.Instance.unLockHeroScore(heroID);

            GameObject player = CommonFunction.getMainPlayer(true);
            // The old player is returned to the pool only outside SelectHero and with a known last
            // level. On the selection screen it is left for initShowHero below to replace.
            if (player != null && GlobalPlayerInfo.instance.lastLevelName != string.Empty && GlobalPlayerInfo.instance.lastLevelName != "SelectHero")
            {
                GamePool.despawn(player);
            }
            // Saved after all changes and before the window closes.
            PlayerStoreData.Instance.SaveData();

            // Reuses the close path with a null event; closeClick ignores its argument.
            closeClick(null);
            // 选英雄界面不在时(如主菜单)不用刷新英雄
            if (SelectHeroModule.instance != null)
                SelectHeroModule.instance.initShowHero(PlayerStoreData.Instance.selectedCharID);
        }
    }
}
