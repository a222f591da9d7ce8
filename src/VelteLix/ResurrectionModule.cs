/*
 * Runs the revive dialog after a player dies. resurrection stores the dead player's statistics and
 * shows the diamond price. The Revive button either pays diamonds and revives, or opens the money
 * purchase panel. Close leaves the level or ends an endless run. resurrection must run before
 * Revive is pressed, because bornLuoji reads the playerStatistics it sets. bornAgainHandle
 * performs the actual revival and hides the dialog.
 */
using UnityEngine;

namespace VelteLix
{
    public class ResurrectionModule : MonoModuleInterface
    {
        Events _event;
        ResurrectionView _root;
        GlobalPlayerInfo playerInfo;
        private PlayerController _characterController;
        /// <summary>
        /// Reset to GameData.bornCountDownTime each time a main player is revived.
        /// </summary>
        int countDownTime = GameData.bornCountDownTime;
        PlayerBattleStatistics playerStatistics;
        /// <summary>
        /// Set when the player lacked diamonds and was sent to the purchase panel; resetBornZhiFu
        /// clears it.
        /// </summary>
        bool bornZhiFu = false;
        /// <summary>
        /// Extra diamonds added to the displayed price; bornLuoji raises it by 20 on each attempt.
        /// </summary>
        int diamondsNum = 0;
        bool isEndless = false;
        private BattleSceneManager sceneManager;

        private static ResurrectionModule _instance = null;

        public static ResurrectionModule instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = ModuleManager.getModule("ResurrectionView", true) as ResurrectionModule;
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

            initWindow("ResurrectionView");
            _root = view as ResurrectionView;
            _root.layer = MonoUIInterface.MiddleLayer;

            _root.addEvent(_root.btn_Close, Events.MOUSE_CLICK, closeClick);
            _root.addEvent(_root.btn_Resurrection, Events.MOUSE_CLICK, resurrectionPlayer);
            _root.LabSure.text = StaticGameScripts.GetSceneScript("Balance").GetScript("Again");


            return true;
        }

        private BattleSceneManager SceneManager
        {
            get
            {
                // Unity's object test also treats a destroyed manager as missing, so the reference
                // is fetched again from SceneTalkManager.
                if (!sceneManager)
                {
                    sceneManager = SceneTalkManager.instance.battleSceneManager;
                }
                return sceneManager;
            }
        }

        void closeClick(Events evt)
        {
            hide();
            // Flags the recommended-gun pop-up when the player neither owns that gun nor has it
            // equipped.
            if (PlayerStoreData.Instance.GetGun(GameData.tuijianGunId) == null
                && PlayerStoreData.Instance.SelectedChar.outfit.currentGunID != GameData.tuijianGunId)
            {
                GameData.recommendGunPop = true;
            }

            // On a normal level this module is disabled, the battle scene exits and SelectLevel
            // loads; an endless run is ended in place instead.
            if (!isEndless)
            {
                enabled = false;

                if (SceneTalkManager.instance.battleSceneManager)
                {
                    SceneTalkManager.instance.battleSceneManager.OnExitBattleScene(false);
                }

                SceneTools.LoadLevel("SelectLevel");
            }
            else
            {                
                this.SceneManager.OnEndEndlessChallenge();
            }
        }

        /// <summary>
        /// Resurrections the player.
        /// </summary>
        /// <param name="evt">Evt.</param>
        public void resurrectionPlayer(Events evt)
        {
            GuideManager.Instance.OnResurrection();

            Debug.Log("开始复活~:" + GameData.isGuid);

            // When rechargeTwoAlert is true, the player first confirms a prompt showing the price,
            // and that path reaches bornLuoji with showFlag false. Otherwise it goes straight
            // there with true.
            if (CommonFunction.rechargeTwoAlert())
            {
                string desc = StaticGameScripts.GetSceneScript("GiftName").GetScript("bornDesc");
                desc = desc.Replace("[1]", playerStatistics.ResurrectionDiamond + string.Empty);
                AlertModule.instance.confirm(desc + "?", bornCallBack, null);
            }
            else
            {
                bornLuoji(true);
            }
        }

        /// <summary>
        /// 复活回调
        /// </summary>
        /// <param name="evt"></param>
        void bornCallBack(Events evt)
        {
            bornLuoji(false);
        }


