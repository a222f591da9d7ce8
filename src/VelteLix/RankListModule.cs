/*
 * Drives a three-tab ranking window: a weekly score list, a fight-rank list, and a gift tab whose
 * claim button sends a request over GameData.socket. The module is a singleton fetched through
 * ModuleManager. init binds the RankingListView, and monoInit selects the score tab, wires the
 * five buttons and fills the static labels from the RankingPanel script table. InitRankingItem and
 * giveRankGift are public entry points that take server data, while show rebuilds the fight list
 * from FightRankDataManager before base.show runs. The tab handlers swap button sprites and which
 * of the three content objects is active, and closing also re-enables hero rotation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VelteLix;
using Dispatcher = com.obvevex.utils.Dispatcher;

namespace VelteLix
{
    public class RankListModule : MonoModuleInterface
    {

        private Events _event;
        private RankingListView _root;
        private GlobalPlayerInfo playerInfo;

        /// <summary>
        /// Tab content roots. monoInit and each of the three tab handlers activate exactly one of
        /// them and deactivate the other two.
        /// </summary>
        public GameObject RankGiftView, RankView, FightRankView;
        /// <summary>
        /// Set by InitRankingItem and true only when the server reported isGetGift as "N". When it
        /// is false, btnRankGiftClick hides the claim button, and no code in this class activates
        /// that button again.
        /// </summary>
        bool isGetRandGift;
        private static RankListModule _instance = null;

        /// <summary>
        /// Fetches the module from ModuleManager by view name on first access and runs init on it.
        /// OnDestroy clears the static field, so the next access fetches the module again.
        /// </summary>
        public static RankListModule instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = ModuleManager.getModule("RankingListView", true) as RankListModule;
                    _instance.init();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Unity also calls init on Start, so init can be reached both from the instance getter and
        /// from here. The result of base.init decides whether the setup below runs.
        /// </summary>
        void Start()
        {
            init();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            _instance = null;
        }

        /// <summary>
        /// Returns false without touching the view when base.init returns false. Otherwise it binds
        /// the window, casts it to RankingListView (the cast throws if the view is another type),
        /// puts it on the middle layer and runs monoInit.
        /// </summary>
        protected override bool init()
        {
            if (!base.init())
            {
                return false;
            }

            initWindow("RankingListView");
            _root = (RankingListView)view;
            _root.layer = MonoUIInterface.MiddleLayer;

            monoInit();
            UnityEngine.Debug.Log("RankListModule start");
            return true;
        }

        /// <summary>
        /// Opens on the score tab: its button gets the "Up" sprite and only RankView is active. It
        /// then attaches the click handlers and fills every static label from the RankingPanel
        /// table. The fight tab reuses the Rank, Player and Points keys.
        /// </summary>
        private void monoInit()
        {
            CommonFunction.ChangeButtonStatus(_root.btnRank, "selectCard_newUp");
            CommonFunction.ChangeButtonStatus(_root.btnRankGift, "selectCard_new");
            CommonFunction.ChangeButtonStatus(_root.btnFightRank, "selectCard_new");
            RankView.SetActive(true);
            RankGiftView.SetActive(false);
            FightRankView.SetActive(false);

            _root.addEvent(_root.btnClose, Events.MOUSE_CLICK, closeClick);
            _root.addEvent(_root.btnRankGift, Events.MOUSE_CLICK, btnRankGiftClick);
            _root.addEvent(_root.btnRank, Events.MOUSE_CLICK, btnRankClick);
            _root.addEvent(_root.btnFightRank, Events.MOUSE_CLICK, btnFightRankClick);
            _root.addEvent(_root.btnGift, Events.MOUSE_CLICK, getRankGiftToServer);

            _root.btnRankLabel.text = StaticGameScripts.GetSceneScript("RankingPanel").GetScript("Title");
            _root.btnRankGiftLabel.text = StaticGameScripts.GetSceneScript("RankingPanel").GetScript("TitleGift");
            _root.btnFightRankLabel.text = StaticGameScripts.GetSceneScript("RankingPanel").GetScript("TitleFightRank");
            _root.RankingList_Info.text = StaticGameScripts.GetSceneScript("RankingPanel").GetScript("RankingInfo");
            _root.Lab_Panking.text = StaticGameScripts.GetSceneScript("RankingPanel").GetScript("Rank");
            _root.Lab_Player.text = StaticGameScripts.GetSceneScript("RankingPanel").GetScript("Player");
            _root.Lab_Score.text = StaticGameScripts.GetSceneScript("RankingPanel").GetScript("Score");
            _root.Lab_Points.text = StaticGameScripts.GetSceneScript("RankingPanel").GetScript("Points");
            _root.Lab_MyPanking.text = StaticGameScripts.GetSceneScript("RankingPanel").GetScript("MyRank");
            _root.Lab_ThisWeek.text = StaticGameScripts.GetSceneScript("RankingPanel").GetScript("Week");
            _root.Lab_Highest.text = StaticGameScripts.GetSceneScript("RankingPanel").GetScript("Highest");

            _root.Lab_Panking_Fight.text = StaticGameScripts.GetSceneScript("RankingPanel").GetScript("Rank");
            _root.Lab_Player_Fight.text = StaticGameScripts.GetSceneScript("RankingPanel").GetScript("Player");
            _root.Lab_Score_Fight.text = StaticGameScripts.GetSceneScript("RankingPanel").GetScript("Points");

            _root.descOneLable.text = StaticGameScripts.GetSceneScript("RankingPanel").GetScript("descOne");
            _root.descTwoLable.text = StaticGameScripts.GetSceneScript("RankingPanel").GetScript("descTwo");
            _root.rankLableDesc.text = StaticGameScripts.GetSceneScript("RankingPanel").GetScript("rankLableDesc");
            _root.diamondLableDesc.text = StaticGameScripts.GetSceneScript("RankingPanel").GetScript("diamondLableDesc");
            _root.BtnGiftLabel.text = StaticGameScripts.GetSceneScript("RankingPanel").GetScript("BtnGiftLabel");
        }

        #region  榜单页
        /// <summary>
        /// Rebuilds the score list from server rows. score and rank go straight into the "this
        /// week" and "my rank" labels, with rank "N" shown as unranked, and isGetGift "N" arms the
        /// gift button. Each row's diamond reward is read from StaticGameData.RankGiftDatas at that
        /// row's position, so the table needs at least as many entries as there are non-null rows.
        /// </summary>
        public void InitRankingItem(List<ScoreRankBean> datas, string score, string rank, string isGetGift)
        {
            Transform RankingListGrid = _root.UIGridRankItem.transform;
            if (RankingListGrid == null)
            {
                UnityEngine.Debug.Log("InitRankingItem UIGridRankItem is null, name:" + gameObject.name);
                return;
            }

            // DestroyImmediate removes each child at once, so childCount drops on every pass and
            // the loop ends. A deferred Destroy would leave childCount unchanged within this loop.
            while (RankingListGrid.childCount > 0)
            {
                DestroyImmediate(RankingListGrid.GetChild(0).gameObject);
            }

            ItemDisplayOrHide disOrHide = _root.UIGridRankItem.GetComponent<ItemDisplayOrHide>();
            // The visibility helper gets a fresh list, and each new row is added to it below.
            disOrHide.items = new List<GameObject>();
            UnityEngine.Debug.Log("根据服务器返回数据初始化排行榜+当前排行榜数据量：" + datas.Count + " name:" + gameObject.name);
            // index counts only non-null rows, so null entries leave no gap. For [A, null, B], A
            // becomes rank 1 at y = 0 and B becomes rank 2 at y = -56.
            int index = 0;
            ScoreRankBean ranking = null;
            for (int i = 0; i < datas.Count; i++)
            {
                ranking = datas[i];
                if (ranking != null)
                {
                    RankingData data = new RankingData();
                    data.RankingId = (index + 1);
                    data.PlayerName = ranking.nickName;
                    data.DiamondCount = StaticGameData.RankGiftDatas[index].diamond.ToString();

                    data.KillPoint = ranking.score.ToString();
                    GameObject go = GamePool.instance.createGameObject("RankListItem", true, null);
                    GameObjectUtil.show(go);
                    // index++ runs after the name is built. The first row is therefore named
                    // RankingItem0, and index is already 1 when the position is computed, giving y
                    // = -56 * 0.
                    go.name = "RankingItem" + index++;
                    go.transform.parent = RankingListGrid;
                    disOrHide.items.Add(go);
                    go.transform.localPosition = new Vector3(0, -56 * (index - 1), -10);
                    go.transform.localRotation = new Quaternion(0, 0, 0, 0);
                    go.transform.localScale = new Vector3(1, 1, 1);

                    RankingItemCenter ric = go.GetComponent<RankingItemCenter>();
                    RankingDataToItem(ric, data, rank);
                }
            }
            // Last week's rank selects the reward entry one below it: rank 3 reads
            // RankGiftDatas[2]. A rank of 0 or less shows the "isRank" text and 0 diamonds.
            if (GameData.rankLaskWeek > 0)
            {
                _root.rankLable.text = GameData.rankLaskWeek.ToString();
                _root.diamondLable.text = StaticGameData.RankGiftDatas[GameData.rankLaskWeek - 1].diamond.ToString();
            }
            else
            {
                _root.rankLable.text = StaticGameScripts.GetSceneScript("RankingPanel").GetScript("isRank");
                _root.diamondLable.text = "0";
            }
            // The highest score comes from the selected character's locally stored endless record,
            // not from the server reply.
            _root.Lab_Highest_Num.text = PlayerStoreData.Instance.SelectedChar.endlessRecord.points.ToString();
            _root.Lab_ThisWeek_Num.text = score;

            if (rank == "N" || rank.Equals("N"))
            {
                _root.Lab_MyPanking_Num.text = StaticGameScripts.GetSceneScript("RankingPanel").GetScript("isRank");
            }
            else
            {
                _root.Lab_MyPanking_Num.text = rank;
            }

            // Only the exact string "N" sets the flag. Any other value, including null, clears it.
            if (isGetGift == "N") {
                isGetRandGift = true;
            } else {
                isGetRandGift = false;
            }
        }

        // 将排行榜数据转换并展示在预制物体中
        private void RankingDataToItem(RankingItemCenter ranking, RankingData data, string rank)
        {
            // Ranks 1 to 3 get a medal sprite and an empty number label. Any other rank hides the
            // sprite and prints the number, so rank 4 shows "4".
            switch (data.RankingId.ToString())
            {
                case "1":
                    ranking.RankingPic.spriteName = "firstplace";
                    ranking.SettingShowWord(ranking.RankingId, string.Empty);
                    break;
                case "2":
                    ranking.RankingPic.spriteName = "secondplace";
                    ranking.SettingShowWord(ranking.RankingId, string.Empty);
                    break;
                case "3":
                    ranking.RankingPic.spriteName = "thirdplace";
                    ranking.SettingShowWord(ranking.RankingId, string.Empty);
                    break;
                default:
                    ranking.RankingPic.enabled = false;
                    ranking.SettingShowWord(ranking.RankingId, data.RankingId.ToString());
                    break;
            }

            ranking.SettingShowWord(ranking.PlayerName, data.PlayerName);
            ranking.SettingShowWord(ranking.KillPoint, data.KillPoint);

            // The diamond text was taken from the reward table in InitRankingItem.
            ranking.SettingShowWord(ranking.diamondCount, data.DiamondCount);
        }

        #endregion

        #region 排名页
        /// <summary>
        /// Rebuilds the fight list. It returns before clearing anything when the view is missing or
        /// the player has no fight rank, so the old rows stay visible in those cases.
        /// </summary>
        public void InitFightRankItem(List<FightRankData> datas)
        {
            if (_root == null)
            {
                return;
            }

            Transform FightRankListGrid = _root.UIGridFightRankItem.transform;
            if (FightRankListGrid == null)
            {
                UnityEngine.Debug.Log("InitRankingItem UIGridRankItem is null, name:" + gameObject.name);
                return;
            }

            if (PlayerStoreData.Instance.playerFightRank == null)
            {
                return;
            }

            while (FightRankListGrid.childCount > 0)
            {
                DestroyImmediate(FightRankListGrid.GetChild(0).gameObject);
            }

            ItemDisplayOrHide disOrHide = _root.UIGridFightRankItem.GetComponent<ItemDisplayOrHide>();
            disOrHide.items = new List<GameObject>();
            UnityEngine.Debug.Log("根据服务器返回数据初始化排行榜+当前排行榜数据量：" + datas.Count + " name:" + gameObject.name);

            // A player ranked beyond 20 gets a placeholder row after the top ten. With 15 entries,
            // entries 0–9 take slots 0–9, the placeholder takes slot 10, and entries 10–14 take
            // slots 11–15. This path reads datas[0] to datas[9] directly, so it expects at least
            // ten entries.
            if (PlayerStoreData.Instance.playerFightRank.rank > 20)
            {
                int originalIndex = 10;
                for (int i = 0; i < originalIndex; i++)
                {
                    setFightRankList(datas[i], i, FightRankListGrid, disOrHide);
                }

                // Placeholder with rank 0. FightRankDataToItem turns rank 0 into a row showing
                // only "...." as the name.
                FightRankData myItem = new FightRankData();
                myItem.rank = 0;
                setFightRankList(myItem, originalIndex, FightRankListGrid, disOrHide);

                for (int i = originalIndex; i < datas.Count; i++)
                {
                    setFightRankList(datas[i], i + 1, FightRankListGrid, disOrHide);
                }
            }
            else
            {
                for (int i = 0; i < datas.Count; i++)
                {
                    setFightRankList(datas[i], i, FightRankListGrid, disOrHide);
                }
            }
            
        }

        /// <summary>
        /// n is the row's slot: the item is named with it and placed at y = -56 times the original
        /// n, because n++ runs before the position uses n - 1. A null entry is skipped and leaves
        /// its slot empty. The bean's rank, name and score are copied into a new FightRankData
        /// before display.
        /// </summary>
        private void setFightRankList(FightRankData fightRankBean, int n,Transform rankingListGrid, ItemDisplayOrHide disOrHide) {
            if (fightRankBean != null)
            {
                FightRankData data = new FightRankData();
                data.rank = fightRankBean.rank;
                data.name = fightRankBean.name;
                data.score = fightRankBean.score;
                GameObject go = GamePool.instance.createGameObject("FightRankListItem", true, null);
                GameObjectUtil.show(go);
                go.name = "FightRankListItem" + n++;
                go.transform.parent = rankingListGrid;
                disOrHide.items.Add(go);
                go.transform.localPosition = new Vector3(0, -56 * (n - 1), -10);
                go.transform.localRotation = new Quaternion(0, 0, 0, 0);
                go.transform.localScale = new Vector3(1, 1, 1);

                FightRankItemCenter ric = go.GetComponent<FightRankItemCenter>();
                FightRankDataToItem(ric, data);
            }
        }

        // 将排行榜数据转换并展示在预制物体中
        private void FightRankDataToItem(FightRankItemCenter ranking, FightRankData data)
        {
            // Uses the same medal rule as the score list. A rank above FightRankDataManager's
            // currentNPCCount shows that count with a plus, so with a count of 50, rank 63 shows
            // "50+".
            switch (data.rank.ToString())
            {
                case "1":
                    ranking.RankingPic.spriteName = "firstplace";
                    ranking.SettingShowWord(ranking.RankingId, string.Empty);
                    break;
                case "2":
                    ranking.RankingPic.spriteName = "secondplace";
                    ranking.SettingShowWord(ranking.RankingId, string.Empty);
                    break;
                case "3":
                    ranking.RankingPic.spriteName = "thirdplace";
                    ranking.SettingShowWord(ranking.RankingId, string.Empty);
                    break;
                default:
                    ranking.RankingPic.enabled = false;
                    if (data.rank > FightRankDataManager.Instance.currentNPCCount)
                    {
                        ranking.SettingShowWord(ranking.RankingId, FightRankDataManager.Instance.currentNPCCount + "+");
                    }
                    else {
                        ranking.SettingShowWord(ranking.RankingId, data.rank.ToString());
                    }
                    break;
            }

            ranking.SettingShowWord(ranking.PlayerName, data.name);
            ranking.SettingShowWord(ranking.KillPoint, data.score.ToString());
            // Rank 0 marks the placeholder from InitFightRankItem. This runs after the switch, so
            // it blanks the rank and score and overwrites the name with "....".
            if (data.rank == 0)
            {
                ranking.SettingShowWord(ranking.RankingId, string.Empty);ranking.SettingShowWord(ranking.PlayerName, "....");
                ranking.SettingShowWord(ranking.KillPoint, string.Empty);
            }
        }

        #endregion

        #region 领奖页
        /// <summary>
        /// Sends the claim request with the device id. Any exception from building or sending is
        /// logged and swallowed, so a failed send leaves the window unchanged.
        /// </summary>
        private void getRankGiftToServer(Events evt)
        {
            try
            {
                UnityEngine.Debug.Log("getRankGiftToServer");
                GetRankGiftSendBean reqBean = new GetRankGiftSendBean();
                reqBean.cmd = "getRankGift";
                reqBean.deviceID = GameData.DeviceID;
                GameData.socket.send(reqBean);
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.Log(ex.Message + "\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Grants diamonds only when isGetGift is "N", recording them under the RankList
        /// consumption type. It then shows a success message and hides the claim button. Any other
        /// value does nothing.
        /// </summary>
        public void giveRankGift(int diamondCount, string isGetGift)
        {
            // 没有领奖，执行发放操作
            if (isGetGift == "N")
            {
                PlayerStoreData.Instance.setDiamond(diamondCount, PlayerStoreData.ConsumptionType.RankList, "排行榜奖励");
                CommonFunction.ShowSuccess(StaticGameScripts.GetSceneScript("RankingPanel").GetScript("RankGift"), true);
                _root.btnGift.gameObject.SetActive(false);
            }
        }

        #endregion

        #region 事件

        /// <summary>
        /// Unlike the other two tabs, this one rebuilds its list from FightRankDataManager on every
        /// click before switching the active view.
        /// </summary>
        private void btnFightRankClick(Events evt)
        {
            List<FightRankData> fightData = FightRankDataManager.Instance.returnFightRankList();

            InitFightRankItem(fightData);

            CommonFunction.ChangeButtonStatus(_root.btnRank, "selectCard_new");
            CommonFunction.ChangeButtonStatus(_root.btnRankGift, "selectCard_new");
            CommonFunction.ChangeButtonStatus(_root.btnFightRank, "selectCard_newUp");
            RankView.SetActive(false);
            RankGiftView.SetActive(false);
            FightRankView.SetActive(true);
        }

        private void btnRankClick(Events evt) {
            CommonFunction.ChangeButtonStatus(_root.btnRank, "selectCard_newUp");
            CommonFunction.ChangeButtonStatus(_root.btnRankGift, "selectCard_new");
            CommonFunction.ChangeButtonStatus(_root.btnFightRank, "selectCard_new");
            RankView.SetActive(true);
            RankGiftView.SetActive(false);
            FightRankView.SetActive(false);
        }
        /// <summary>
        /// Hides the claim button when the gift flag is false and never shows it again.
        /// </summary>
        private void btnRankGiftClick(Events evt) {
            CommonFunction.ChangeButtonStatus(_root.btnRank, "selectCard_new");
            CommonFunction.ChangeButtonStatus(_root.btnRankGift, "selectCard_newUp");
            CommonFunction.ChangeButtonStatus(_root.btnFightRank, "selectCard_new");
            RankView.SetActive(false);
            RankGiftView.SetActive(true);
            FightRankView.SetActive(false);
            if (!isGetRandGift)
            {
                _root.btnGift.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Hides the window first, then re-enables hero rotation through GoWorkRotateHero.
        /// </summary>
        private void closeClick(Events evt)
        {
            hide();
            GoWorkRotateHero();
        }

        #endregion

        #region 拖转模型
        /// <summary>
        /// Does nothing when no event handler is set in GameData.
        /// </summary>
        private void GoWorkRotateHero()
        {
            if (GameData.eventHandleFunction != null)
            {
                GameData.eventHandleFunction.SetActiveRotate(true);
            }
        }

        #endregion

        #region Open And Off
        /// <summary>
        /// The fight list is rebuilt on every show, before the base class makes the window visible.
        /// The score list keeps whatever InitRankingItem last built.
        /// </summary>
        public override void show()
        {
            List<FightRankData> fightData = FightRankDataManager.Instance.returnFightRankList();
            InitFightRankItem(fightData);
            base.show();
        }

        public override void hide()
        {
            base.hide();           
        }
        #endregion
    }

}
