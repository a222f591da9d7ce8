/*
 * Shows a purchase prompt for a gold or diamond commodity and starts the purchase when Buy is
 * pressed. A set method should run before show: it stores the commodity index and currency that
 * buyClick later hands to BattleConversionModule, and it fills the labels. Without one, Buy uses
 * the last stored values, which start as index 0 and diamonds. setRechargeInfo and showModelTwo
 * show the currency icon and amount, while showModelOne shows a goods name and description
 * instead. setGoodsInfo picks between the last two.
 */
using UnityEngine;
namespace VelteLix
{
    public class RechargeAlertModule : MonoModuleInterface
    {
        Events _event;
        RechargeAlertView _root;
        GlobalPlayerInfo playerInfo;
        private string _weaponName = string.Empty;
        bool isSuccess;
        int finishTime;
        MapData mapData;
        int monsterKills;
        int displayStar;
        public bool isShowView = false;
        private bool finishEnter = false;
        bool rechargeDiamond = true;
        int rechargeIndex = 0;
        private BattleSceneManager sceneManager;
        /// <summary>
        /// Cached lookup of the BattleSceneManager object by name. Outside a battle it stays null
        /// and is searched for again on each access.
        /// </summary>
        private BattleSceneManager SceneManager
        {
            get
            {
                if (sceneManager == null && GameObject.Find("BattleSceneManager") != null)
                {
                    sceneManager = GameObject.Find("BattleSceneManager").GetComponent<BattleSceneManager>();
                }
                return sceneManager;
            }
        }
        private static RechargeAlertModule _instance = null;

        public static RechargeAlertModule instance
        {
            get
            {
                // Created through ModuleManager and initialised on first access. OnDestroy clears
                // it, so the next access builds a fresh module.
                if (_instance == null)
                {
                    _instance = ModuleManager.getModule("RechargeAlertView", true) as RechargeAlertModule;
                    _instance.init();
                }
                return _instance;
            }
        }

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

            initWindow("RechargeAlertView");
            _root = view as RechargeAlertView;
            _root.layer = MonoUIInterface.AlertLayer;

            _root.addEvent(_root.btn_CloseGain, Events.MOUSE_CLICK, closeClick);
            _root.addEvent(_root.btn_Buy, Events.MOUSE_CLICK, buyClick);

            monoInit();
            return true;
        }


        private void monoInit()
        {

        }


        void buyClick(Events evt)
        {
            // Uses the index and currency stored by the last set call, and closes the prompt
            // straight after the call returns.
            BattleConversionModule.instance.OnAttemptBuyDiamond(rechargeIndex, rechargeDiamond);
            hide();
        }

        void closeClick(Events evt)
        {

            // Calls PauseGame(false, 0f) only when a battle scene manager exists; outside battle,
            // closing just hides the prompt.
            if (SceneManager != null)
            {
                SceneManager.PauseGame(false, 0f);
            }
            hide();
        }

        public override void show()
        {
            base.show();
        }
        public void setRechargeInfo(int commodityIndex, bool buyDiam)
        {
            GameObjectUtil.hide(_root.goodsTitleLabel.gameObject);
            GameObjectUtil.hide(_root.goodsDesLabel.gameObject);
            GameObjectUtil.show(_root.icon_BG.gameObject);
            GameObjectUtil.show(_root.moneyLabel.gameObject);

            // Sprite names are numbered from 1, so commodityIndex 0 maps to "bg_gold1" or
            // "bg_stone1".
            int _need_sprite = commodityIndex + 1;
            rechargeIndex = commodityIndex;
            rechargeDiamond = buyDiam;
            _root.Tu_BG.spriteName = "rechargeAlert";

            // This layout fills only the price placeholder [1], taking the value from
            // CommodityMoneyCh.
            string _formatDes = StaticGameScripts.GetSceneScript("GiftName").GetScript("buyMoneyDes");
            _formatDes = _formatDes.Replace("[1]", CsConst.CommodityMoneyCh[commodityIndex].ToString());
            _root.moneyCNYLabel.text = _formatDes;

            // The same index reads CommodityGoldNum when buyDiam is false and CommodityDiamondNum
            // when it is true, with the matching currency name appended.
            if (!buyDiam)
            {
                _root.moneyLabel.text = CsConst.CommodityGoldNum[commodityIndex] + StaticGameScripts.GetSceneScript("MainMenu").GetScript("goldName");
                _root.icon_BG.spriteName = "bg_gold" + _need_sprite.ToString();
            }
            else
            {
                _root.moneyLabel.text = CsConst.CommodityDiamondNum[commodityIndex] + StaticGameScripts.GetSceneScript("MainMenu").GetScript("diamondName");
                _root.icon_BG.spriteName = "bg_stone" + _need_sprite.ToString();
            }
        }

