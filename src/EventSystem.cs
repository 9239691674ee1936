/*
 * Keeps one multicast delegate per int key, converted with Convert.ToInt32 from any enum or
 * number. Register adds a handler and UnRegister removes it. Send calls the chain in order of
 * registration with the key and params. A handler registered twice runs twice.
 */
using System;
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// Event hub: handlers registered under enum keys are called on Send.
    /// </summary>
    public class EventSystem : TSingleton<EventSystem>
    {
        public delegate void OnEvent(int key, params object[] param);

        private readonly Dictionary<int, OnEvent> m_Handlers = new Dictionary<int, OnEvent>();

        public void Register<T>(T key, OnEvent fun)
        {
            int id = Convert.ToInt32(key);
            m_Handlers.TryGetValue(id, out var handlers);
            m_Handlers[id] = handlers + fun;
        }

        public void UnRegister<T>(T key, OnEvent fun)
        {
            int id = Convert.ToInt32(key);
            if (m_Handlers.TryGetValue(id, out var handlers))
            {
                // Removing the last handler leaves null, which Send checks for.
                m_Handlers[id] = handlers - fun;
            }
        }

        public void Send<T>(T key, params object[] param)
        {
            int id = Convert.ToInt32(key);
            if (m_Handlers.TryGetValue(id, out var handlers) && handlers != null)
            {
                handlers(id, param);
            }
        }
    }
}
