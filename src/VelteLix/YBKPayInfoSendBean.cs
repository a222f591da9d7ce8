namespace VelteLix
{
	/// <summary>
	/// "YBKPayClientInfo": a YinBeiKe pay order for the server to save.
	/// </summary>
	public class YBKPayInfoSendBean : OrderBeanInterface
	{
		public string result;
		public string softgood;
		public string money;
		public string goodinputid;
		public string customorderno;
	}
}
