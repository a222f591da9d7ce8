namespace VelteLix
{
	/// <summary>
	/// Answer of "getRankGift".
	/// </summary>
	public class GetRankGiftRecvBean : RecvBeanBase
	{
		// "N": 之前未领，本次发放
		public string isGetGift;
		public int rankLastWeek;
	}
}
