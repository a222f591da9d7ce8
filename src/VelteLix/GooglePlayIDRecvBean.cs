namespace VelteLix
{
	/// <summary>
	/// Answer of "getGooglePlayID" / "getIDForPackage".
	/// </summary>
	public class GooglePlayIDRecvBean : RecvBeanBase
	{
		public string googlePlayID;
	}
}
