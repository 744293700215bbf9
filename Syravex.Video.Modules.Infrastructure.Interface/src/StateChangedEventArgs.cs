/*
 * Carries an old and a new value of any type to event handlers. The constructor takes the new
 * value first. Both properties have setters, so a handler can overwrite them.
 */
using System;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    public class StateChangedEventArgs<T> : EventArgs
    {
        private T m_NewValue;
        private T m_OldValue;

        public StateChangedEventArgs(T newValue, T oldValue)
        {
            m_NewValue = newValue;
            m_OldValue = oldValue;
        }

        public T OldValue
        {
            get { return m_OldValue; }
            set { m_OldValue = value; }
        }

        public T NewValue
        {
            get { return m_NewValue; }
            set { m_NewValue = value; }
        }
    }
}
