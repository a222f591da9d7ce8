namespace VelteLix
{
	/// <summary>
	/// "queryRank": reports the player's name and score and asks for the weekly ranking.
	/// </summary>
	public class QueryRankSendBean : OrderBeanInterface
	{
		public string deviceID;
		public string nickName;
		// 玩家无尽模式最高分，服务器记入本周排行
		public int score;
	}
}
