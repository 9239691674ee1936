/*
 * Keeps the withdraw sign-in views under this object in step. InitItems collects them, subscribes
 * a full redraw to the sign and time-tick events on the holding panel, and draws them once.
 */
using UnityEngine;

namespace Ixberex
{
    public class CreditWithdrawSignGroup: MonoBehaviour
    {
        private CreditWithdrawSignItemBase[] m_SignViews;
        private AbstractPanel m_HoldingPanel;
        private int m_SignId = 0;

        public void InitItems(AbstractPanel panel)
        {
            m_HoldingPanel = panel;

            m_SignViews = GetComponentsInChildren<CreditWithdrawSignItemBase>();

            panel.RegisterEvent<CreditEventID>(CreditEventID.OnCreditDoWithdrawSign, UpdateItems);
            panel.RegisterEvent<CreditEventID>(CreditEventID.OnCreditTimeTick, UpdateItems);

            UpdateItems(0);
        }

        /// <summary>
        /// Gives each view its child index, and runs on every time tick as well as after a sign.
        /// </summary>
        private void UpdateItems(int key, params object[] args)
        {
            for (int i = 0; i < m_SignViews.Length; i++)
                m_SignViews[i].SetView(i);
        }
    }
}
