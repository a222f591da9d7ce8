namespace VelteLix
{
	/// <summary>
	/// Answer of "verifyGooglePlayPurchase".
	/// </summary>
	public class GooglePlayVerifyRecvBean : RecvBeanBase
	{
		public string verifyResult;
		public string productId;
	}
}
