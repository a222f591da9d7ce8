namespace VelteLix
{
    /// <summary>
    /// 战斗力排行的一行（NPC 或玩家）。score 必须是字段：FightRankDataManager 用反射 GetField 排序。
    /// </summary>
    public class FightRankData
    {
        public int rank;
        public string name;
        public int score;
        /// <summary>初始战斗力，NPC 分数最多涨到它的 20 倍</summary>
        public int initScore;
    }
}
