/*
 * Opens a screen by cloning the prefab whose object name equals the CreditUI name. The clone goes
 * under this object, then Open runs, then the listener. ClosePanel runs the panel's Close before
 * destroying its object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Opens screens from their prefabs, found by the CreditUI name, under itself, and closes them.
    /// </summary>
    public class UIMgr : TMonoSingleton<UIMgr>
    {
        [SerializeField] private List<AbstractPanel> m_PanelPrefabs = new List<AbstractPanel>();

        public void OpenTopPanel(CreditUI ui, Action<AbstractPanel> listener = null, params object[] args)
        {
            Debug.Log(string.Format("open {0} {1}", ui, string.Join(" ", args)));
            // With no matching prefab, prefab is null and the next line throws.
            var prefab = m_PanelPrefabs.Find(p => p.name == ui.ToString());
            var panel = GameObject.Instantiate(prefab.gameObject).GetComponent<AbstractPanel>();
            panel.transform.parent = transform;
            panel.Open(args);
            if (listener != null)
            {
                listener(panel);
            }
        }

        public void OpenPanel(CreditUI ui, params object[] args)
        {
            OpenTopPanel(ui, null, args);
        }

        public void ClosePanel(AbstractPanel panel)
        {
            // Close runs first so the panel's event handlers are removed while the panel still
            // exists.
            panel.Close();
            GameObject.Destroy(panel.gameObject);
        }
    }
}
