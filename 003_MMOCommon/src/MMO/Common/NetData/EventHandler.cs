using System;

namespace MMO.Common.NetData
{
    /// <summary>
    /// Holds a fresh T for the reader to fill, and passes it to the action on Exec.
    /// </summary>
    public class EventHandler<T> : IEventHandler where T : new()
    {
        private readonly T m_data = new T();
        private readonly Action<T> m_action;

        public EventHandler(Action<T> action)
        {
            m_action = action;
        }

        public object EventData { get { return m_data; } }

        public bool Exec()
        {
            m_action(m_data);
            return true;
        }
    }
}
