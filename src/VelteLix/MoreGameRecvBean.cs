namespace VelteLix
{
	/// <summary>
	/// Answer of "moreGame": the recommended games, the three lists index by index.
	/// </summary>
	public class MoreGameRecvBean : RecvBeanBase
	{
		public System.Collections.Generic.List<string> gameID;
		public System.Collections.Generic.List<string> gameDesc;
		public System.Collections.Generic.List<string> gameUrl;
	}
}
