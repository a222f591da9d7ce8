namespace VelteLix
{
	/// <summary>
	/// Answer of "iosPayVerifyInfo".
	/// </summary>
	public class IOSPayVerifyRecvBean : RecvBeanBase
	{
		public string GoodsId;
	}
}
