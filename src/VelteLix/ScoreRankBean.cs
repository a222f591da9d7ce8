namespace VelteLix
{
	/// <summary>
	/// One entry of the weekly score ranking.
	/// </summary>
	public class ScoreRankBean
	{
		public string nickName;
		public int score;
	}
}