        /// <summary>
        /// 复活逻辑
        /// </summary>
        void bornLuoji(bool showFlag)
        {
            // The charge is never below BASE_RESURRECTION_COST. If that base were 10, a
            // ResurrectionDiamond of 6 would cost 10 and one of 15 would cost 15.
            int cost = Mathf.Max(CsConst.BASE_RESURRECTION_COST, playerStatistics.ResurrectionDiamond);
            // With too few diamonds nothing is spent: the global buy type is set to Born, the
            // purchase panel opens and the player stays dead.
            if (cost > PlayerStoreData.Instance.Diamond)
            {
                bornZhiFu = true;
                GameData.buyTypeGlobal = BuyType.Born;
                CommonFunction.showMoneyPurchasePanel(true, StaticGameScripts.GetSceneScript("GiftName").GetScript("bornAgain"), StaticGameScripts.GetSceneScript("GiftName").GetScript("bornAgainDes"), showFlag);
            }
            else
            {
                PlayerStoreData.Instance.setDiamond(-cost, PlayerStoreData.ConsumptionType.Born, "复活");
                bornAgainHandle();
            }
            // Saves in both branches, whether or not diamonds were spent.
            PlayerStoreData.Instance.SaveData();
            GuideManager.Instance.OnResurrection();

            // This runs in both branches, so an attempt without enough diamonds also raises the
            // price shown at the next death.
            diamondsNum = diamondsNum + 20;
        }

        public void bornAgainHandle()
        {
            enabled = false;            
            if (SceneTalkManager.instance.battleSceneManager)
            {
                SceneTalkManager.instance.battleSceneManager.OnPlayerRebirth();
            }
            PlayerController _player;
            System.Collections.Generic.List<PlayerController> dps = CommonFunction.getDeadPlayer();
            // Only main players are revived; null entries and non-main players are skipped.
            if (dps != null && dps.Count > 0)
            {
                for (int i = 0; i < dps.Count; i++)
                {
                    _player = dps[i];
                    if (_player == null)
                    {
                        continue;
                    }
                    if (!_player.isMain)
                    {
                        continue;
                    }
                    countDownTime = GameData.bornCountDownTime;
                    Debug.Log("deathPlayer reBirth : " + _player.name);
                    _player.OnTryResurrection();
                }
            }
            hide();

            GameData.battleSceneManager.createOverBornBuff();
        }

        public void resetBornZhiFu()
        {
            bornZhiFu = false;
        }

        public override void show()
        {
            // While the battle-finish screen is up, the dialog is hidden at once instead of being
            // shown.
            if (BattleFinishMonoModule.instance.isShow)
            {
                immediatelyHide();
                return;
            }

            base.show();
            Debug.Log("show rebirth");
        }

        public override void hide()
        {
            base.hide();
        }
        public void resurrection(GameObject go = null)
        {
            if (BattleFinishMonoModule.instance.isShow)
                return;

            MapData  mapData = StaticGameData.GetMapData(CommonFunction.currentMapID);
            // Endless runs keep diamondsNum across deaths. Any other map type resets it to 0, so
            // the shown price starts again from ResurrectionDiamond.
            if (mapData.MapType == GamePlayMode.Endless)
            {
                isEndless = true;
            }
            else
            {
                isEndless = false;
                diamondsNum = 0;
            }
            show();
            // go must carry a PlayerController with a PlayerBattleStatistics beside it; those
            // statistics also set the cost in bornLuoji.
            characterController = go.GetComponent<PlayerController>();
            playerStatistics = characterController.GetComponent<PlayerBattleStatistics>();
            showDiamond(playerStatistics.ResurrectionDiamond);

            GuideManager.Instance.OnPlayerDeath();
        }
        public void showDiamond(int DiaNum)
        {
            string onlyNeedText = StaticGameScripts.GetSceneScript("Shop").GetScript("onlyneed");
            // The displayed price is ResurrectionDiamond plus diamondsNum; for example, 10 + 40 =
            // 50 after two endless attempts.
            _root.Lab_Str.text = onlyNeedText + (DiaNum + diamondsNum);
        }
        public PlayerController characterController
        {
            get
            {
                return _characterController;
            }
            set
            {
                _characterController = value;
            }
        }
    }

}
