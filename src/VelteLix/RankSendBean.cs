namespace VelteLix
{
	/// <summary>
	/// "rankHandler": asks the server for the power ranking.
	/// </summary>
	public class RankSendBean : OrderBeanInterface
	{
	}
}