        public void setGoodsInfo(int commodityIndex, bool buyDiam,string goodsName,string goodsDesc,bool showFlag)
        {
            // A true showFlag gives the named-goods layout, and false gives the icon-and-amount
            // layout.
            if (showFlag)
            {
                showModelOne(commodityIndex, buyDiam, goodsName, goodsDesc);
            }
            else
            {
                showModelTwo(commodityIndex, buyDiam);
            }
        }

        private void showModelOne(int commodityIndex, bool buyDiam, string goodsName, string goodsDesc)
        {
            GameObjectUtil.show(_root.goodsTitleLabel.gameObject);
            GameObjectUtil.show(_root.goodsDesLabel.gameObject);
            GameObjectUtil.hide(_root.icon_BG.gameObject);
            GameObjectUtil.hide(_root.moneyLabel.gameObject);

            rechargeIndex = commodityIndex;
            rechargeDiamond = buyDiam;
            _root.Tu_BG.spriteName = "buyGoodsAlert";
            // The currency name defaults to diamonds and is swapped for gold when buyDiam is
            // false.
            string _moneyTypeName = StaticGameScripts.GetSceneScript("MainMenu").GetScript("diamondName");
            string _moneyCount = string.Empty;
            if (!buyDiam)
            {
                _moneyTypeName = StaticGameScripts.GetSceneScript("MainMenu").GetScript("goldName");
                _moneyCount = CsConst.CommodityGoldNum[commodityIndex] + StaticGameScripts.GetSceneScript("MainMenu").GetScript("goldName");
            }
            else
            {
                _moneyCount = CsConst.CommodityDiamondNum[commodityIndex] + StaticGameScripts.GetSceneScript("MainMenu").GetScript("diamondName");
            }
            // buyGoodsDes takes three placeholders: [1] is the currency name, [2] the price from
            // CommodityMoneyCh, and [3] the amount followed by the currency name. For example,
            // with buyDiam false and index 2, [3] becomes CommodityGoldNum[2] plus the gold name.
            string _formatDes = StaticGameScripts.GetSceneScript("GiftName").GetScript("buyGoodsDes");
			
			_formatDes = _formatDes.Replace("[1]", _moneyTypeName);
            _formatDes = _formatDes.Replace("[2]", CsConst.CommodityMoneyCh[commodityIndex].ToString());
            _formatDes = _formatDes.Replace("[3]", _moneyCount);
            
			
			_root.moneyCNYLabel.text = _formatDes;
            _root.goodsTitleLabel.text = goodsName;
            _root.goodsDesLabel.text = goodsDesc;
        }

        /// <summary>
        /// Uses the same icon-and-amount layout as setRechargeInfo, but the price line uses the
        /// three-placeholder buyGoodsDes text instead of buyMoneyDes.
        /// </summary>
        private void showModelTwo(int commodityIndex, bool buyDiam)
        {
            GameObjectUtil.hide(_root.goodsTitleLabel.gameObject);
            GameObjectUtil.hide(_root.goodsDesLabel.gameObject);
            GameObjectUtil.show(_root.icon_BG.gameObject);
            GameObjectUtil.show(_root.moneyLabel.gameObject);

            int _need_sprite = commodityIndex + 1;
            rechargeIndex = commodityIndex;
            rechargeDiamond = buyDiam;
            _root.Tu_BG.spriteName = "rechargeAlert";

            string _moneyTypeName = StaticGameScripts.GetSceneScript("MainMenu").GetScript("diamondName");
            string _moneyCount = string.Empty;
            if (!buyDiam)
            {
                _moneyTypeName = StaticGameScripts.GetSceneScript("MainMenu").GetScript("goldName");
                _moneyCount = CsConst.CommodityGoldNum[commodityIndex] + StaticGameScripts.GetSceneScript("MainMenu").GetScript("goldName");
            }
            else
            {
                _moneyCount = CsConst.CommodityDiamondNum[commodityIndex] + StaticGameScripts.GetSceneScript("MainMenu").GetScript("diamondName");
            }
            string _formatDes = StaticGameScripts.GetSceneScript("GiftName").GetScript("buyGoodsDes");
            _formatDes = _formatDes.Replace("[1]", _moneyTypeName);
            _formatDes = _formatDes.Replace("[2]", CsConst.CommodityMoneyCh[commodityIndex].ToString());
            _formatDes = _formatDes.Replace("[3]", _moneyCount);
            _root.moneyCNYLabel.text = _formatDes;

            if (!buyDiam)
            {
                _root.moneyLabel.text = CsConst.CommodityGoldNum[commodityIndex] + StaticGameScripts.GetSceneScript("MainMenu").GetScript("goldName");
                _root.icon_BG.spriteName = "bg_gold" + _need_sprite.ToString();
            }
            else
            {
                _root.moneyLabel.text = CsConst.CommodityDiamondNum[commodityIndex] + StaticGameScripts.GetSceneScript("MainMenu").GetScript("diamondName");
                _root.icon_BG.spriteName = "bg_stone" + _need_sprite.ToString();
            }
        }

        public override void hide()
        {
            base.hide(); 
        }
    }

}
