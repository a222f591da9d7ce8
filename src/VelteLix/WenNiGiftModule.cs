/*
 * Sells a pack that unlocks hero 4 with guns 52 and 82 for diamonds, in a top-layer window whose
 * close and buy buttons are wired in init. The instance comes from ModuleManager and is
 * initialised on first access. A buy click goes through buyWenNiGift and buyWenNiGiftLuoji, which
 * either grants the pack through giveWenNiGift or tags GameData.buyTypeGlobal and opens the
 * recharge flow. giveWenNiGift finishes by closing the window the same way closeClick does.
 */
using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// 文妮礼包：用钻石解锁英雄4并送枪52，钻石不够时先去充值，
    /// 付款成功后CommonFunction.afterBuyMoney再回到buyWenNiGift
    /// </summary>
    public class WenNiGiftModule : MonoModuleInterface
    {
        private static WenNiGiftModule _instance = null;
        public static WenNiGiftModule instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = ModuleManager.getModule("WenNiGiftView", true) as WenNiGiftModule;
                    _instance.init();
                }
                return _instance;
            }
        }

        private WenNiGiftView _root;
        private const int heroID = 4;
        private const int gunID = 52;
        /// <summary>
        /// 礼包的钻石价格
        /// </summary>
        int wenNiGiftPrice = 300;

        void Start()
        {
            init();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Clearing the static means the next access to instance fetches and initialises a
            // fresh module instead of returning this destroyed one.
            _instance = null;
        }

        protected override bool init()
        {
            if (!base.init())
                return false;

            initWindow("WenNiGiftView");
            _root = view as WenNiGiftView;
            _root.layer = MonoUIInterface.TopLayer;
            _root.WenNiDesLabel.text = StaticGameScripts.GetSceneScript("GiftName").GetScript("WenNiGiftDes");
            _root.addEvent(_root.btn_CloseWenNi, Events.MOUSE_CLICK, new Dispatcher.Method(closeClick));
            _root.addEvent(_root.btn_BuyWenNi, Events.MOUSE_CLICK, new Dispatcher.Method(buyClick));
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
            buyWenNiGift();
        }

        public void buyWenNiGift()
        {
            // When rechargeTwoAlert() holds, the pack description plus "?" is shown and only OK
            // continues, with showFlag false, since cancel is given null; otherwise the purchase
            // runs at once with showFlag true, which is passed on to buyMoney.
            if (CommonFunction.rechargeTwoAlert())
            {
                AlertModule.instance.confirm(StaticGameScripts.GetSceneScript("GiftName").GetScript("WenNiGiftDes") + "?", new Dispatcher.Method(this.buyWenNiGiftCallBack), null);
            }
            else
            {
                this.buyWenNiGiftLuoji(true);
            }
        }

        private void buyWenNiGiftCallBack(Events evt)
        {
            this.buyWenNiGiftLuoji(false);
        }

        private void buyWenNiGiftLuoji(bool showFlag)
        {
            if (CommonFunction.rechargeTopMoney())
            {
                // The field is not reset, so once raised to GameConstants.maxDiamond the price
                // stays there for this instance's later purchases.
                this.wenNiGiftPrice = GameConstants.maxDiamond;
            }
            // At the default price of 300, a player with 300 diamonds gets the pack, and one with
            // 299 goes to the recharge flow.
            if (PlayerStoreData.Instance.Diamond >= wenNiGiftPrice)
            {
                this.giveWenNiGift();
            }
            else
            {
                GameData.buyTypeGlobal = BuyType.WenNiGift;
                CommonFunction.buyMoney(true, StaticGameScripts.GetSceneScript("GiftName").GetScript("WenNiGift"), StaticGameScripts.GetSceneScript("GiftName").GetScript("WenNiGiftDes"), showFlag);
            }
        }

        void giveWenNiGift()
        {
            Debug.Log("购买文妮礼包成功~");
            PlayerStoreData.Instance.setDiamond(-this.wenNiGiftPrice, PlayerStoreData.ConsumptionType.BuyGiftPackage, "文妮礼包");
            CommonFunction.ShowSuccess(StaticGameScripts.GetSceneScript("Shop").GetScript("BuyPackageSuccess"), true);
            Counter.OnUnlockChar(heroID);
            // charData is indexed by hero id minus one, so hero 4 is entry 3.
            PlayerStoreData.Instance.charData[heroID - 1].isLocked = false;
            PlayerStoreData.Instance.BuyGun(gunID);
            // 同EventHandleFunction.buyHeroCallBack：解锁英雄4时一并给枪82
            PlayerStoreData.Instance.BuyGun(82);
            PlayerStoreData.Instance.selectedCharID = heroID;
            // selectedCharID is changed first, so SelectedChar here is hero 4 and gun 52 is
            // equipped on it.
            PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = gunID;
            FightRankDataManager.Instance.unLockHeroScore(heroID);

            GameObject player = CommonFunction.getMainPlayer(true);
            if (player != null && GlobalPlayerInfo.instance.lastLevelName != string.Empty && GlobalPlayerInfo.instance.lastLevelName != "SelectHero")
            {
                GamePool.despawn(player);
            }
            PlayerStoreData.Instance.SaveData();

            // closeClick ignores its event, so null is passed; it hides the window and restores
            // rotation as a manual close does.
            closeClick(null);
            // 选英雄界面不在时(如主菜单)不用刷新英雄
            if (SelectHeroModule.instance != null)
                SelectHeroModule.instance.initShowHero(PlayerStoreData.Instance.selectedCharID);
        }
    }
}
