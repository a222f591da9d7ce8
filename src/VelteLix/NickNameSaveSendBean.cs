namespace VelteLix
{
	/// <summary>
	/// Sent with "moreGame": the server answers the recommended games.
	/// </summary>
	public class NickNameSaveSendBean : OrderBeanInterface
	{
	}
}
