namespace VelteLix
{
	/// <summary>
	/// Answer of "queryRank": this week's ranking and the asker's place.
	/// </summary>
	public class QueryRankRecvBean : RecvBeanBase
	{
		public System.Collections.Generic.List<ScoreRankBean> rankList;
		// 本周分数，本周名次（"N" 未上榜），上周奖励是否已领（"N" 未领）
		public string score;
		public string rank;
		public string isGetGift;
		// 上周名次，从 1 开始，0 表示上周未上榜
		public int rankLastWeek;
	}
}
