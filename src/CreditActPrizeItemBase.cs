using UnityEngine;
using UnityEngine.UI;
using SydaTia.Game;

namespace Ixberex
{
    /// <summary>
    /// My-prizes row: the name of one prize.
    /// </summary>
    public class CreditActPrizeItemBase : MonoBehaviour
    {
        [SerializeField] private Text m_TxtName;

        public void InitItem(int id)
        {
            m_TxtName.text = TDCreditPrizeTable.GetData(id).name;
        }
    }
}
