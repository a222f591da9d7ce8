/*
 * Holds NGUI references for the leaderboard window and has no logic. It includes three tab buttons
 * with their labels, headers and values for the score page and the fight-rank page, prize
 * description labels with a gift button, and one grid object for each list.
 */
using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// Weekly leaderboard window: three tab buttons, the score page, the prize page and the fight-rank page.
    /// </summary>
    public class RankingListView : MonoUIInterface
    {
        /// <summary>
        /// Tab buttons. Their captions are the matching btn...Label fields below.
        /// </summary>
        public UIButton btnRank;
        public UIButton btnRankGift;
        public UIButton btnFightRank;
        public UIButton btnClose;
        public UIButton btnGift;
        public UILabel btnRankLabel;
        public UILabel btnRankGiftLabel;
        public UILabel btnFightRankLabel;
        public UILabel RankingList_Info;
        public UILabel Lab_Panking;
        public UILabel Lab_Player;
        public UILabel Lab_Score;
        public UILabel Lab_Points;
        public UILabel Lab_MyPanking;
        public UILabel Lab_ThisWeek;
        public UILabel Lab_Highest;
        public UILabel Lab_Panking_Fight;
        public UILabel Lab_Player_Fight;
        public UILabel Lab_Score_Fight;
        public UILabel descOneLable;
        public UILabel descTwoLable;
        public UILabel rankLableDesc;
        public UILabel diamondLableDesc;
        public UILabel BtnGiftLabel;
        /// <summary>
        /// Row parents: this grid is for the score list, and UIGridFightRankItem is for the
        /// fight-rank list.
        /// </summary>
        public GameObject UIGridRankItem;
        public UILabel rankLable;
        public UILabel diamondLable;
        public UILabel Lab_Highest_Num;
        public UILabel Lab_ThisWeek_Num;
        public UILabel Lab_MyPanking_Num;
        public GameObject UIGridFightRankItem;
    }
}
