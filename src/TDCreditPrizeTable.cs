using System.Collections.Generic;

namespace SydaTia.Game
{
    /// <summary>
    /// The prize table, read from Config/TDCreditPrize on first use.
    /// </summary>
    public static class TDCreditPrizeTable
    {
        public static readonly List<TDCreditPrize> dataList = TDTableReader.Read("Config/TDCreditPrize", row => new TDCreditPrize
        {
            id = int.Parse(row[0]),
            name = row[1]
        });

        public static TDCreditPrize GetData(int id)
        {
            return dataList.Find(p => p.id == id);
        }
    }
}
