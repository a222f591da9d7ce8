namespace VelteLix
{
	/// <summary>
	/// "getIDForPackage": asks the server for the Google Play id of a language package.
	/// </summary>
	public class GooglePlayPZGameID : OrderBeanInterface
	{
		public string googlePackageKey;
	}
}
