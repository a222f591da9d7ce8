namespace VelteLix
{
	/// <summary>
	/// "iosPaySaveInfo" (order saved) and "iosPayVerifyInfo" (receipt to verify, same Id).
	/// </summary>
	public class IOSPaySendBean : OrderBeanInterface
	{
		public string Id;
		public string UserId;
		public string GoodsId;
		public string IAPState;
		public int ServerState;
		public int Money;
		public long PayTime;
		public long DateTime;
	}
}
