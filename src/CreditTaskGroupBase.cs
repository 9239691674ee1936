/*
 * Base for scrolling task lists. Subclasses clone the template row into m_ObjItems, and this class
 * keeps the panel, hides the template, redraws every row by index on events and destroys the
 * clones in ClearItems.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    public class CreditTaskGroupBase: MonoBehaviour
    {
        [SerializeField] protected CreditTaskItemBase m_ItemBase;
        [SerializeField] protected ScrollRect m_Scroll;

        protected AbstractPanel m_HoldingPanel;
        protected List<GameObject> m_ObjItems = new List<GameObject>();

        public virtual void InitItems(AbstractPanel panel)
        {
            m_HoldingPanel = panel;
            m_ItemBase.gameObject.SetActive(false);
        }

        public void ClearItems()
        {
            m_ObjItems.ForEach(p => { GameObject.Destroy(p); });
            m_ObjItems.Clear();
        }

        /// <summary>
        /// Rows are refreshed using only their list index, so the order of m_ObjItems has to match
        /// the order in which they were built.
        /// </summary>
        protected void UpdateItems(int key, params object[] args)
        {
            for (int i = 0; i < m_ObjItems.Count; i++)
                m_ObjItems[i].GetComponent<CreditTaskItemBase>().UpdateItem(m_HoldingPanel, i);
        }
    }
}
