namespace VelteLix
{
	/// <summary>
	/// Answer of "getUserNickName".
	/// </summary>
	public class NickNameGetRecvBean : RecvBeanBase
	{
		public string nickName;
	}
}
