using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// One row of the fight-rank list (prefab FightRankListItem): medal, rank, name and power.
    /// </summary>
    public class FightRankItemCenter : MonoBehaviour
    {
        public UISprite RankingPic;
        public UILabel RankingId;
        public UILabel PlayerName;
        public UILabel KillPoint;

        //设置一个格子的文字
        public void SettingShowWord(UILabel label, string text)
        {
            label.text = text;
        }
    }
}
