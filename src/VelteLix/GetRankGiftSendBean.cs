namespace VelteLix
{
	/// <summary>
	/// "getRankGift": claims last week's ranking prize for the device.
	/// </summary>
	public class GetRankGiftSendBean : OrderBeanInterface
	{
		public string deviceID;
	}
}
