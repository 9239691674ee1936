/*
 * Base of every screen. UIMgr calls Open and Close on it. Open runs OnUIInit only on a panel's
 * first open, then OnPanelOpen on every open. RegisterEvent records an undo action for each
 * registration, and the base OnClose runs and clears them all. An override of OnClose must call
 * the base, or its handlers stay on EventSystem.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    public enum BackKeyCodeResult
    {
        NOT_PROCESS,
        PROCESS_AND_BLOCK
    }

    /// <summary>
    /// Base of every screen: its sprites, the events it listens to while open, and its open and close.
    /// </summary>
    public class AbstractPanel : MonoBehaviour
    {
        [SerializeField] private Sprite[] m_Sprites = new Sprite[0];

        /// <summary>
        /// Undo actions for this panel's registrations, one per RegisterEvent call.
        /// </summary>
        private readonly List<Action> m_UnRegisters = new List<Action>();
        private bool m_UIInited = false;

        public Sprite FindSprite(string spriteName)
        {
            // Gives null when no sprite has the name.
            return Array.Find(m_Sprites, p => p.name == spriteName);
        }

        public void RegisterEvent<T>(T key, EventSystem.OnEvent fun)
        {
            TSingleton<EventSystem>.S.Register(key, fun);
            m_UnRegisters.Add(() => TSingleton<EventSystem>.S.UnRegister(key, fun));
        }

        protected virtual void OnUIInit()
        {
        }

        protected virtual void OnPanelOpen(params object[] args)
        {
        }

        protected virtual void OnClose()
        {
            m_UnRegisters.ForEach(p => p());
            m_UnRegisters.Clear();
        }

        public void CloseSelfPanel()
        {
            TMonoSingleton<UIMgr>.S.ClosePanel(this);
        }

        public virtual BackKeyCodeResult OnBackKeyDown()
        {
            return BackKeyCodeResult.NOT_PROCESS;
        }

        internal void Open(object[] args)
        {
            if (!m_UIInited)
            {
                m_UIInited = true;
                OnUIInit();
            }
            OnPanelOpen(args);
        }

        internal void Close()
        {
            OnClose();
        }
    }
}
