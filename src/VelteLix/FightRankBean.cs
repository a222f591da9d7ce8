namespace VelteLix
{
	/// <summary>
	/// One entry of the power ranking.
	/// </summary>
	public class FightRankBean
	{
		public string uid;
		public string nickName;
		public int fighting;
	}
}
