namespace VelteLix
{
	/// <summary>
	/// Base of the server's answers: success is "Y" or "N".
	/// </summary>
	public class RecvBeanBase : OrderBeanInterface
	{
		public string success;
	}
}
