namespace VelteLix
{
	/// <summary>
	/// "verifyGooglePlayPurchase": a Google Play purchase for the server to verify.
	/// </summary>
	public class GPlayVerifyPurchaseSendBean : OrderBeanInterface
	{
		public string purchaseData;
		public string dataSignature;
		public string deviceId;
	}
}
