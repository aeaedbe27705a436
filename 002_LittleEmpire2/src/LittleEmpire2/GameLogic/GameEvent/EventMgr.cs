/*
 * Routes named events to the handlers registered under the same name. Dispatch happens either at
 * once through HandleEvent, or later through SendEvent and the queue that Update drains. SendEvent
 * queues an event only if a handler exists for its name at send time; otherwise the event is
 * dropped without notice.
 */
using System.Collections.Generic;

namespace LittleEmpire2.GameLogic.GameEvent
{
    public class EventMgr
    {
        public delegate void EventHandler(Event evt);

        private Queue<Event> m_EventQueue = new Queue<Event>();
        private Dictionary<string, EventHandler> m_Handlers = new Dictionary<string, EventHandler>();

        public EventMgr()
        {
        }

        public void Shutdown()
        {
            m_EventQueue.Clear();
            m_Handlers.Clear();
        }

        public void RegisterHandler(string name, EventHandler handler)
        {
            if (string.IsNullOrEmpty(name) || handler == null)
            {
                return;
            }
            // The entry starts as null, and adding a delegate to null yields that delegate.
            // Registering the same handler twice makes it run twice per event.
            if (!m_Handlers.ContainsKey(name))
            {
                m_Handlers.Add(name, null);
            }
            m_Handlers[name] += handler;
        }

        public void UnRegisterHandler(string name, EventHandler handler)
        {
            if (string.IsNullOrEmpty(name) || handler == null)
            {
                return;
            }
            if (!m_Handlers.ContainsKey(name))
            {
                return;
            }
            m_Handlers[name] -= handler;
            // When the last handler is removed, the name is deleted too, so IsEventExist turns
            // false and SendEvent stops queuing that name.
            if (m_Handlers[name] == null)
            {
                m_Handlers.Remove(name);
            }
        }

        public bool IsEventExist(Event evt)
        {
            return m_Handlers.ContainsKey(evt.Name);
        }

        public void SendEvent(Event evt)
        {
            if (evt != null && m_Handlers.ContainsKey(evt.Name))
            {
                m_EventQueue.Enqueue(evt);
            }
        }

        public void HandleEvent(Event evt)
        {
            // The name is checked again here because a handler may have been unregistered between
            // SendEvent and Update.
            if (evt != null && m_Handlers.ContainsKey(evt.Name))
            {
                m_Handlers[evt.Name](evt);
            }
        }

        public void Update()
        {
            // The count is re-read on each pass, so events that handlers send while the queue
            // drains are handled within this same call.
            while (m_EventQueue.Count != 0)
            {
                Event evt = m_EventQueue.Dequeue();
                HandleEvent(evt);
            }
        }
    }
}
