using System.Collections.Generic;
using System.Linq;
using Ixberex;

namespace SydaTia.Game
{
    public class CreditDrawItemData
    {
        public int m_DrawNum;

        public void AddOneTime()
        {
            m_DrawNum++;
        }
    }

    /// <summary>
    /// Saved jackpot progress: the chips won, the draw counts and the hits of each piece reward.
    /// </summary>
    public class CreditJackpotData
    {
        public float m_TotalCoinsChip;
        public float m_PhoneChip;
        public float m_SuperPhoneChip;
        public int m_DrawnCount;
        public int m_CurrentDrawCount;

        // Every phone and TV piece row of the table has its entry from the start.
        private readonly Dictionary<int, CreditDrawItemData> m_DrawItemData = TDCreditJackpotItemTable.dataList
            .Where(p => p.type.GetStringEnum<PropertyType>() >= PropertyType.IphonePiece)
            .ToDictionary(p => p.id, p => new CreditDrawItemData());

        public void AddCoinBagPiece(float amount)
        {
            m_TotalCoinsChip += amount;
        }

        public void AddPhoneChips(float amount)
        {
            m_PhoneChip += amount;
        }

        public void AddSuperPhoneChips(float amount)
        {
            m_SuperPhoneChip += amount;
        }

        public void AddDrawnCount(int count)
        {
            m_DrawnCount += count;
        }

        public void SubCurrentDrawCount()
        {
            m_CurrentDrawCount--;
        }

        public Dictionary<int, CreditDrawItemData> GetDrawItemData()
        {
            return m_DrawItemData;
        }

        public CreditDrawItemData GetSingleDrawItemData(int id)
        {
            CreditDrawItemData item;
            m_DrawItemData.TryGetValue(id, out item);
            return item;
        }
    }
}
