namespace VelteLix
{
	/// <summary>
	/// Answer of "rankHandler": the power ranking, strongest first.
	/// </summary>
	public class RankRecvBean : RecvBeanBase
	{
		public System.Collections.Generic.List<FightRankBean> rankList;
	}
}
