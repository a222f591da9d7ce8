namespace VelteLix
{
	/// <summary>
	/// "getUserNickName": asks the server for the nickname saved under the device id.
	/// </summary>
	public class NickNameGetSendBean : OrderBeanInterface
	{
		public string id;
	}
}
