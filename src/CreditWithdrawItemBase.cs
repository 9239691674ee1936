/*
 * Holds one cash option and shows it followed by 元. needPt copies cash, so an option of 0.3 gives
 * needPt 0.3 and the text 0.3元.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// One cash option of the withdraw screen.
    /// </summary>
    public class CreditWithdrawItemBase : MonoBehaviour
    {
        [SerializeField] private Text m_TxtCash;

        public int index;
        public float cash;
        public float needPt;

        public void UpdateItem(int index, CreditWithdrawItemData data)
        {
            this.index = index;
            cash = data.cash;
            needPt = data.cash;
            m_TxtCash.text = string.Format("{0}元", cash);
        }
    }
}
