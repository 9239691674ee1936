/*
 * Picks one jackpot table row with equal odds for each row.
 */
using System;
using SydaTia.Game;

namespace Ixberex
{
    /// <summary>
    /// Draws the jackpot rewards.
    /// </summary>
    public class CreditJackpotMgr : TSingleton<CreditJackpotMgr>
    {
        private readonly Random m_Random = new Random();

        public int GetRandomDrawId()
        {
            // Next(count) gives an index from 0 to count - 1, and an empty table throws.
            return TDCreditJackpotItemTable.dataList[m_Random.Next(TDCreditJackpotItemTable.count)].id;
        }
    }
}
