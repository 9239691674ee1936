/*
 * Jackpot rows, loaded through TDTableReader when the class is first used. Columns map in order to
 * id, type, portId, amount, rwdIcon and des.
 */
using System.Collections.Generic;

namespace SydaTia.Game
{
    /// <summary>
    /// The jackpot table, read from Config/TDCreditJackpotItem on first use.
    /// </summary>
    public static class TDCreditJackpotItemTable
    {
        /// <summary>
        /// A row with fewer than six cells, or with a bad number in id or amount, throws during
        /// loading.
        /// </summary>
        public static readonly List<TDCreditJackpotItem> dataList = TDTableReader.Read("Config/TDCreditJackpotItem", row => new TDCreditJackpotItem
        {
            id = int.Parse(row[0]),
            type = row[1],
            portId = row[2],
            amount = float.Parse(row[3]),
            rwdIcon = row[4],
            des = row[5]
        });

        public static int count
        {
            get { return dataList.Count; }
        }

        public static TDCreditJackpotItem GetData(int id)
        {
            // Gives null when no row has this id, and the first match on duplicates.
            return dataList.Find(p => p.id == id);
        }

        public static TDCreditJackpotItem GetAchievementConf(string id)
        {
            // Looks rows up by portId rather than id.
            return dataList.Find(p => p.portId == id);
        }
    }
}
