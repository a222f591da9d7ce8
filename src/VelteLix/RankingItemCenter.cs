using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// One row of the weekly score list (prefab RankListItem): medal, rank, name, score and prize.
    /// </summary>
    public class RankingItemCenter : MonoBehaviour
    {
        public UISprite RankingPic;
        public UILabel RankingId;
        public UILabel PlayerName;
        public UILabel KillPoint;
        public UILabel diamondCount;

        //设置一个格子的文字
        public void SettingShowWord(UILabel label, string text)
        {
            label.text = text;
        }
    }
}
