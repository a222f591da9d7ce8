namespace VelteLix
{
	/// <summary>
	/// "getGooglePlayID": asks the server for the default Google Play id.
	/// </summary>
	public class GooglePlayGameID : OrderBeanInterface
	{
	}
}
