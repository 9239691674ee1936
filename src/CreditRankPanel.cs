namespace Ixberex
{
    /// <summary>
    /// Leaderboard screen; only the data of its rows is in this source.
    /// </summary>
    public class CreditRankPanel : AbstractPanel
    {
        public class RankData
        {
            public string name;
            public string value;
        }
    }
}
