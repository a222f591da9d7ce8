namespace VelteLix
{
    /// <summary>
    /// One weekly ranking entry as shown in a row: position, name, prize and score.
    /// </summary>
    public class RankingData
    {
        public int RankingId;
        public string PlayerName;
        public string DiamondCount;
        public string KillPoint;
    }
}
