namespace SydaTia.Game
{
    /// <summary>
    /// One row of the jackpot table: the reward of one wheel cell.
    /// </summary>
    public class TDCreditJackpotItem
    {
        public int id;
        public string type;
        public string portId;
        public float amount;
        public string rwdIcon;
        public string des;
    }
}
