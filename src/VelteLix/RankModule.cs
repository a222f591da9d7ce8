/*
 * Shows a server-driven fight-power ranking in an NGUI scroll view. A lazily created singleton
 * builds the RankView window once, in its constructor. Each show registers the close handler and
 * sends a rankHandler request, and refreshRankList turns the returned FightRankBean list into
 * rows. createRankListItem takes each row from GamePool and resolves its child widgets into a
 * RankItemBean. _gridBeanList keeps these beans so gridItemClick can match a clicked check button
 * back to its row.
 */
using System.Collections.Generic;
using UnityEngine;
using com.obvevex.utils;
using VelteLix;

namespace VelteLix
{
    public class RankModule : ModuleInterfaceNGUI
    {
        private static RankModule _instance;

        private RankView _root;
        private NGUIScrollView _scrollView;
        List<RankItemBean> _gridBeanList;
        private Dispatcher.Method _backMethod;

        /// <summary>
        /// The constructor runs init, so the window and scroll view exist as soon as instance is
        /// first read.
        /// </summary>
        public RankModule()
        {
            init();
        }

        public static RankModule instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RankModule();
                }
                return _instance;
            }
        }

        private void init()
        {
            initWindow("RankView");
            _root = (RankView)view;
            _root.layer = NUIInterface.MiddleLayer;
            animationShow = true;

            // The scroll view wraps the view's grid and is given the "RankListItem" element before
            // any rows are added.
            _scrollView = new NGUIScrollView(_root.Grid, false);
            _scrollView.addElement("RankListItem");
            _gridBeanList = new List<RankItemBean>();
        }

        /// <summary>
        /// Stores the callback in _backMethod, then runs the normal show.
        /// </summary>
        public void show(Dispatcher.Method method)
        {
            _backMethod = method;
            show();
        }

        public override void show()
        {
            base.show();

            // The close handler is attached on every show, not once in init.
            _root.addEvent(_root.CloseButton, Events.MOUSE_CLICK, closeClick);

            queryRank();
        }

        public void checkTaskHandler()
        {

        }

        /// <summary>
        /// Asks the server for the ranking. The reply is expected to arrive through
        /// refreshRankList.
        /// </summary>
        private void queryRank()
        {
            var req = new RankSendBean();
            req.cmd = "rankHandler";
            send(req);
        }

        /// <summary>
        /// Clears all rows first, then adds one row per bean in list order. The displayed index is
        /// the list position plus one, so the third bean shows "3" whatever rank the bean itself
        /// carries.
        /// </summary>
        public void refreshRankList(List<FightRankBean> fightRankList)
        {
            RankItemBean item = null;
            FightRankBean rankBean = null;
            clear();
            for (int i = 0; i < fightRankList.Count; ++i)
            {
                rankBean = fightRankList[i];
                item = createRankListItem();
                if (item == null)
                {
                    continue;
                }
                _scrollView.addElement(item.go);
                _root.addGoEvent(item.checkButton.gameObject, Events.MOUSE_CLICK, gridItemClick);

                item.index.text = (i + 1).ToString();
                item.fightPower.text = rankBean.fighting.ToString();
                item.nickName.text = rankBean.nickName;
                item.uid = rankBean.uid;
            }
        }

        /// <summary>
        /// Logs the missing piece and returns a partly filled item as soon as the row object or a
        /// child cannot be found. Fields after that point stay null. The item is added to
        /// _gridBeanList only when the row object exists.
        /// </summary>
        private RankItemBean createRankListItem()
        {
            var item = new RankItemBean();
            item.go = GamePool.instance.createGameObject("RankListItem", true, null);
            if (item.go == null)
            {
                UnityEngine.Debug.Log("go is null");
                return item;
            }

            GameObjectUtil.show(item.go);
            // Items are added to _gridBeanList on every create; clear empties it with the scroll
            // view.
            _gridBeanList.Add(item);
            var go = GameObjectUtil.findChild(item.go, "RankBG");
            if (go == null)
            {
                UnityEngine.Debug.Log("RankBG is null");
                return item;
            }
            var bg = go.GetComponent<UISprite>();
            item.rankBG = bg;

            go = GameObjectUtil.findChild(item.go, "IndexLabel");
            if (go == null)
            {
                UnityEngine.Debug.Log("IndexLabel is null");
                return item;
            }
            var label = go.GetComponent<UILabel>();
            item.index = label;

            go = GameObjectUtil.findChild(item.go, "FightPower");
            if (go == null)
            {
                UnityEngine.Debug.Log("FightPower is null");
                return item;
            }
            label = go.GetComponent<UILabel>();
            item.fightPower = label;

            go = GameObjectUtil.findChild(item.go, "NickName");
            if (go == null)
            {
                UnityEngine.Debug.Log("NickName is null");
                return item;
            }
            label = go.GetComponent<UILabel>();
            item.nickName = label;

            go = GameObjectUtil.findChild(item.go, "CheckButton");
            if (go == null)
            {
                UnityEngine.Debug.Log("CheckButton is null");
                return item;
            }
            var button = go.GetComponent<UIImageButton>();
            item.checkButton = button;

            return item;
        }

        /// <summary>
        /// Looks up the row whose check button is the clicked object, which is taken from the
        /// event's "go" entry.
        /// </summary>
        private void gridItemClick(Events evt)
        {
            if (evt == null || evt.data == null)
            {
                return;
            }
            var go = (GameObject)evt.data.get("go");
            RankItemBean item = null;
            for (int i = 0; i < _gridBeanList.Count; ++i)
            {
                item = _gridBeanList[i];
                if (item == null)
                {
                    continue;
                }

                if (item.checkButton.gameObject == go)
                {
                    break;
                }
            }
            if (item == null)
            {
                return;
            }
        }

        /// <summary>
        /// Empties the scroll view and the bean list together, so the bean list matches the rows on
        /// screen.
        /// </summary>
        private void clear()
        {
            _scrollView.clear();
            _gridBeanList.Clear();
        }

        private void closeClick(Events evt)
        {
            hide();
        }

        public override void hide()
        {
            base.hide();

        }

    }

    /// <summary>
    /// Holds one row's widgets and the player uid. createRankListItem fills the widget fields and
    /// refreshRankList fills the uid.
    /// </summary>
    [ProtoBuf.ProtoContract()]
    public class RankItemBean
    {
        public GameObject go;
        public UISprite rankBG;
        public UILabel index;
        public UILabel fightPower;
        public UILabel nickName;
        public UIImageButton checkButton;
        public string uid;
    }
}
