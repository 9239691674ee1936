namespace SydaTia.Game
{
    /// <summary>
    /// One row of the prize table.
    /// </summary>
    public class TDCreditPrize
    {
        public int id;
        public string name;
    }
}
